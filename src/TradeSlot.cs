/*
 * Fills a trade slot from its character item, showing the name with its strengthen level, a
 * flattened description, the gem price, a marker for finished trades, the count and the icon. It
 * also ties the item back to this slot.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TradeSlot : BaseSlot
{
    public TextMeshProUGUI txtPrice;
    public TextMeshProUGUI txtStatus;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetItemTrade()
    {
        PanelInfo panelTrade = InventoryManager.Instance.Panel_Trade;
        // A strengthen level of 3 appends (+3) to the name; a level of 0 or below adds nothing.
        TxtName.text = this.CharItem.Template.name + (this.CharItem.StrengthenLevel > 0 ? $"(+{this.CharItem.StrengthenLevel})" : "");
        TxtDescription.text = this.CharItem.Template.description.Replace("\n", ". ").Replace("<br>", ". ");
        this.ParentObject = panelTrade.Parent;
        txtPrice.text = Utils.DocSoGold(this.CharItem.SellGem) + " Ngọc";
        this.CharItem.Slot = this;
        this.CharItem.CharBagType = CharacretBagType.TRADE_ABORT;
        txtStatus.gameObject.SetActive(this.CharItem.TradeItemStage == TradeItemStateType.DONE);
        // Counts of one or less leave the count text untouched.
        if (this.CharItem.Count > 1)
        {
            TxtCount.text = this.CharItem.Count.ToString();
        }
        Icon.enabled = true;
        Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + this.CharItem.Template.iconID.ToString());
        if (ModelManager.Instance.IsEquip(this.CharItem.Template.type.Value))
        {
            Icon.SetNativeSize();
        }
        this.Icon_CoolDown.gameObject.SetActive(false);
    }
}
