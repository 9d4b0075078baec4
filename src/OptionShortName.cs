/// <summary>
/// The short name of an item option.
/// </summary>
public class OptionShortName
{
    public string Code { get; set; }
    public string Name { get; set; }
}
