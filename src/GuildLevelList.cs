/// <summary>
/// What a guild level allows.
/// </summary>
public class GuildLevelList
{
    public int Lv { get; set; }
    public int MaxPlayer { get; set; }
}
