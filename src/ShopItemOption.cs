/// <summary>
/// An option entry as the JSON of templates and shop items writes it.
/// </summary>
public class ShopItemOption
{
    public int id { get; set; }
    public int param { get; set; }
}
