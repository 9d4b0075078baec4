using System.Collections.Generic;

/// <summary>
/// One tab of a shop with its items.
/// </summary>
public class ShopTab
{
    public int TabIndex { get; set; }
    public string TabName { get; set; }
    public List<Shop_Items> Items { get; set; } = new List<Shop_Items>();
}
