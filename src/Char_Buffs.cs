using System;

/// <summary>
/// One buff shown with its icon and countdown.
/// </summary>
public class Char_Buffs
{
    public int CharID { get; set; }
    public Guid UniqID { get; set; }
    public int BuffType { get; set; }
    public bool IsExist { get; set; }
    public DateTime CreatedTime { get; set; }
    public int TimeDown { get; set; }
    public int Value { get; set; }
    public DateTime DatetimeServer { get; set; }
    public string Pic { get; set; }
}
