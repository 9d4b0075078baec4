/*
 * One reward cell in an encounter row, holding a Reward and its Template. A click builds a
 * view-only CharItem from the reward and opens an item popup beside the main encounter window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using static ReceivePacketHandler;
using System.Linq;

public class EncounterItemSlot : MonoBehaviour, IPointerClickHandler
{
    int m_count = 0;
    public Image Icon;
    public TextMeshProUGUI Count;
    public Reward Item;
    public Template Template;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateCount(ref bool CanGetAward)
    {
        // Does nothing until a template is assigned. The CanGetAward argument is never changed.
        if (Template == null) return;
        Count.text = Item.Quantity.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickItem();
    }

    public void ClickItem()
    {
        if (Item != null)
        {
            // The popup takes its x from the main window and its y from this slot, so it lines up
            // with the clicked row.
            float x = EncounterMgr.Instance.MainWindows.transform.position.x;
            float y = this.transform.position.y;
            CharItem item = CloneItem(-1);
            GameCanvasManager.Instance.CreateDialogPop(EncounterMgr.Instance.MainWindows, x, y, item, true, item.Count);
        }
    }

    public CharItem CloneItem(int place)
    {
        // Id and TemplateId both take the reward's TemplateID. BagType is -1, the item is bound
        // and its sell prices are zero, which marks it for display only.
        Reward o = Item;
        CharItem item = new CharItem
        {
            Id = o.TemplateID,
            TemplateId = o.TemplateID,
            BagType = -1,
            Count = o.Quantity,
            Place = place,
            IsBind = true,
            SellGold = 0,
            SellGem = 0,
            Template = ModelManager.Instance.GetTemplateById(o.TemplateID)
        };
        // CreateOption runs on the template returned by ModelManager, and that template's Options
        // list is then assigned to the item.
        item.Template.CreateOption();
        item.Options = item.Template.Options;
        item.CharBagType = CharacretBagType.VIEW;
        return item;
    }

}
