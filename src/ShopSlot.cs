/*
 * Fills a shop slot from its character item: name, shortened description, price and icon. It also
 * links the item back to this slot with the shop bag type. Left takes a prefix of a string,
 * bounded by the string's length.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopSlot : BaseSlot
{
    public TextMeshProUGUI Price;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetItemShop(GameObject ContentArea)
    {

        PanelInfo shopPanel = InventoryManager.Instance.Panel_Shop;
        TxtName.text = this.CharItem.Template.name;
        // Descriptions over 108 characters become the first 105 plus "...", 108 characters in all;
        // shorter ones are shown whole.
        TxtDescription.text = this.CharItem.Template.description.Length > 108 ? this.Left(this.CharItem.Template.description, 105) + "..." : this.CharItem.Template.description;
        this.ParentObject = shopPanel.Parent;
        this.ContentArea = ContentArea;
        this.CharItem.Slot = this;
        this.CharItem.CharBagType = CharacretBagType.SHOP;
        // A positive gold price is shown first; otherwise the gem price is shown, even when it is
        // zero.
        if (this.CharItem.SellGold > 0)
        {
            Price.text = Utils.DocSoGold(this.CharItem.SellGold) + " Vàng";
        } else
        {
            Price.text = Utils.DocSoGold(this.CharItem.SellGem) + " Ngọc";
        }

        Icon.enabled = true;
        Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + this.CharItem.Template.iconID.ToString());
        if (ModelManager.Instance.IsEquip(this.CharItem.Template.type.Value))
        {
            Icon.SetNativeSize();
        }

        this.Icon_CoolDown.gameObject.SetActive(false);
    }

    public string Left(string str, int length)
    {
        if (str == null) return str;
        return str.Substring(0, Math.Min(Math.Abs(length), str.Length));
    }
}
