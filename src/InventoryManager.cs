/*
 * Runs the game's stacked UI panels, tab switching and keyboard selection from one scene
 * singleton. Each Open* method called with true opens one or two PanelInfo panels, plays the open
 * sound and pushes them as one group onto ListOpenPanel. Called with false, it pops the top group
 * through CloseInventory, so closes undo opens newest first whichever method is used. The
 * slot-building methods destroy earlier instances, instantiate prefabs from GameObjectManager and
 * fill them from ModelManager and Character data. CheckKey sends arrow and Enter keys to tab
 * cycling, row selection and clicking. All of this relies on the lists that Start creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TMPro;
using static MailManager;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, filled lazily by Instance and reassigned in Start with the same scene
    /// lookup.
    /// </summary>
    static InventoryManager m_instance;

    /// <summary>
    /// Tab content objects indexed by m_SelectedTab. ShowTabByIndex shows exactly one of them and
    /// ShowTab wraps at m_tabs.Count, so their order must match ListTabButton and InventoryTabEnum.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_tabs;
    /// <summary>
    /// Needs at least two entries. OpenGiftCodeDetail shows index 0 when the gift code's HaveCode
    /// is false and index 1 when it is true, and hides the other.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_giftCodeDetailButton;

    /// <summary>
    /// Start trims this to the buttons active at that moment, so m_SettingSlotSelected indexes only
    /// those. Buttons activated later are never reached by the arrow keys.
    /// </summary>
    [SerializeField]
    private List<SettingButton> m_SettingButtons;

    /// <summary>
    /// Index into m_tabs and ListTabButton. It starts at the QUEST value, and ShowTab moves it with
    /// wrap-around or ShowTabByIndex sets it directly.
    /// </summary>
    private int m_SelectedTab;
    private int m_SelectedIndex;
    public bool IsShow;

    public bool IsShow_ChangeZone;

    /// <summary>
    /// Mirrors m_SelectedTab as an InventoryTabEnum; it is written in Start and ShowTabByIndex.
    /// </summary>
    private InventoryTabEnum m_CurrentTab;
    /// <summary>
    /// Returns the cached instance, or on first use searches the scene and caches the result. If no
    /// InventoryManager exists the lookup yields null, and the search is repeated on the next
    /// access.
    /// </summary>
    public static InventoryManager Instance
    {
        get
        {
            return m_instance ?? (m_instance = FindObjectOfType<InventoryManager>());
        }
    }

    /// <summary>
    /// Rebuilt by CreateSkillPanel; UpDownPanel and CheckEnterKey index it with
    /// m_SkillSlotSelected.
    /// </summary>
    private List<SkillSlot> m_Skill_Slot;
    /// <summary>
    /// Rebuilt by CreateSkillSpecialPanel, one entry per special skill the character has.
    /// </summary>
    private List<SkillSlot> m_Skill_Special_Slot;
	/// <summary>
	/// Rebuilt by CreateDiscipleSkillPanel, which always creates four entries.
	/// </summary>
	private List<SkillSlot> m_Skill_Disciple_Slot;
	/// <summary>
	/// Selected row in m_Skill_Slot. A value of -1 means nothing is chosen yet: the first Down
	/// press moves it to 0 and the first Up press wraps it to the last slot.
	/// </summary>
	private int m_SkillSlotSelected;

    /// <summary>
    /// Selected row in m_SettingButtons, with the same -1 start and wrap rules as
    /// m_SkillSlotSelected.
    /// </summary>
    private int m_SettingSlotSelected;

    /// <summary>
    /// ShowTab clicks the entry at m_SelectedTab, so this list needs at least as many entries as
    /// m_tabs.
    /// </summary>
    public List<InventoryTabButton> ListTabButton;

    /// <summary>
    /// Slots from the last OpenCapsule; their obj objects are destroyed on the next call.
    /// </summary>
    public List<SlotCapsule> CapsuleSlots;

    /// <summary>
    /// Slots from the last OpenListGiftCode; their obj objects are destroyed on the next call.
    /// </summary>
    public List<SlotGiftCode> GiftCodeSlots;

    /// <summary>
    /// The ten attachment slots made by the last OpenGiftCodeDetail, all destroyed on its next
    /// call.
    /// </summary>
    public List<Slot_MailAttach> GiftCodeSlotsAttack;

    public TextMeshProUGUI CaptionCharInterract;

    public PanelInfo Panel_MainBag_Left;
    public PanelInfo Panel_MainBag_Right;
    public PanelInfo Panel_StorageBag;
    public PanelInfo Panel_CharacterInterract;
    public PanelInfo Panel_AccountInfo;
    public PanelInfo Panel_ChatList;
    public PanelInfo Panel_FriendList;
    public PanelInfo Panel_Exchange4;
    public PanelInfo Panel_ExchangeGiveBag;
    public PanelInfo Panel_ExchangeRevBag;
    public PanelInfo Panel_MailList;
    public PanelInfo Panel_MailDetail;
    public PanelInfo Panel_Shop;
    public PanelInfo Panel_Trade;
    public PanelInfo Panel_Strengthen;
    public PanelInfo Panel_Hole;
    public PanelInfo Panel_MosaicBag;
    public PanelInfo Panel_GuildAward;
    public PanelInfo Panel_Capsule;
    public PanelInfo Panel_ChangeZone;
    public PanelInfo Panel_Setting;
    public PanelInfo Panel_SkillSpecial;
    public PanelInfo Panel_EventList;
    public PanelInfo Panel_Disciple;
    public PanelInfo Panel_ListGiftCode;
    public PanelInfo Panel_ListGiftCode_Detail;
    public PanelInfo Panel_Guild_ListMap;
    public PanelInfo Panel_ListTitle;
	public PanelInfo Panel_Fusion;

    /// <summary>
    /// Stack of open panel groups, newest last. Example: OpenInventory(true) then OpenShop(true)
    /// gives [[MainBag_Left], [Shop, MainBag_Right]]. One CloseInventory then closes the shop and
    /// the right bag and leaves the left bag's group. It is created in Start, so the open and close
    /// methods depend on Start having run.
    /// </summary>
    public List<List<PanelInfo>> ListOpenPanel;

    /// <summary>
    /// Title and item text written by OpenGiftCodeDetail.
    /// </summary>
    [SerializeField]
	private TextMeshProUGUI Giftcode_Detail_Title;

	[SerializeField]
	private TextMeshProUGUI Giftcode_DetailContent;

	/// <summary>
	/// Prefab that OpenGiftCodeDetail instantiates ten times under Giftcode_AreAttach.
	/// </summary>
	[SerializeField]
	private GameObject Giftcode_SlotAttach;

	[SerializeField]
	private GameObject Giftcode_AreAttach;

	// Start is called before the first frame update
	void Start()
    {
        m_instance = FindObjectOfType<InventoryManager>();

        // Only the index is set here; no tab object is activated until ShowTabByIndex runs.
        m_SelectedTab = (int)InventoryTabEnum.QUEST;
        m_CurrentTab = InventoryTabEnum.QUEST;

        m_Skill_Slot = new List<SkillSlot>();
        m_Skill_Special_Slot = new List<SkillSlot>();
		m_Skill_Disciple_Slot = new List<SkillSlot>();

		ListOpenPanel = new List<List<PanelInfo>>();

        // -1 marks that no row is selected. CheckEnterKey treats it as nothing to click, and
        // UpDownPanel turns it into the first or last row.
        m_SkillSlotSelected = -1;
        m_SettingSlotSelected = -1;

        // Drops buttons that are inactive at startup, so keyboard selection covers only the
        // buttons visible now.
        m_SettingButtons = m_SettingButtons.Where(p => p.gameObject.activeSelf == true).ToList();

        // Links the remaining buttons' Up and Down navigation into a loop.
        UpdateAllSettingButtonNavigationReferents();

        // The left bag is activated here but not pushed onto ListOpenPanel; only
        // OpenInventory(true) adds its group.
        Panel_MainBag_Left.gameObject.SetActive(true);
        // Starts empty so the first OpenGiftCodeDetail has nothing to destroy.
        GiftCodeSlotsAttack = new List<Slot_MailAttach>();
    }

	// Update is called once per frame
	void Update()
    {
        
    }

    /// <summary>
    /// Pops the newest group: it closes every panel in it, playing the close sound once per panel,
    /// then removes the group. Example: the shop group gives two Close calls and two sounds. An
    /// empty stack does nothing, which lets CloseAllInventory call it more times than there are
    /// groups.
    /// </summary>
    public void CloseInventory()
    {
        if(ListOpenPanel.Count > 0)
        {
            int lastIndex = ListOpenPanel.Count - 1;
            for (int i = 0; i < ListOpenPanel[lastIndex].Count; i++)
            {
                ListOpenPanel[lastIndex][i].Close();
                SoundManager.Instance.PlayClose();
            }
            ListOpenPanel[lastIndex].Clear();
            ListOpenPanel.RemoveAt(lastIndex);
        }
    }

    public void CloseRightPanel()
    {
    }

    /// <summary>
    /// Opening only sends a request packet; no panel is opened or pushed here.
    /// </summary>
    public void ClickInventory(bool IsOpen)
    {
        if (IsOpen)
        {
            SenderPacket.Instance.SendOpenInventory();
        }
        else
        {
            // OpenInventory(false) pops the inventory's group; a group beneath it stays.
            OpenInventory(false);
        }
    }

    /// <summary>
    /// There is no duplicate check, so each true call pushes another group even if the bag is
    /// already open, and each one needs its own close.
    /// </summary>
    public void OpenInventory(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_MainBag_Left.gameObject.SetActive(true);
            Panel_MainBag_Left.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_MainBag_Left
            });
        }
        else
        {
            CloseInventory();
        }
    }

    /// <summary>
    /// Storage and the right-hand bag form one group, so a single close shuts both.
    /// </summary>
    public void OpenStogare(bool IsOpen)
    {
        if(IsOpen)
        {
            Panel_StorageBag.Open();

            Panel_MainBag_Right.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_StorageBag,
                Panel_MainBag_Right
            });
        }
        else
        {
            CloseInventory();
        }
    }

    /// <summary>
    /// The Any check skips opening when a group anywhere in the stack already holds the shop, so
    /// repeated opens do not stack copies. Closing sets ShopManager's NpcId to -1 and then pops
    /// whatever group is on top.
    /// </summary>
    public void OpenShop(bool IsOpen)
    {
        if(IsOpen)
        {
            if(ListOpenPanel.Any(group => group.Contains(Panel_Shop)) == false)
            {
                Panel_Shop.Open();

                Panel_MainBag_Right.Open();

                SoundManager.Instance.PlayOpen();
                ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Shop,
                Panel_MainBag_Right
            });
            }
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    /// <summary>
    /// Same guard and close path as OpenShop, keyed on Panel_Trade.
    /// </summary>
    public void OpenTrade(bool IsOpen)
    {
        if (IsOpen)
        {
            if (ListOpenPanel.Any(group => group.Contains(Panel_Trade)) == false)
            {
                Panel_Trade.Open();

                Panel_MainBag_Right.Open();

                SoundManager.Instance.PlayOpen();
                ListOpenPanel.Add(new List<PanelInfo>()
                {
                    Panel_Trade,
                    Panel_MainBag_Right
                });
            }
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    /// <summary>
    /// Unlike OpenShop there is no duplicate guard here, so every true call pushes a group. Closing
    /// also resets the shop NpcId.
    /// </summary>
    public void OpenStrengthen(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_Strengthen.Open();

            Panel_MainBag_Right.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Strengthen,
                Panel_MainBag_Right
            });
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    /// <summary>
    /// Same pattern as OpenStrengthen, with Panel_Hole in the group.
    /// </summary>
    public void OpenHoleBag(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_Hole.Open();

            Panel_MainBag_Right.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Hole,
                Panel_MainBag_Right
            });
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    /// <summary>
    /// Same pattern as OpenStrengthen, with Panel_MosaicBag in the group.
    /// </summary>
    public void OpenMosaicBag(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_MosaicBag.Open();

            Panel_MainBag_Right.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_MosaicBag,
                Panel_MainBag_Right
            });
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    public void OpenFusion(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_Fusion.Open();

            Panel_MainBag_Right.Open();

            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Fusion,
                Panel_MainBag_Right
            });

            // RemoveAllItem runs on every opening, after both panels open and the group is pushed.
            FusionManager.Instance.RemoveAllItem();
        }
        else
        {
            ShopManager.Instance.NpcId = -1;
            CloseInventory();
        }
    }

    /// <summary>
    /// One-panel group; the close path pops the top group without checking what it holds, which is
    /// also true of the chat, friend and character methods below.
    /// </summary>
    public void OpenAccountInfo(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_AccountInfo.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_AccountInfo
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenChatList(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_ChatList.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_ChatList
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenFriendList(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_FriendList.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_FriendList
            });
        }
        else
        {
            CloseInventory();
        }
    }


    public void OpenCharacterInterract(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_CharacterInterract.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_CharacterInterract
            });
        }
        else
        {
            CloseInventory();
        }
    }

    /// <summary>
    /// The give and receive bags open together as one group. Panel_Exchange4 is not part of it.
    /// </summary>
    public void OpenExchange(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_ExchangeGiveBag.Open();
            Panel_ExchangeRevBag.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_ExchangeGiveBag,
                Panel_ExchangeRevBag
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenMailList(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_MailList.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_MailList
            });
        }
        else
        {
            CloseInventory();
        }
    }
    public void OpenMailDetail(bool IsOpen)
    {
        if (IsOpen)
        {
            // Opens only when the detail panel's animation stage is CLOSE, so an open call while
            // it is already opening or open pushes nothing.
            if (Panel_MailDetail.OpenCloseAnimation.OpenStage == OpenStageEnum.CLOSE)
            {
                Panel_MailDetail.Open();
                SoundManager.Instance.PlayOpen();
                ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_MailDetail
            });
            }
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenGuildAward(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_GuildAward.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_GuildAward
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenChangeZone(bool IsOpen)
    {
        // The flag follows the argument on both paths and is set before the panel opens or the top
        // group is popped.
        IsShow_ChangeZone = IsOpen;
        if (IsOpen)
        {
            Panel_ChangeZone.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_ChangeZone
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenEventList(bool IsOpen)
    {
        if (IsOpen)
        {
            Panel_EventList.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_EventList
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenSetting(bool IsOpen)
    {
        // This writes IsShow_ChangeZone too, with the same value as the argument, as
        // OpenChangeZone does.
        IsShow_ChangeZone = IsOpen;
        if (IsOpen)
        {
            Panel_Setting.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Setting
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenSkillSpecialList(bool IsOpen)
    {
        if(IsOpen)
        {
            Panel_SkillSpecial.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_SkillSpecial
            });
        }
        else
        {
            CloseInventory();
        }
    }
    /// <summary>
    /// Rebuilds one SlotCapsule per action in list order, labels it and stores the action on it,
    /// then opens and pushes the capsule panel. It takes no flag and always opens; CloseCapsule is
    /// its close path.
    /// </summary>
    public void OpenCapsule(List<ActionListenerInfo> actions)
    {
        if(CapsuleSlots.Count > 0)
        {
            // Destroys the old slots' objects before the list is replaced, so slots from earlier
            // calls do not pile up in AreaCapsule.
            CapsuleSlots.ForEach(p => Destroy(p.obj));
        }
        Instance.CapsuleSlots = new List<SlotCapsule>();
        actions.ForEach(p =>
        {
            var cap = Instantiate(GameObjectManager.Instance.Perfab_CapsuleSlot, GameObjectManager.Instance.AreaCapsule.transform).GetComponentInChildren<SlotCapsule>();
            cap.Label.text = p.label;
            cap.action = p;
            CapsuleSlots.Add(cap);
        });
        
        Panel_Capsule.Open();
        ListOpenPanel.Add(new List<PanelInfo>()
        {
            Panel_Capsule
        });
        SoundManager.Instance.PlayOpen();
    }

    public void OpenGiftcodeDetail(bool IsOpen)
    {
        if(IsOpen)
        {
            Panel_ListGiftCode_Detail.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_ListGiftCode_Detail
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenGuildListMap(bool IsOpen)
    {
        if (IsOpen)
        {
            // CreateListGuildMap runs on every opening, before the panel opens.
            GuildMgr.Instance.CreateListGuildMap();
            Panel_Guild_ListMap.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_Guild_ListMap
            });
        }
        else
        {
            CloseInventory();
        }
    }

    public void OpenTitleList(bool IsOpen)
    {
        if (IsOpen)
        {
            // CreateTitleList runs on every opening, before the panel opens.
            TitleManager.Instance.CreateTitleList();
            Panel_ListTitle.Open();
            SoundManager.Instance.PlayOpen();
            ListOpenPanel.Add(new List<PanelInfo>()
            {
                Panel_ListTitle
            });
        }
        else
        {
            CloseInventory();
        }
    }
    /// <summary>
    /// Pops whichever group is on top; it does not check that the group holds the capsule panel.
    /// </summary>
    public void CloseCapsule()
    {
        CloseInventory();
    }

	/// <summary>
	/// The disciple panel and the right-hand bag form one group.
	/// </summary>
	public void OpenDisciplePanel(bool IsOpen)
	{
		if (IsOpen)
		{
			Panel_Disciple.Open();

			Panel_MainBag_Right.Open();

			SoundManager.Instance.PlayOpen();
			ListOpenPanel.Add(new List<PanelInfo>()
			{
				Panel_Disciple,
				Panel_MainBag_Right
			});
		}
		else
		{
			CloseInventory();
		}
    }

	/// <summary>
	/// Rebuilds one slot per gift code template, showing the name and the end date in
	/// day-month-year form after a fixed label, then opens and pushes the list panel. Like
	/// OpenCapsule, it takes no flag.
	/// </summary>
	public void OpenListGiftCode()
	{
        if(GiftCodeSlots.Count > 0)
        {
            GiftCodeSlots.ForEach(p => Destroy(p.obj));
        }
        Instance.GiftCodeSlots = new List<SlotGiftCode>();
        ModelManager.Instance.AllItemTemplate.GiftCodes.ForEach(p =>
		{
            var giftCodeSlot = Instantiate(GameObjectManager.Instance.Perfab_GiftCodeSlot, GameObjectManager.Instance.AreaGiftCodePanel.transform).GetComponentInChildren<SlotGiftCode>();
            giftCodeSlot.Label.text = p.Info.Name;
			giftCodeSlot.Time.text = "Kết thúc: " + p.Info.EndTime.ToString("dd-MM-yyyy");
            giftCodeSlot.GiftCodeInfo = p;
            GiftCodeSlots.Add(giftCodeSlot);
        });
		Panel_ListGiftCode.Open();
		ListOpenPanel.Add(new List<PanelInfo>()
		{
			Panel_ListGiftCode
		});
		SoundManager.Instance.PlayOpen();
	}

	public void OpenGiftCodeDetail(GiftCodeInfo Detail)
	{
		// Each call creates a full set of ten slots, so the previous set is destroyed first.
		for (int i = 0; i < GiftCodeSlotsAttack.Count; i++)
		{
			Destroy(GiftCodeSlotsAttack[i].gameObject);
		}

		List<string> contetList = new List<string>();

		GiftCodeSlotsAttack = new List<Slot_MailAttach>();

		// Keeps items whose Planet is -1 or equals the character's class. Example: with Class 2,
		// items with Planet -1 and 2 stay, and those with 0 and 1 are dropped.
		List<GiftCodeGood> listItem = Detail.Items.Where(p => p.Planet == -1 || p.Planet == Character.Instance.Info.Class).ToList();

		for (int i = 0; i < listItem.Count; i++)
		{
			Template itemTemplate = ModelManager.Instance.GetTemplateById(listItem[i].TemplateID);
			// One text line per item: the template name and a smaller xN count inside a colour
			// tag. The lines are joined with newlines below.
			contetList.Add(string.Format("<color=#532905>{0}<size=10> x{1}</size></color>", itemTemplate.name, listItem[i].Count));
		}

		Giftcode_Detail_Title.text = Detail.Info.Name;
		Giftcode_DetailContent.text = string.Join("\n", contetList);

		// Always exactly ten slots. Slot i shows listItem[i] when it exists; past the item count
		// the icon is hidden. With more than ten items, all of them appear in the text but only
		// the first ten get slots.
		for (int i = 0; i < 10; i++)
		{
			Slot_MailAttach slot = Instantiate(Giftcode_SlotAttach, Giftcode_AreAttach.transform).GetComponentInChildren<Slot_MailAttach>();
			if (i < listItem.Count)
			{
				// The count badge appears only for counts above 1, so a single item shows no
				// number.
				if (listItem[i].Count > 1)
				{
					slot.bgCount.SetActive(true);
					slot.Count.text = string.Format("<size=10> x{0}</size>", listItem[i].Count);
				}

				// A TemplateID of 0 leaves the icon hidden and sets no Item.
				if (listItem[i].TemplateID != 0)
				{
					Template itemTemplate = ModelManager.Instance.GetTemplateById(listItem[i].TemplateID);
					slot.Icon.enabled = true;
					slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + itemTemplate.iconID.ToString());
					// Equipment icons take their sprite's native size; other icons are not
					// resized.
					if (ModelManager.Instance.IsEquip(itemTemplate.type.Value))
					{
						slot.Icon.SetNativeSize();
					}

					// Builds a display item from the gift entry. Id and Place both equal the slot
					// index, the count is copied, the item is bound, and both sell prices are
					// zero.
					slot.Item = new MailAttachItem();

					slot.Item.Id = i;
					slot.Item.TemplateId = listItem[i].TemplateID;
					slot.Item.BagType = 99;
					slot.Item.Count = listItem[i].Count;
					slot.Item.Place = i;
					slot.Item.IsBind = true;
					slot.Item.SellGold = 0;
					slot.Item.SellGem = 0;
					slot.Item.Options = new List<ItemOptions>();

					// Options arrive as a JSON array string. Each parsed id is looked up through
					// ModelManager and paired with its param value.
					List<TradeItemOption> listOption = Newtonsoft.Json.JsonConvert.DeserializeObject<List<TradeItemOption>>(listItem[i].Options);

					listOption.ForEach(__option =>
					{
						ItemOptions option = new ItemOptions();
						option.Options = ModelManager.Instance.GetOptionById(__option.id);
						option.Value = __option.param;
						slot.Item.Options.Add(option);
					});
					// The template is fetched again for the item, and CreateOption is called on it
					// after the options are filled.
					slot.Item.Template = ModelManager.Instance.GetTemplateById(slot.Item.TemplateId);
					slot.Item.Template.CreateOption();
				}
				else
				{
					slot.Icon.enabled = false;
				}
			}
			else
			{
				slot.Icon.enabled = false;
			}

			GiftCodeSlotsAttack.Add(slot);
		}

		// Stores the ID of the gift code on show on the character before the panel opens.
		Character.Instance.SelectedGiftcodeId = Detail.Info.ID;

		if (Detail.Info.HaveCode == false)
		{
			m_giftCodeDetailButton[0].SetActive(true);
			m_giftCodeDetailButton[1].SetActive(false);
		}
		else
		{
			m_giftCodeDetailButton[0].SetActive(false);
			m_giftCodeDetailButton[1].SetActive(true);
		}

		// Pushes the detail panel as its own group, so one close pops only the detail and leaves
		// any group below it in place.
		OpenGiftcodeDetail(true);
	}

	public void CloseListGiftCode()
	{
		CloseInventory();
	}

	/// <summary>
	/// Type 0 sends the request with an empty code string; any other value opens the chat box's
	/// code input instead.
	/// </summary>
	public void SendGetGiftCode(int type)
	{
		if (type == 0)
		{
			SenderPacket.Instance.SendGiftCode("");
		}
		else
		{
			ChatBoxManager.Instance.OpenInputGiftCode();
		}
	}

	/// <summary>
	/// An open popup receives every key. Otherwise each handled key flag is set to false before
	/// acting, so one press acts once. If Return and KeypadEnter are both set in one call, only
	/// Return is handled, and the keypad flag stays set for the next call.
	/// </summary>
	public void CheckKey()
    {
        if (GameCanvasManager.Instance.DlgPopup != null)
        {
            GameCanvasManager.Instance.DlgPopup.CheckKey();
        }
        else
        {
            if (KeyManager.Instance.KeyPressed[KeyCode.LeftArrow])
            {
                KeyManager.Instance.KeyPressed[KeyCode.LeftArrow] = false;
                ShowTab(KeyCode.LeftArrow);
            }

            if (KeyManager.Instance.KeyPressed[KeyCode.RightArrow])
            {
                KeyManager.Instance.KeyPressed[KeyCode.RightArrow] = false;
                ShowTab(KeyCode.RightArrow);
            }

            if (KeyManager.Instance.KeyPressed[KeyCode.UpArrow])
            {
                KeyManager.Instance.KeyPressed[KeyCode.UpArrow] = false;
                UpDownPanel(KeyCode.UpArrow);
            }

            if (KeyManager.Instance.KeyPressed[KeyCode.DownArrow])
            {
                KeyManager.Instance.KeyPressed[KeyCode.DownArrow] = false;
                UpDownPanel(KeyCode.DownArrow);
            }

            if (KeyManager.Instance.KeyPressed[KeyCode.Return])
            {
                KeyManager.Instance.KeyPressed[KeyCode.Return] = false;
                CheckEnterKey();
            }
            else if (KeyManager.Instance.KeyPressed[KeyCode.KeypadEnter])
            {
                KeyManager.Instance.KeyPressed[KeyCode.KeypadEnter] = false;
                CheckEnterKey();
            }
        }
    }

    /// <summary>
    /// Acts only while the left bag panel is fully open, and only on the BAG, SKILL and SETTING
    /// tabs. Each list wraps: Up below 0 goes to the last row and Down past the last goes to 0, and
    /// then the new row is activated. Example: with 5 items at index 4, Down gives 5, which equals
    /// ItemCount, so the index becomes 0.
    /// </summary>
    public void UpDownPanel(KeyCode type)
    {
        if(Panel_MainBag_Left.OpenCloseAnimation.OpenStage == OpenStageEnum.OPEN)
        {
            if(m_SelectedTab == (int)InventoryTabEnum.BAG)
            {
                if (type == KeyCode.UpArrow)
                {
                    Character.Instance.MainBag_Left.SelectedIndex--;
                    if (Character.Instance.MainBag_Left.SelectedIndex < 0)
                    {
                        Character.Instance.MainBag_Left.SelectedIndex = Character.Instance.MainBag_Left.ItemCount - 1;
                    }

                }
                else if (type == KeyCode.DownArrow)
                {
                    Character.Instance.MainBag_Left.SelectedIndex++;
                    // The test uses equality, so the wrap depends on the index staying within 0 to
                    // ItemCount - 1 between calls.
                    if (Character.Instance.MainBag_Left.SelectedIndex == Character.Instance.MainBag_Left.ItemCount)
                    {
                        Character.Instance.MainBag_Left.SelectedIndex = 0;
                    }
                }
                Character.Instance.MainBag_Left.GetSlot(Character.Instance.MainBag_Left.SelectedIndex).active();
                return;
            }

            if(m_SelectedTab == (int)InventoryTabEnum.SKILL)
            {
                if (type == KeyCode.UpArrow)
                {
                    m_SkillSlotSelected--;
                    if (m_SkillSlotSelected < 0)
                    {
                        m_SkillSlotSelected = m_Skill_Slot.Count - 1;
                    }

                }
                else if (type == KeyCode.DownArrow)
                {
                    m_SkillSlotSelected++;
                    if (m_SkillSlotSelected == m_Skill_Slot.Count)
                    {
                        m_SkillSlotSelected = 0;
                    }
                }
                // The skill list is indexed directly, so CreateSkillPanel must have filled it
                // before SKILL-tab arrows arrive.
                m_Skill_Slot[m_SkillSlotSelected].active();
                return;
            }

            if (m_SelectedTab == (int)InventoryTabEnum.SETTING)
            {
                if (type == KeyCode.UpArrow)
                {
                    m_SettingSlotSelected--;
                    if (m_SettingSlotSelected < 0)
                    {
                        m_SettingSlotSelected = m_SettingButtons.Count - 1;
                    }
                }
                else if (type == KeyCode.DownArrow)
                {
                    m_SettingSlotSelected++;
                    if (m_SettingSlotSelected == m_SettingButtons.Count)
                    {
                        m_SettingSlotSelected = 0;
                    }
                }
                m_SettingButtons[m_SettingSlotSelected].Active();
            }
        }
    }

    /// <summary>
    /// Clicks the selected row of the current tab, under the same left-bag-open condition as
    /// UpDownPanel.
    /// </summary>
    private void CheckEnterKey()
    {
        if (Panel_MainBag_Left.OpenCloseAnimation.OpenStage == OpenStageEnum.OPEN)
        {
            // Before the first arrow key nothing is selected (-1) and Enter does nothing.
            if (m_SelectedTab == (int)InventoryTabEnum.BAG && Character.Instance.MainBag_Left.SelectedIndex >= 0)
            {
                Character.Instance.MainBag_Left.GetSlot(Character.Instance.MainBag_Left.SelectedIndex).ClickItem();
                return;
            }

            if (m_SelectedTab == (int)InventoryTabEnum.SKILL && m_SkillSlotSelected >= 0)
            {
                m_Skill_Slot[m_SkillSlotSelected].ClickItem();
                return;
            }

            if (m_SelectedTab == (int)InventoryTabEnum.SETTING && m_SettingSlotSelected >= 0)
            {
                m_SettingButtons[m_SettingSlotSelected].Click();
            }
        }
    }

    public void InActiveTabButton()
    {
        foreach (var obj in ListTabButton)
        {
            obj.GetComponent<InventoryTabButton>().InActive();
        }
    }

    /// <summary>
    /// Moves the tab index one step with wrap-around over m_tabs.Count, then clicks the matching
    /// ListTabButton instead of showing the tab directly. That button's click handler decides what
    /// appears. Example: with 4 tabs at index 3, Right gives 4, which wraps to 0.
    /// </summary>
    public void ShowTab(KeyCode type)
    {
        if(type == KeyCode.RightArrow)
        {
            m_SelectedTab++;
            if(m_SelectedTab == m_tabs.Count)
            {
                m_SelectedTab = 0;
            }
        }
        else if (type == KeyCode.LeftArrow)
        {
            m_SelectedTab--;

            if (m_SelectedTab == -1)
            {
                m_SelectedTab = m_tabs.Count - 1;
            }
        }
        ListTabButton[m_SelectedTab].Click();
    }

    /// <summary>
    /// Casts the index to InventoryTabEnum, hides every tab and shows only m_tabs[index]. The index
    /// must lie within m_tabs.
    /// </summary>
    public void ShowTabByIndex(int index)
    {
        m_SelectedTab = index;
        m_CurrentTab = (InventoryTabEnum)m_SelectedTab;

        InActiveTab();

        m_tabs[m_SelectedTab].SetActive(true);
    }

    public void InActiveTab()
    {
        foreach (var tab in m_tabs)
        {
            tab.SetActive(false);
        }
    }

    /// <summary>
    /// Makes 17 close calls, each popping only the top group if there is one. Some of them also
    /// reset ShopManager's NpcId or IsShow_ChangeZone along the way. The stack is then replaced
    /// with an empty one, so any group beyond the seventeenth is dropped without its panels' Close
    /// being called.
    /// </summary>
    public void CloseAllInventory()
    {

        OpenInventory(false);
        OpenStogare(false);
        OpenShop(false);
        OpenTrade(false);
        OpenStrengthen(false);
        OpenAccountInfo(false);
        OpenChatList(false);
        OpenFriendList(false);
        OpenCharacterInterract(false);
        OpenExchange(false);
        OpenMailList(false);
        OpenMailDetail(false);
        OpenGuildAward(false);
        CloseCapsule();
        OpenChangeZone(false);
        OpenGiftcodeDetail(false);
        OpenGuildListMap(false);
        ListOpenPanel = new List<List<PanelInfo>>();
    }

    /// <summary>
    /// Rebuilds the skill list as six fixed rows (HP, MP, damage, defend, crit, special) followed
    /// by one row per skill the class can learn, then rewires keyboard navigation. Example: 4
    /// learnable skills give 10 slots, with i from 6 to 9 reading SkillCanLearn[0] to [3].
    /// </summary>
    public void CreateSkillPanel()
    {
        m_Skill_Slot.ForEach(slot => Destroy(slot.gameObject));

        m_Skill_Slot = new List<SkillSlot>();

        List<SkillTemplateFull> SkillCanLearn = ModelManager.Instance.GetListSkillByClass(Character.Instance.Info.Class);


        for (int i = 0; i  < 6 + SkillCanLearn.Count; i ++)
        {

            SkillSlot slot = Instantiate(GameObjectManager.Instance.Perfab_SkillSlot, GameObjectManager.Instance.AreaSkillPanel.transform).GetComponent<SkillSlot>();
            m_Skill_Slot.Add(slot);
            slot.Level.gameObject.SetActive(false);


            // Rows 0 to 4 use numbered images from Resources. Learnable rows load their icon in
            // the default case, and row 5 keeps the prefab's sprite.
            if (i < 5)
            {
                slot.Icon.sprite = Resources.Load<Sprite>($"Images/Base/Skill/{i}");
            }

            switch (i)
            {
                case 0:
                    slot.Type = SkillSlot.SkilSlotType.HP;
                    slot.SkillName.text = $"HP gốc: {Utils.DocSo(Character.Instance.Info.HpGoc)}";

                    // The shown cost is HpGoc + NeedSkillPoint_HP + UpSkillPoint_HP. For example,
                    // 100 + 1000 + 20 gives 1120, which is passed to Utils.DocSo.
                    slot.Description.text = $"{Utils.DocSo(Character.Instance.Info.HpGoc + Character.Instance.Info.NeedSkillPoint_HP + Character.Instance.Info.UpSkillPoint_HP)} tiềm năng: tăng {Character.Instance.Info.UpSkillPoint_HP} HP";
                    break;
                case 1:
                    slot.Type = SkillSlot.SkilSlotType.MP;
                    slot.SkillName.text = $"MP gốc: {Utils.DocSo(Character.Instance.Info.MpGoc)}";

                    slot.Description.text = $"{Utils.DocSo(Character.Instance.Info.MpGoc + Character.Instance.Info.NeedSkillPoint_MP + Character.Instance.Info.UpSkillPoint_MP)} tiềm năng: tăng {Character.Instance.Info.UpSkillPoint_MP} MP";
                    break;
                case 2:
                    slot.Type = SkillSlot.SkilSlotType.DAMAGE;
                    slot.SkillName.text = $"Sức đánh gốc: {Utils.DocSo(Character.Instance.Info.DamageGoc)}";

                    // The damage cost is DamageGoc times 100; a base of 50 shows 5000.
                    slot.Description.text = $"{Utils.DocSo(Character.Instance.Info.DamageGoc * 100)} tiềm năng: tăng {Character.Instance.Info.UpSkillPoint_Damage} sức đánh";
                    break;
                case 3:
                    slot.Type = SkillSlot.SkilSlotType.DEFEND;
                    slot.SkillName.text = $"Giáp gốc: {Utils.DocSo(Character.Instance.Info.DefendGoc)}";

                    // With DefendGoc 10, the expression is 2 * 15 / 2 * 100000 = 1,500,000.
                    slot.Description.text = $"{Utils.DocSo(2 * (Character.Instance.Info.DefendGoc + 5) / 2 * 100000)} tiềm năng: tăng {Character.Instance.Info.UpSkillPoint_Defend} giáp";
                    break;
                case 4:
                    slot.Type = SkillSlot.SkilSlotType.CRIT;
                    // The crit cost is NeedSkillPoint_Crit * CritGoc * 5. For example, 2 * 3 * 5
                    // gives 30, which is cast to float for Utils.DocSo.
                    double critCost = Character.Instance.Info.NeedSkillPoint_Crit * Character.Instance.Info.CritGoc * 5;
                    slot.SkillName.text = $"Chí mạng gốc: {Utils.DocSo(Character.Instance.Info.CritGoc)}%";

                    slot.Description.text = $"{Utils.DocSo((float)critCost)} tiềm năng: tăng {Character.Instance.Info.UpSkillPoint_Crit}% chí mạng";
                    break;
                case 5:
                    string _description = "Chưa mở";
                    var _skill = ModelManager.Instance.GetSkillSpecialTemplate(Character.Instance.Info.SKillSpecial_ID);
                    if(_skill != null)
                    {
                        // Every # in the template's format text is replaced with the character's
                        // special value. Without a template, the row keeps the default text.
                        _description = _skill.InfoFormat.Replace("#", Character.Instance.Info.SKillSpecial_Value.ToString());
                    }
                    slot.Type = SkillSlot.SkilSlotType.SPECIAL;
                    slot.SkillName.text = "Nội tại";
                    slot.Description.text = _description;
                    break;
                default:
                    {
                        // Learnable rows start at i = 6, so SkillCanLearn is read from index 0.
                        SkillTemplateFull _skillTemplate = SkillCanLearn[i - 6];

                        slot.SkillTemplate = _skillTemplate;

                        // Matches the template with a learned skill by template id; null means the
                        // skill is not learned yet.
                        SkillCharacter _skillCharacter = Character.Instance.Skills.Where(p => p.Template.id == _skillTemplate.Template.id).FirstOrDefault();

                        slot.Type = SkillSlot.SkilSlotType.NORMAL;
                        slot.SkillName.text = _skillTemplate.Template.name;
                        slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/skill_" + _skillTemplate.Template.iconId.ToString());

                        if (_skillCharacter != null)
                        {
                            slot.Info = _skillCharacter;

                            var MaxPoint = _skillTemplate.SkillDetails.Count;
                            slot.Level.gameObject.SetActive(true);
                            slot.Level.text = $"Lv.{_skillCharacter.Point}";

                            // Point serves as the index of the next level's detail. With 3 details
                            // and Point 1, SkillDetails[1] gives the requirement. At Point 3 the
                            // max-level text appears instead.
                            if (_skillCharacter.Point < MaxPoint)
                            {
                                SkillDetail _skillDetail = _skillTemplate.SkillDetails[_skillCharacter.Point];

                                slot.Description.text = $"Lv.{_skillDetail.point} cần {Utils.DocSo(_skillDetail.powRequire)} tiềm năng";
                            }
                            else
                            {
                                slot.Description.text = $"Kỹ năng đã đạt cấp cao nhất";
                            }

                        }
                        else
                        {
                            // An unlearned skill shows the requirement from its first detail.
                            slot.Description.text = $"Học kỹ năng cần {Utils.DocSo(_skillTemplate.SkillDetails[0].powRequire)} tiềm năng";
                        }
                        break;
                    }
            }
        }

        // Runs after the list is complete, because each link points to a neighbouring index.
        UpdateAllSkillSlotNavigationReferents();
    }


    /// <summary>
    /// Always builds four slots marked as disciple skills. The first SkillCanLearn.Count slots show
    /// a learnable skill, with a level if the disciple has learned it; the rest show an unlock
    /// requirement. No navigation is wired here.
    /// </summary>
    public void CreateDiscipleSkillPanel()
    {
		m_Skill_Disciple_Slot.ForEach(slot => Destroy(slot.gameObject));

        m_Skill_Disciple_Slot = new List<SkillSlot>();

		List<SkillTemplateFull> SkillCanLearn = ModelManager.Instance.GetListSkillByDisciple();

        List<double> PowerSKillDisciple = ServerConfigManager.Instance.FindDisciple_Skill_RequestPower();

		for (int i = 0; i < 4; i++)
		{

			SkillSlot slot = Instantiate(GameObjectManager.Instance.Perfab_SkillSlot, GameObjectManager.Instance.AreaDiscipleSkillPanel.transform).GetComponent<SkillSlot>();
			m_Skill_Disciple_Slot.Add(slot);
			slot.Level.gameObject.SetActive(false);
			slot.Description.text = "";
			slot.SkillName.text = "Chưa học";
            slot.Icon.sprite = null;
            slot.IsDiscipleSkill = true;
            if (i < SkillCanLearn.Count)
            {
				SkillTemplateFull _skillTemplate = SkillCanLearn[i];

				slot.SkillTemplate = _skillTemplate;

				SkillCharacter _skillCharacter = Character.Instance.DiscipleSKill.Where(p => p.SkillId == _skillTemplate.Template.id).FirstOrDefault();

				slot.Type = SkillSlot.SkilSlotType.NORMAL;
				slot.SkillName.text = _skillTemplate.Template.name;
				slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/skill_" + _skillTemplate.Template.iconId.ToString());

				if (_skillCharacter != null)
				{
					slot.Info = _skillCharacter;

					slot.Level.gameObject.SetActive(true);
					slot.Level.text = $"Lv.{_skillCharacter.Point}";
				}
            }
            else
            {
				// Locked slots read the power list at i - 1. Example: 2 learnable skills leave
				// slots 2 and 3, which read PowerSKillDisciple[1] and [2].
				slot.Description.text = "Đạt " + Utils.DocSoGold(PowerSKillDisciple[i - 1]) + " sẽ mở khóa";
			}
		}
	}

    /// <summary>
    /// Builds one slot per special skill the character has. Each uses the skill's Info text as its
    /// name, with the description hidden and no navigation wired.
    /// </summary>
    public void CreateSkillSpecialPanel()
    {
        m_Skill_Special_Slot.ForEach(slot => Destroy(slot.gameObject));

        m_Skill_Special_Slot = new List<SkillSlot>();

        List<Skill_Special> ListSkillSpecial = Character.Instance.Info.ListSkillSpecial;


        for (int i = 0; i < ListSkillSpecial.Count; i++)
        {

            SkillSlot slot = Instantiate(GameObjectManager.Instance.Perfab_SkillSlot, GameObjectManager.Instance.AreaSkillNoiTai.transform).GetComponent<SkillSlot>();
            m_Skill_Special_Slot.Add(slot);
            slot.Level.gameObject.SetActive(false);


            // The Resources icon set for the first five slots is replaced at the end of each pass
            // by the loaded skill image.
            if (i < 5)
            {
                slot.Icon.sprite = Resources.Load<Sprite>($"Images/Base/Skill/{i}");
            }

            Skill_Special _skillSpecial = ListSkillSpecial[i];

            slot.SkillSpecial = _skillSpecial;

            slot.Type = SkillSlot.SkilSlotType.SPECIAL;
            slot.SkillName.text = _skillSpecial.Info;

            slot.Description.enabled = false;

            slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/skill_" + _skillSpecial.IconId.ToString());
        }
    }

    /// <summary>
    /// Links each skill slot's Up and Down to its neighbours in a ring, and leaves fewer than two
    /// slots untouched. Navigation is a struct, so a copy is edited and then assigned back to the
    /// Button. Example: with 3 slots, Up from slot 0 goes to slot 2 and Down from slot 2 goes to
    /// slot 0.
    /// </summary>
    private void UpdateAllSkillSlotNavigationReferents()
    {
        if(m_Skill_Slot.Count < 2)
        {
            return;
        }

        for (int i = 0; i < m_Skill_Slot.Count; i++)
        {
            SkillSlot current = m_Skill_Slot[i].GetComponent<SkillSlot>();
            Navigation navigation = current.GetComponent<Button>().navigation;

            navigation.selectOnUp = SKillSlot_NavigationUp(i);
            navigation.selectOnDown = SKillSlot_NavigationDown(i);

            current.GetComponent<Button>().navigation = navigation;
        }
    }

    /// <summary>
    /// Returns the next slot, and slot 0 after the last one.
    /// </summary>
    private Selectable SKillSlot_NavigationDown(int index)
    {
        SkillSlot target;

        if (index == m_Skill_Slot.Count - 1)
        {
            target = m_Skill_Slot[0].GetComponent<SkillSlot>();
        }
        else
        {
            target = m_Skill_Slot[index + 1].GetComponent<SkillSlot>();
        }

        return target.GetComponent<Selectable>();
    }

    /// <summary>
    /// Returns the previous slot, and the last slot before slot 0.
    /// </summary>
    private Selectable SKillSlot_NavigationUp(int index)
    {
        SkillSlot target;

        if (index == 0)
        {
            target = m_Skill_Slot[m_Skill_Slot.Count - 1].GetComponent<SkillSlot>();
        }
        else
        {
            target = m_Skill_Slot[index - 1].GetComponent<SkillSlot>();
        }

        return target.GetComponent<Selectable>();
    }

    /// <summary>
    /// Builds the same ring over the setting buttons active at call time, and skips fewer than two.
    /// </summary>
    private void UpdateAllSettingButtonNavigationReferents()
    {
        SettingButton[] _settingButtons = m_SettingButtons.Where(p => p.gameObject.activeSelf == true).ToArray();
        if (_settingButtons.Length < 2)
        {
            return;
        }

        for (int i = 0; i < _settingButtons.Length ; i++)
        {
            SettingButton current = _settingButtons[i].GetComponent<SettingButton>();
            Navigation navigation = current.GetComponent<Button>().navigation;

            navigation.selectOnUp = Setting_NavigationUp(i, _settingButtons);
            navigation.selectOnDown = Setting_NavigationDown(i, _settingButtons);

            current.GetComponent<Button>().navigation = navigation;
        }
    }

    /// <summary>
    /// Returns the next button in the array, wrapping from the last to index 0.
    /// </summary>
    private Selectable Setting_NavigationDown(int index, SettingButton[] _settingButtons)
    {
        SettingButton target;

        if (index == _settingButtons.Length - 1)
        {
            target = _settingButtons[0].GetComponent<SettingButton>();
        }
        else
        {
            target = _settingButtons[index + 1].GetComponent<SettingButton>();
        }

        return target.GetComponent<Selectable>();
    }

    /// <summary>
    /// Returns the previous button in the array, wrapping from index 0 to the last.
    /// </summary>
    private Selectable Setting_NavigationUp(int index, SettingButton[] _settingButtons)
    {
        SettingButton target;

        if (index == 0)
        {
            target = _settingButtons[_settingButtons.Length -1].GetComponent<SettingButton>();
        }
        else
        {
            target = _settingButtons[index - 1].GetComponent<SettingButton>();
        }

        return target.GetComponent<Selectable>();
    }
}
