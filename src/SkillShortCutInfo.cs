/// <summary>
/// A skill put on a shortcut slot.
/// </summary>
public class SkillShortCutInfo
{
    public int SkillId { get; set; }
    public int SelectIndex { get; set; }
}
