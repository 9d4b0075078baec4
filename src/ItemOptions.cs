/// <summary>
/// One option of an item with its value.
/// </summary>
public class ItemOptions
{
    public Templates_Options Options { get; set; }
    public int Value { get; set; }
}
