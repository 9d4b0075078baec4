/// <summary>
/// A skill template from the downloaded data.
/// </summary>
public class SkillTemplate
{
    public int id { get; set; }
    public int Class { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public string damInfo { get; set; }
    public int iconId { get; set; }
    public byte? type { get; set; }
    public byte? manaUseType { get; set; }
}
