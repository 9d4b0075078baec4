/// <summary>
/// An item for sale in a shop tab.
/// </summary>
public class Shop_Items
{
    public int ID { get; set; }
    public int TemplateID { get; set; }
    public Template Template { get; set; }
    public double SellGold { get; set; }
    public double SellGem { get; set; }
    public int Count { get; set; }
    public string Options { get; set; }
}
