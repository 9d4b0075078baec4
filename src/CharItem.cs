/*
 * Holds one bag item as the server describes it. Only IsEquip is derived: it comes from the item's
 * Template. Clone makes a field-by-field copy, so the copy shares every reference with the
 * original.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// An item the character owns, as the server sends it in a bag.
/// </summary>
public class CharItem
{
    public int Id { get; set; }
    public int CharId { get; set; }
    public int TemplateId { get; set; }
    public int BagType { get; set; }
    public int Count { get; set; }
    public int Place { get; set; }
    public int TabIndex { get; set; }
    public bool IsBind { get; set; }
    public bool IsEquip
    {
        // Gives false when no Template is set or its type has no value. Otherwise ModelManager
        // decides from the type value.
        get { return Template != null && Template.type.HasValue && ModelManager.Instance.IsEquip(Template.type.Value); }
    }
    public double SellGold { get; set; }
    public double SellGem { get; set; }
    public int StrengthenLevel { get; set; }
    public List<ItemOptions> Options { get; set; }
    public List<int> Holes { get; set; }
    public double CoolDown { get; set; }
    public DateTime CreatedTime { get; set; }
    public int ValidDate { get; set; }
    public int RarityID { get; set; }
    public Template Template { get; set; }
    public CharacretBagType CharBagType { get; set; }
    public TradeItemStateType TradeItemStage { get; set; }
    public BaseSlot Slot { get; set; }

    public CharItem Clone()
    {
        // MemberwiseClone makes a shallow copy. The clone therefore shares the same Options and
        // Holes lists, Template and Slot with the original, so changing a list on one also changes
        // it on the other.
        return (CharItem)MemberwiseClone();
    }
}
