/// <summary>
/// A special (passive) skill.
/// </summary>
public class Skill_Special
{
    public int ID { get; set; }
    public string Info { get; set; }
    public string InfoFormat { get; set; }
    public int IconId { get; set; }
}
