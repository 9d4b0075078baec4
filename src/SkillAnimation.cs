/// <summary>
/// How a skill at a level looks: its animation, how long it plays, its ball and its hit effect.
/// </summary>
public class SkillAnimation
{
    public string Nameskill { get; set; }
    public float Time { get; set; }
    public string BallType { get; set; }
    public string ExType { get; set; }
}
