using System.Collections.Generic;

/// <summary>
/// An item listed on the consignment market: whose it is, its price in gems and its state.
/// </summary>
public class TradeItemInfo
{
    public int Id { get; set; }
    public int CharId { get; set; }
    public int TemplateId { get; set; }
    public int Count { get; set; }
    public int StrengthenLevel { get; set; }
    public double SellGem { get; set; }
    public TradeItemStateType TradeItemStage { get; set; }
    public int TabIndex { get; set; }
    public List<TradeItemOption> Options { get; set; } = new List<TradeItemOption>();
}
