/// <summary>
/// An option entry of a gift-code reward.
/// </summary>
public class TradeItemOption
{
    public int id { get; set; }
    public int param { get; set; }
}
