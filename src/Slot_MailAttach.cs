/*
 * Mail attachment slot. A click copies the attached item into a temporary CharItem and shows it in
 * the attachment info popup component. Attachments with BagType 99 pass the gift-code popup object
 * as the target instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slot_MailAttach : MonoBehaviour, IPointerClickHandler
{
    public MailManager.MailAttachItem Item;
    [SerializeField] private Image bg;
    [SerializeField] private Image icon;
    public TextMeshProUGUI Count;
    public TextMeshProUGUI Sender;
    public GameObject bgCount;

    public GameObject ParentObject;

    public Image Icon
    {
        get => icon;
        set => icon = value;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Item == null) return;
        // Item.Place is passed as the place of the copy.
        var charItem = CloneItem(Item, Item.Place);
        float x = 300;
        // x is fixed. y is 200 above the slot's local position.
        float y = transform.localPosition.y + 200;
        if (Item.BagType == 99)
        {
            GameObjectManager.Instance.Popup_MailAttach.GetComponent<MailAttachInfoPopub>()
                .Show(charItem, GameObjectManager.Instance.Popup_GiftCodeAttach, x, y);
        } else {
            GameObjectManager.Instance.Popup_MailAttach.GetComponent<MailAttachInfoPopub>()
                .Show(charItem, GameObjectManager.Instance.Popup_MailAttach, x, y);
        }
        
    }

    void Start()
    {
        // The parent is read from MailManager at Start, so the manager must exist by then.
        ParentObject = MailManager.Instance.MailDetailPanel;
    }

    void Awake()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Builds a bound CharItem with BagType -1. Options ends as the attachment's list, or an empty
    /// list when that is null, so later loops over Options never get null.
    /// </summary>
    public CharItem CloneItem(MailManager.MailAttachItem _item, int place)
    {
        var charItem = new CharItem();
        charItem.Id = _item.Id;
        charItem.TemplateId = _item.TemplateId;
        charItem.BagType = -1;
        charItem.Count = _item.Count;
        charItem.Place = place;
        charItem.IsBind = true;
        charItem.SellGold = _item.SellGold;
        charItem.SellGem = _item.SellGem;
        charItem.Options = _item.Options;
        charItem.Template = _item.Template;
        charItem.Options = new System.Collections.Generic.List<ItemOptions>();
        if (_item.Options != null) charItem.Options = _item.Options;
        return charItem;
    }
}
