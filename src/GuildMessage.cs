using System;

/// <summary>
/// A line of the guild window: a request to join, a chat line or a donation, with who and when.
/// </summary>
public class GuildMessage
{
    public int Id { get; set; }
    public string NickName { get; set; }
    public string Content { get; set; }
    public long Donate { get; set; }
    public int Lv { get; set; }
    public DateTime Time { get; set; }
}
