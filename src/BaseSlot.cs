/*
 * Inventory slot view that shows one CharItem and opens its detail popup on click. SetItem
 * resolves the item's template if needed, fills the name, description, count and icon, and links
 * the item and slot to each other. The displayed name comes from GetTemplateNewName, which adds a
 * timer text, a rarity tag and colour, and the option suffix from getSuffixName. A click first
 * highlights this slot and resets every other BaseSlot in the scene. The popup opens only when the
 * item is not cooling down. SetCoolDown has no caller in this class, so other code must call it
 * once per frame to tick the cooldown and the overlay fill.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] public ItemButtonEvent _onSelectEvent;
    public int SlotIndex;
    public TextMeshProUGUI TxtName;
    public TextMeshProUGUI TxtDescription;
    public TextMeshProUGUI TxtCount;
    public TextMeshProUGUI TxtTypeName;
    public CharItem CharItem;
    public GameObject ContentArea;
    public GameObject ParentObject;
    public Image Icon;
    public Image Icon_CoolDown;
    public Image bg_new;
    public Image bg_active;
    public Button Button;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickItem();
    }

    public void ClickItem()
    {
        active();

        if (CharItem != null)
        {
            // The highlight from active() is already applied, so a slot that is cooling down is
            // still selected but opens no popup.
            if (CharItem.CoolDown > 0) return;
            float x = ParentObject.transform.position.x;
            float y = 250;

            // Only the listed bag types ask the popup to show equipment info; any other type
            // passes false.
            bool isShowEquipInfo = false;
            switch (CharItem.CharBagType)
            {
                case CharacretBagType.MAINBAG_LEFT:
                case CharacretBagType.MAINBAG_RIGHT:
                case CharacretBagType.STORAGEBAG:
                case CharacretBagType.EXCHANGE_LEFT_LIST:
                case CharacretBagType.EXCHANGE_LEFT_GIVE:
                case CharacretBagType.EXCHANGE_RIGHT:
                case CharacretBagType.STRENGTHEN:
                    isShowEquipInfo = true;
                    break;
            }
            
            GameCanvasManager.Instance.CreateDialogPop(ParentObject, x, y, CharItem, isShowEquipInfo, 1);
        }
    }
    /// <summary>
    /// Expects item and panelInfo to be non-null. The template is loaded by id only when it is
    /// missing, so a template that is already set is reused.
    /// </summary>
    public void SetItem(CharItem item, CharacretBagType BagType, PanelInfo panelInfo )
    {
        if (item.Template == null)
        {
            item.Template = ModelManager.Instance.GetTemplateById(item.TemplateId);
        }

        CharItem = item;
        TxtName.text = GetTemplateNewName(item).name + (item.StrengthenLevel > 0 ? string.Format("(+{0})", item.StrengthenLevel) : "");
        var desc = CharItem.Template.description;
        // Long descriptions are cut to 50 characters. For example, a 60-character text keeps its
        // first 47 characters and ends with "...".
        if (desc.Length> 50)
        {
            desc = desc.Substring(0, 47) + "...";
        }
        TxtDescription.text = desc;

        CharItem.CharBagType = BagType;
        ParentObject = panelInfo.Parent;
        ContentArea = panelInfo.ContentArea;
        item.Slot = this;
        // The count is written only when it is above 1. For a single item the text is left as it
        // was, and Clear resets it.
        if (item.Count > 1) TxtCount.text = item.Count.ToString();
        Icon.enabled = true;
        Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + item.Template.iconID);
        // Only equipment types resize the icon to the sprite's native size. Other icons keep the
        // size set in the layout.
        if (ModelManager.Instance.IsEquip(item.Template.type.Value)) Icon.SetNativeSize();
        if (Icon_CoolDown != null)
        {
            // The cooldown overlay reuses the main icon sprite, so SetEffectCountDown can draw the
            // timer over the same picture through fillAmount.
            Icon_CoolDown.gameObject.SetActive(true);
            Icon_CoolDown.sprite = Icon.sprite;
            Icon_CoolDown.SetNativeSize();
        }
    }

    /// <summary>
    /// Returns a new Template that copies the item's template field by field and replaces only the
    /// name. The item's own template name is left unchanged.
    /// </summary>
    public static global::Template GetTemplateNewName(CharItem _item)
    {
        int coolDownTime = -1;
        int templateIdx = -1;
        foreach (var option in _item.Options)
        {
            // Only the first option with ID 66 counts. Its value plus one becomes the timer, and
            // the loop stops once a value has been set.
            if (coolDownTime != -1) break;
            if (option.Options.ID == 66)
            {
                coolDownTime = option.Value+1;
            }
        }

        // templateIdx is only tested against -1, so the switch just marks these eight template IDs
        // as ones that show a timer in the name.
        switch (_item.Template.TemplateID)
        {
            case 217:
                templateIdx = 0;
                break;
            case 215:
                templateIdx = 1;
                break;
            case 522:
                templateIdx = 2;
                break;
            case 218:
                templateIdx = 3;
                break;
            case 214:
                templateIdx = 4;
                break;
            case 216:
                templateIdx = 5;
                break;
            case 219:
                templateIdx = 6;
                break;
            case 213:
                templateIdx = 7;
                break;
        }
        if(coolDownTime == -1)
        {
            // With no option 66 the timer defaults to 3599. An option value of -1 gives 0, which
            // hides the timer text.
            coolDownTime = 3599;
        }
        var rarityTag = "";
        var suffix = getSuffixName(_item).ToLower();
        var name = _item.Template.name;
        if (templateIdx != -1 && coolDownTime!=0)
        {
            name = _item.Template.name + " (" + coolDownTime.secondtimeTimeToText() + ")";
        }

        Rarity rarity = null;
        // A rarity tag and colour are added only when RarityID is above 1 and a matching entry
        // exists in RarityList.
        if (_item.RarityID > 1)
        {
            rarity = ModelManager.Instance.AllItemTemplate.RarityList
                .Where(p => p.RarityID == _item.RarityID)
                .FirstOrDefault();
            if (rarity != null)
            {
                rarityTag = "[" + rarity.NameVN + "] ";
            }
        }
        // The parts are joined as tag, name, then suffix. For example "[tag] Name (time)" followed
        // by the lower-cased suffix, which always starts with a space.
        name = rarityTag + name + suffix;
        if (rarity != null)
        {
            // Wraps the whole name in a TextMeshPro rich-text colour tag using the rarity's hex
            // colour.
            name = "<color=" + rarity.ColorHex + ">" + name + "</color>";
        }

        return new Template()
        {
            TemplateID = _item.Template.TemplateID,
            type = _item.Template.type,
            skill = _item.Template.skill,
            Plan = _item.Template.Plan,
            name = name,
            subName = _item.Template.subName,
            description = _item.Template.description,
            level = _item.Template.level,
            iconID = _item.Template.iconID,
            part = _item.Template.part,
            isUpToUp = _item.Template.isUpToUp,
            isDrop = _item.Template.isDrop,
            require = _item.Template.require,
            isExpires = _item.Template.isExpires,
            secondsExpires = _item.Template.secondsExpires,
            saleCoinLock = _item.Template.saleCoinLock,
            options = _item.Template.options,
            maxCount = _item.Template.maxCount,
            cooldown = _item.Template.cooldown
        };
    }
    public bool IsEmpty
    {
        get { return CharItem == null; }
    }

    /// <summary>
    /// Counts the options with seven specific IDs as decimal digits added to 10000000. For example,
    /// options 6 and 7 give 10000101. The result, as a string, is looked up as a Code in
    /// OptionShortNameList. A repeated ID adds its digit again, so two options with ID 6 give
    /// 10000002. With no match the suffix is a single space.
    /// </summary>
    public static string getSuffixName(CharItem item)
    {
        var suffix = " ";
        var total = 10000000;
        foreach (var one in item.Options)
        {
            switch (one.Options.ID)
            {
                case 6:
                    total += 1;
                    break;
                case 27:
                    total += 10;
                    break;
                case 7:
                    total += 100;
                    break;
                case 28:
                    total += 1000;
                    break;
                case 0:
                    total += 10000;
                    break;
                case 47:
                    total += 100000;
                    break;
                case 17:
                    total += 1000000;
                    break;
            }
        }

        var res = ModelManager.Instance.AllItemTemplate.OptionShortNameList
            .Where(p => p.Code == total.ToString()).FirstOrDefault();

        if (res != null)
        {
            suffix += res.Name;
        }

        return suffix;
    }

    /// <summary>
    /// Empties the texts, hides the icon and detaches the item, so IsEmpty becomes true.
    /// </summary>
    public void Clear()
    {
        TxtName.text = "";
        TxtDescription.text = "";
        TxtCount.text = "";
        Icon.enabled = false;
        CharItem = null;
    }

    /// <summary>
    /// CoolDown is counted in milliseconds: each call subtracts the frame time times 1000. At 60
    /// fps a 500 ms cooldown loses about 16.7 per call. A value that goes below zero is set to 0 on
    /// the next call.
    /// </summary>
    public void SetCoolDown(){
        if (CharItem != null)
        {
            if (CharItem.CoolDown > 0)
            {
                CharItem.CoolDown -= Time.deltaTime * 1000;
                SetEffectCountDown();
            }
            else if (CharItem.CoolDown < 0)
            {
                CharItem.CoolDown = 0;
            }
        }
    }

    public void SetEffectCountDown()
    {
        // The overlay fill is the share of the cooldown still left. For example, 1500 remaining of
        // a 3000 template cooldown gives 0.5.
        Icon_CoolDown.fillAmount = (float)CharItem.CoolDown / CharItem.Template.cooldown;

    }

    /// <summary>
    /// Does nothing for slots without bg_new. Otherwise it resets every slot in the scene before
    /// applying the active sprite, then tells an AutoScrollBag in any parent about the selection so
    /// it can respond.
    /// </summary>
    public void active()
    {
        if (bg_new != null)
        {
            inactiveAll();
            bg_new.sprite = Resources.Load<Sprite>("Images/Inventory/bg_place_active2");
            AutoScrollBag autoScrollBag = GetComponentInParent<AutoScrollBag>();
            if (autoScrollBag != null)
            {
                autoScrollBag.HandleOnSelectChange(this.gameObject);
            }
        }
    }

    public void inactive()
    {
        if (bg_new != null)
        {
            // Slots with index 0 to 9 go back to the equipment background, and higher indexes go
            // back to the bag background.
            if (SlotIndex > 9)
                bg_new.sprite = Resources.Load<Sprite>("Images/Inventory/bg_place");
            else 
                bg_new.sprite = Resources.Load<Sprite>("Images/Inventory/bg_equip");
        }
    }

    public void inactiveAll()
    {
        // FindObjectsOfType searches the whole scene for active BaseSlot objects each time a slot
        // is selected.
        var slots = FindObjectsOfType<BaseSlot>();
        foreach (var slot in slots)
            slot.inactive();
    }
}

/// <summary>
/// Serializable UnityEvent that carries the slot, so listeners can be wired in the Unity inspector.
/// </summary>
[Serializable]
public class ItemButtonEvent : UnityEngine.Events.UnityEvent<BaseSlot>
{
}
