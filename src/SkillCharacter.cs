/// <summary>
/// A skill the character or the disciple has learned, at its level.
/// </summary>
public class SkillCharacter
{
    public int Id { get; set; }
    public int SkillId { get; set; }
    public int Point { get; set; }
    public SkillTemplate Template { get; set; }
    public long lastTimeUseThisSkill;
}
