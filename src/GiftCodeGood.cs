/// <summary>
/// One reward of a gift code.
/// </summary>
public class GiftCodeGood
{
    public int Planet { get; set; }
    public int TemplateID { get; set; }
    public int Count { get; set; }
    public string Options { get; set; }
}
