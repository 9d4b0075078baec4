using System.Collections.Generic;

/// <summary>
/// An NPC shop with its tabs.
/// </summary>
public class ShopInfo
{
    public int NpcID { get; set; }
    public List<ShopTab> Tabs { get; set; } = new List<ShopTab>();
}
