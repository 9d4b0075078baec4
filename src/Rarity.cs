/// <summary>
/// An item rarity with its name and colour.
/// </summary>
public class Rarity
{
    public int RarityID { get; set; }
    public string NameVN { get; set; }
    public string ColorHex { get; set; }
}
