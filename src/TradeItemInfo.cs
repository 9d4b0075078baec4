/// <summary>
/// An item listed on the consignment market.
/// </summary>
public class TradeItemInfo
{
}
