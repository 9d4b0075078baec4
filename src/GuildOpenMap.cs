/// <summary>
/// A guild-only map with its bonuses and unlock condition, and its state for the guild: 0 locked, 1
/// unlocked, 2 open.
/// </summary>
public class GuildOpenMap
{
    public int Id { get; set; }
    public int Status { get; set; }
    public string MapName { get; set; }
    public int UnlockMap_NeedLv { get; set; }
    public int Rate_Exp { get; set; }
    public int Rate_Drop_Item { get; set; }
    public int Rate_Drop_Gold { get; set; }
    public long OpenMap_Price { get; set; }
}
