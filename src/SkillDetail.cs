/// <summary>
/// One level of a skill.
/// </summary>
public class SkillDetail
{
    public int skillId { get; set; }
    public int point { get; set; }
    public long powRequire { get; set; }
    public int manaUse { get; set; }
    public int damage { get; set; }
    public int dx { get; set; }
    public long coolDown { get; set; }
}
