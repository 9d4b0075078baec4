/// <summary>
/// A guild-only map with its bonuses and unlock condition.
/// </summary>
public class GuildOpenMap
{
    public string MapName { get; set; }
    public int UnlockMap_NeedLv { get; set; }
    public int Rate_Exp { get; set; }
    public int Rate_Drop_Item { get; set; }
    public int Rate_Drop_Gold { get; set; }
    public long OpenMap_Price { get; set; }
}
