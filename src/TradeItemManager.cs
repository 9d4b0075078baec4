using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The consignment market: its tab buttons, and the rows of the tab shown, each a TradeSlot.
/// </summary>
public class TradeItemManager : MonoBehaviour
{
    private static TradeItemManager m_instance;

    public static TradeItemManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<TradeItemManager>()); }
    }

    public int TabIndex;
    public CharItem Item;
    public CharItem ItemRemove;

    private List<TradeButton> m_tabs = new List<TradeButton>();
    private List<TradeSlot> m_slots = new List<TradeSlot>();

    /// <summary>
    /// Shows the market of the shop's NPC with the items of the current tab; currencyType is how its
    /// prices are paid, which the rows show in gems.
    /// </summary>
    public void OpenShop(int shopId, int currencyType, List<TradeItemInfo> items)
    {
        m_slots.ForEach(slot => Destroy(slot.gameObject));
        m_slots = items.Select(info =>
        {
            TradeSlot slot = Instantiate(GameObjectManager.Instance.Perfab_TradeSlot, GameObjectManager.Instance.AreaTradeShopBody.transform).GetComponent<TradeSlot>();
            slot.CharItem = new CharItem
            {
                Id = info.Id,
                CharId = info.CharId,
                TemplateId = info.TemplateId,
                Count = info.Count,
                StrengthenLevel = info.StrengthenLevel,
                SellGem = info.SellGem,
                TradeItemStage = info.TradeItemStage,
                TabIndex = info.TabIndex,
                Options = info.Options.Select(o => new ItemOptions { Options = ModelManager.Instance.GetOptionById(o.id), Value = o.param }).ToList(),
                Holes = new List<int>(),
                Template = ModelManager.Instance.GetTemplateById(info.TemplateId)
            };
            slot.SetItemTrade();
            return slot;
        }).ToList();
        ShopManager.Instance.NpcId = shopId;
        InventoryManager.Instance.OpenTrade(true);
    }

    /// <summary>
    /// One tab button for each of the market's tab names.
    /// </summary>
    public void SetTabs(List<string> names)
    {
        m_tabs.ForEach(tab => Destroy(tab.gameObject));
        m_tabs = names.Select((name, i) =>
        {
            TradeButton tab = Instantiate(GameObjectManager.Instance.Perfab_TradeShopButton, GameObjectManager.Instance.AreaTradeShop_Button.transform).GetComponent<TradeButton>();
            tab.tabIndex = i;
            tab.Label.text = name;
            return tab;
        }).ToList();
    }
}
