/*
 * Builds the shop window for one NPC. OpenShop tears down the tab buttons and item bags from the
 * previous shop, then creates one button and one bag per tab in TabIndex order. It sorts each
 * tab's items and fills the bag with slots whose CharItem comes from ReadShopItem. For type 13
 * items, ReadShopItem asks GetTemplateNewName for a renamed template copy. Afterwards it records
 * the NPC and the active tab and asks InventoryManager to show the shop.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, found lazily by Instance and overwritten in Start.
    /// </summary>
    private static ShopManager instance;
    [SerializeField] private Image Avatar;
    public int NpcId = 0;
    public int TabIndex = 0;
    /// <summary>
    /// One entry per tab currently on screen; OpenShop destroys each button together with its bag
    /// before rebuilding.
    /// </summary>
    public List<ShopButton> ListButtons;

    public static ShopManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopManager>();
            }
            return instance;
        }
    }

    void Start()
    {
        instance = FindObjectOfType<ShopManager>();
        ListButtons = new List<ShopButton>();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Shop.Tabs and each tab's Items must be non-null; Items may be empty, in which case the tab
    /// gets an empty bag.
    /// </summary>
    public void OpenShop(ShopInfo Shop)
    {
        Avatar.sprite = Utils.LoadImage(Rms.dataPath + "/NPC-A-" + Shop.NpcID);
        Debug.Log(Rms.dataPath + "/NPC-A-" + Shop.NpcID);
        ListButtons.ForEach(button =>
        {
            // The bag is a separate object under AreaShopBody, not a child of the button, so it
            // has to be destroyed on its own.
            Destroy(button.tab.gameObject);
            Destroy(button.gameObject);
        });
        ListButtons = new List<ShopButton>();
        Shop.Tabs.OrderBy(p => p.TabIndex).ToList().ForEach(tab =>
        {

            ShopButton _button = Instantiate(GameObjectManager.Instance.Perfab_ShopButton, GameObjectManager.Instance.AreaShop_Button.transform).GetComponent<ShopButton>();
            _button.tabIndex = tab.TabIndex;
            _button.Label.text = tab.TabName.Replace("\\n", "\n");

            _button.tab = Instantiate(GameObjectManager.Instance.Perfab_ShopBag, GameObjectManager.Instance.AreaShopBody.transform);
            List<Shop_Items> OrderedList;
            // Templates are resolved before sorting because the sort keys, and ReadShopItem's type
            // 13 check, read Template.
            for (int i = 0; i < tab.Items.Count; i++)
            {
                tab.Items[i].Template = ModelManager.Instance.GetTemplateById(tab.Items[i].TemplateID);
            }
            int place = 0;
            // The first item decides the currency key for the whole tab: a positive SellGold sorts
            // by gold, otherwise by gem. Type 7 on that first item makes skill the primary key
            // instead of type. With items of types 3, 1 and 3 priced 50, 20 and 10 gold, the order
            // is type 1 at 20, type 3 at 10, then type 3 at 50.
            if (tab.Items.Count > 0 && tab.Items.FirstOrDefault().SellGold > 0)
            {
                if (tab.Items.FirstOrDefault().Template.type == 7) OrderedList = tab.Items.OrderBy(p => p.Template.skill).ThenBy(p => p.SellGold).ToList();
                else OrderedList = tab.Items.OrderBy(p => p.Template.type).ThenBy(p => p.SellGold).ToList();
            }
            else
            {
                if (tab.Items.Count > 0 && tab.Items.FirstOrDefault().Template.type == 7) OrderedList = tab.Items.OrderBy(p => p.Template.skill).ThenBy(p => p.SellGem).ToList();
                else OrderedList = tab.Items.OrderBy(p => p.Template.type).ThenBy(p => p.SellGem).ToList();
            }
            OrderedList.ForEach(item =>
            {
                ShopSlot slot = Instantiate(GameObjectManager.Instance.Perfab_ShopSlot, _button.tab.GetComponent<ShopBag>().Area.transform).GetComponent<ShopSlot>();
                // The CharItem is built with the current place before SetItemShop runs.
                slot.CharItem = ReadShopItem(item, place);
                try
                {
                    slot.SetItemShop(_button.tab);
                    slot.SlotIndex = place;
                    // place advances only after SetItemShop returns; if it throws, the slot stays
                    // in the bag and the next item is read with the same place.
                    place++;
                }
                catch
                {
                    Debug.Log("Lỗi item " + item.TemplateID);
                }

            });

            // Only bags whose tabIndex is 0 start visible; if no tab has index 0, every bag starts
            // hidden.
            if (_button.tabIndex != 0) _button.tab.SetActive(false);
            ListButtons.Add(_button);
        });
        TabIndex = 0;
        NpcId = Shop.NpcID;
        InventoryManager.Instance.OpenShop(true);


    }

    /// <summary>
    /// The result is a display-only item: BagType -1 and IsBind true mark it as shop stock. Its
    /// Place is the slot position supplied by OpenShop. _item.Template must already be set, which
    /// the loop in OpenShop does.
    /// </summary>
    public CharItem ReadShopItem(Shop_Items _item, int place)
    {

        CharItem _result = new CharItem();
        _result.Id = _item.ID;
        _result.TemplateId = _item.TemplateID;
        _result.BagType = -1;
        _result.Count = _item.Count;
        _result.Place = place;
        _result.IsBind = true;
        _result.SellGold = _item.SellGold;
        _result.SellGem = _item.SellGem;
        _result.Template = ModelManager.Instance.GetTemplateById(_result.TemplateId);
        if (_item.Template.type == 13)
        {
            _result.Template = GetTemplateNewName(_item);
        }
        _result.Options = new List<ItemOptions>();
        // Options is a JSON array of id/param pairs; each id is resolved through ModelManager and
        // param becomes the option value.
        JsonConvert.DeserializeObject<List<ShopItemOption>>(_item.Options).ForEach(__option =>
        {
            _result.Options.Add(new ItemOptions { Options = ModelManager.Instance.GetOptionById(__option.id), Value = __option.param });
        });
        return _result;
    }


    /// <summary>
    /// Returns a new Template with every field copied, so renaming never touches the shared
    /// template held by ModelManager.
    /// </summary>
    public Template GetTemplateNewName(Shop_Items _Items)
    {
        int expiredTime = -1;
        int tab = -1;
        List<ShopItemOption> _ListOption = JsonConvert.DeserializeObject<List<ShopItemOption>>(_Items.Options);
        foreach (ShopItemOption option in _ListOption)
        {
            // Only the first option with id 66 counts; the loop stops once expiredTime has been
            // set.
            if (expiredTime != -1) break;
            if (option.id == 66)
            {
                // Stored as param plus one, so param 59 gives 60 seconds and param -1 gives 0,
                // which leaves the name unchanged.
                expiredTime = option.param + 1;
            }


        }
        // Only these eight template IDs get a suffix; any other ID leaves tab at -1 and keeps the
        // plain name.
        switch(_Items.Template.TemplateID)
        {
            case 217: tab = 0; break;
            case 215: tab = 1; break;
            case 522: tab = 2; break;
            case 218: tab = 3; break;
            case 214: tab = 4; break;
            case 216: tab = 5; break;
            case 219: tab = 6; break;
            case 213: tab = 7; break;
        }
        // With no id 66 option, the suffix uses 3599 seconds.
        if (expiredTime == -1) expiredTime = 3599;
        string name = _Items.Template.name;
        if (tab != -1 && expiredTime != 0) name = _Items.Template.name + " (" + Utils.secondtimeTimeToText(expiredTime) + ")";

        return new Template
        {
            TemplateID = _Items.Template.TemplateID,
            type = _Items.Template.type,
            skill = _Items.Template.skill,
            Plan = _Items.Template.Plan,
            name = name,
            subName = _Items.Template.subName,
            description = _Items.Template.description,
            level = _Items.Template.level,
            iconID = _Items.Template.iconID,
            part = _Items.Template.part,
            isUpToUp = _Items.Template.isUpToUp,
            isDrop = _Items.Template.isDrop,
            require = _Items.Template.require,
            isExpires = _Items.Template.isExpires,
            secondsExpires = _Items.Template.secondsExpires,
            saleCoinLock = _Items.Template.saleCoinLock,
            options = _Items.Template.options,
            maxCount = _Items.Template.maxCount,
            cooldown = _Items.Template.cooldown
        };
    }
}
