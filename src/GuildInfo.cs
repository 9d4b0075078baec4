/*
 * Holds one guild's data as plain properties; the member list starts empty rather than null, so it
 * can be enumerated before any members are added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One guild.
/// </summary>
public class GuildInfo
{
    public int GuildId { get; set; }
    public string Name { get; set; }
    public int Lv { get; set; }
    public string ChairmanName { get; set; }
    public long Power { get; set; }
    public long Rich { get; set; }
    public int Status { get; set; }
    public int Icon { get; set; }
    public DateTime CreatedDate { get; set; }
    public List<GuildUser> Users { get; set; } = new List<GuildUser>();
}
