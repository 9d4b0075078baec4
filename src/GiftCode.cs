using System;

/// <summary>
/// A gift code's name, end and whether the player must type a code.
/// </summary>
public class GiftCode
{
    public int ID { get; set; }
    public string Name { get; set; }
    public DateTime EndTime { get; set; }
    public bool HaveCode { get; set; }
}
