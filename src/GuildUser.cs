/// <summary>
/// A character's membership of a guild: rank 1 is the leader, 2 a deputy.
/// </summary>
public class GuildUser
{
    public int CharID { get; set; }
    public int Lv { get; set; }
}
