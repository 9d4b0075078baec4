/// <summary>
/// How a skill at a level looks: its animation, how long it plays (ms), its ball and its hit effect.
/// </summary>
public class SkillAnimation
{
    public int Point { get; set; }
    public string Nameskill { get; set; }
    public float Time { get; set; }
    public string BallType { get; set; }
    public string ExType { get; set; }
}
