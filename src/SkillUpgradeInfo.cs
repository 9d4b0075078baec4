/// <summary>
/// What a skill upgrade request raises, and by how much.
/// </summary>
public class SkillUpgradeInfo
{
    public SkillSlot.SkilSlotType type { get; set; }
    public int value { get; set; }
}
