using System.Collections.Generic;

/// <summary>
/// One gift code with its rewards.
/// </summary>
public class GiftCodeInfo
{
    public GiftCode Info { get; set; }
    public List<GiftCodeGood> Items { get; set; } = new List<GiftCodeGood>();
}
