/*
 * Drives the in-game HUD canvas as a scene singleton. It fills the HP, MP and stamina bars, the
 * target name panel, the skill shortcut row, the queued system and guild notice banners, the PvP
 * and match countdowns, and the item detail popup, whose text and buttons depend on the bag or
 * open panel the item came from. Most methods read and write the shared Character.Instance state
 * and call other manager singletons, so the HUD mirrors that state rather than owning it. Start
 * must run before Update or CreateSkillShortCut, because it creates the notice queues and the
 * shortcut list. Target selection cycles through candidates by advancing
 * Character.Instance.SelectedTargetIndex, and ReLogin tears down the zone, reconnects the socket
 * and resets the character's bags in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameCanvasManager : MonoBehaviour
{
    /// <summary>
    /// Loading overlay; within this class only ShowLoading and HideLoading toggle it.
    /// </summary>
    [SerializeField] private GameObject m_objLoading;

    [SerializeField] private Stat HPBar;

    [SerializeField] private Stat MPBar;

    /// <summary>
    /// UpdateHPMPBar binds this bar to the character's stamina values, not to mana.
    /// </summary>
    [SerializeField] private Stat InventoryMPBar;

    /// <summary>
    /// Shows the disciple's stamina. UpdateDiscipleMPBar leaves it untouched when the character has
    /// no disciple.
    /// </summary>
    [SerializeField] private Stat Disciple_MPBar;

    [SerializeField] private TextMeshProUGUI NameText;

    /// <summary>
    /// Holds the per-second text written by StartCountdown. It is cleared when the PvP notice
    /// closes.
    /// </summary>
    [SerializeField] private TextMeshProUGUI PvpRegsiterCountdown;

    [SerializeField] private TextMeshProUGUI DebugText;

    /// <summary>
    /// SetShowHideVirtualBoard shows or hides every object in this list together. Start hides them
    /// when the screen is the exact 1024x600 size that IsPc checks for.
    /// </summary>
    [SerializeField] private List<GameObject> ObjVirtualBoards;

    /// <summary>
    /// InCamara uses this camera to decide which head objects count as on screen for FindTarget.
    /// </summary>
    [SerializeField] private Camera Cam;

    /// <summary>
    /// Slots built by CreateSkillShortCut, in the same order as
    /// Character.Instance.ListSkillShortcut. It stays null until Start creates it, so
    /// CreateSkillShortCut must not run before Start.
    /// </summary>
    private List<SkillShortcutSlot> m_ListSkillShortcut;

    [SerializeField] private GameObject m_pveNotice;


    private static GameCanvasManager m_instance;

    public static GameCanvasManager Instance
    {
        // The component is looked up on first access, so callers that reach it before Start still
        // get it. Start later overwrites the cache with the same lookup.
        get { return m_instance ??= FindObjectOfType<GameCanvasManager>(); }
    }

    /// <summary>
    /// CreateDialogPop replaces this with a fresh Element on every call, including a call that only
    /// closes the popup.
    /// </summary>
    public Element Element;

    public InventoryManager Inventory;

    /// <summary>
    /// Null means no item popup is open. CreateDialogPop and CloseDialogPopup both set it back to
    /// null after closing the popup.
    /// </summary>
    public DialogPopup DlgPopup;

    public PetTips PetTips;

    public Image BgClick_Canvas;

    public Image BgSkill_Canvas;

    public HealthButton HealthButton;


    /// <summary>
    /// Each list works as a first-in, first-out queue of banner texts. Start replaces both with
    /// empty lists, and after that every read and add in this class locks the list first.
    /// </summary>
    public List<string> ListSysNoticeMes;
    public List<string> ListGuildMes;

    public GameObject bgSystemNotice;
    public GameObject bgGuildNotice;

    public TextMeshProUGUI SysNoticeText;
    public TextMeshProUGUI GuildNoticeText;
    public TextMeshProUGUI DiscipleFusionText;

    public ScrollingTextServerNotice textServerNoticeInfo;
    public ScrollingTextServerNotice textGuildNoticeInfo;

    /// <summary>
    /// GetBundleVersion returns this for the listed mobile and desktop platforms. It stays empty
    /// unless it is set in the inspector or by other code.
    /// </summary>
    public string CLIENT_VERSION = "";

    public GameObject AutoButton;

    public GameObject DiscipleButton;

    /// <summary>
    /// Next unscaled time at which ShowFps moves its mark forward.
    /// </summary>
    private float _timer;


    private void Start()
    {
        // Re-caches the singleton and creates the notice queues and the shortcut list. Update, the
        // notice methods and CreateSkillShortCut all depend on these existing.
        m_instance = FindObjectOfType<GameCanvasManager>();
        m_ListSkillShortcut = new List<SkillShortcutSlot>();
        ListSysNoticeMes = new List<string>();
        ListGuildMes = new List<string>();

        // IsPc is true only at exactly 1024x600, so at any other resolution the on-screen virtual
        // controls stay as they were.
        if (IsPc)
        {
            SetShowHideVirtualBoard(false);
        }

        IsRelogin = false;
        // Caps rendering at 60 frames per second for the whole application.
        Application.targetFrameRate = 60;
    }
    


    /// <summary>
    /// ReLogin sets this and Start clears it; nothing else in this class reads it.
    /// </summary>
    public bool IsRelogin;

    private void Update()
    {
        // Locks are always taken system list first, then guild list. OpenSystemNotice and
        // OpenGuildNotice take the same locks again, which Monitor allows on the same thread. A
        // system message has priority: the guild queue is checked only in frames where no system
        // banner opens, either because the system queue is empty or because its banner is still
        // visible.
        lock (ListSysNoticeMes)
        {
            if (ListSysNoticeMes.Count > 0 && !bgSystemNotice.activeSelf)
            {
                OpenSystemNotice();
            }
            else
            {
                lock (ListGuildMes)
                {
                    if (ListGuildMes.Count > 0 && !bgGuildNotice.activeSelf)
                    {
                        OpenGuildNotice();
                    }
                }
            }
        }




        ShowFps();
    }


    /// <summary>
    /// Closes one layer of UI per call, in a fixed priority: chat, then a message box with buttons
    /// (only while the character's HP is above zero), then the item popup, then the inventory. Only
    /// the first matching branch runs, so repeated calls remove layers one at a time.
    /// </summary>
    public void CloseCurrentOpenUI()
    {
        if (ChatBoxManager.Instance.IsShow)
        {ChatBoxManager.Instance.CloseAllChat();return;}
        else if (
            DialogMsg.Instance.Buttons != null &&
            DialogMsg.Instance.Buttons.Count > 0 &&
            Character.Instance.Info.HP > 0
        )
        {
            // Buttons bound to REGISTER_REQUEST run that action before the buttons are cleared, so
            // closing the box this way still triggers it.
            DialogMsg.Instance.Buttons.ForEach(p =>
            {
                var _actionListener = p.GetComponent<ActionListenerCMD>();
                if (_actionListener != null && _actionListener.ActionListenerType == EnumIActionListener.REGISTER_REQUEST)
                {
                    _actionListener.ActionListener.doAction(EnumIActionListener.REGISTER_REQUEST);
                }
            });

            DialogMsg.Instance.ClearButton();

            // When the panel is already hidden, the buttons are still cleared but nothing else
            // closes in this call.
            if (DialogMsg.Instance.DialogPanel.activeSelf)
            {
                DialogMsg.Instance.CloseMessageBox();
                return;
            }

          }
        else if (DlgPopup != null)
        {
            Instance.CloseDialogPopup();
            return;
        }
       
        else if (InventoryManager.Instance.IsShow)
        {
            InventoryManager.Instance.CloseInventory();
            // The inventory is already closed at this point. Any failure while cancelling a
            // pending exchange is swallowed, so it cannot stop the close.
            try
            {
                if (Character.Instance.CharInteract!=null && Character.Instance.CharInteract.ExchangeId!=Guid.Empty)
                {
                    ExChangeMgr.Instance.Cancel();
                }
            }
            catch(Exception ex)
            {

            }
            

        }
    }

    /// <summary>
    /// Works as a toggle. With no popup open, it builds one for the item and returns; otherwise it
    /// closes the existing popup. Content is collected as a list of lines joined with newlines. The
    /// action buttons are then chosen from the item's bag type and, for the right main bag, from
    /// whichever inventory panel is open.
    /// </summary>
    public void CreateDialogPop(GameObject parent, float x, float y, CharItem CharItem, bool ShowBind, int count = 1)
    {
        Element = new Element();
        if (DlgPopup == null)
        {
            DlgPopup = Instantiate(GameObjectManager.Instance.PerfabPopup, parent.transform)
                .GetComponent<DialogPopup>();
            // ItemSelect is set before any button is created, so button actions can find the item
            // being shown.
            Character.Instance.ItemSelect = CharItem;
            DlgPopup.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + CharItem.Template.iconID);
            DlgPopup.Icon_Bind.gameObject.SetActive(ShowBind);
            if (ShowBind)
            {
                // The bind icon is loaded only when ShowBind is set. Its sprite path depends on
                // CharItem.IsBind.
                var bindIconPath = "Images/UI/newUI/item_unbind";
                if (CharItem.IsBind) bindIconPath = "Images/UI/newUI/item_bind";
                DlgPopup.Icon_Bind.sprite = Resources.Load<Sprite>(bindIconPath);
            }

            // Equipment icons are drawn at their native sprite size; other icons keep the prefab's
            // size.
            if (ModelManager.Instance.IsEquip((byte)CharItem.Template.type))
            {
                DlgPopup.Icon.SetNativeSize();
            }

            // The requested popup position is stored on the popup before any content is filled in.
            DlgPopup.CurrentX = x;
            DlgPopup.CurrentY = y;


            // Items without a slot leave ContentArea at the prefab's value.
            if (CharItem.Slot != null) DlgPopup.ContentArea = CharItem.Slot.ContentArea;


            // A click-catching background is created next to the popup, under the same parent.
            DlgPopup.BgClick = Instantiate(GameObjectManager.Instance.PerfabBgClick, parent.transform)
                .GetComponent<BgClick>();


            // The first line is the item name. Shop listings take it from the raw template; every
            // other bag uses BaseSlot.GetTemplateNewName. The strengthen level is appended when
            // positive, so level 3 gives "Name(+3)".
            var contents = new List<string>
            {
                ((CharItem.CharBagType == CharacretBagType.SHOP
                     ? CharItem.Template.name
                     : BaseSlot.GetTemplateNewName(CharItem).name) +
                 ((CharItem.StrengthenLevel > 0) ? $"(+{CharItem.StrengthenLevel})" : ""))
            };
            // The description is added at a small text size after a separator, and only when it is
            // non-empty.
            if (!string.IsNullOrEmpty(CharItem.Template.description))
            {
                contents.Add("――――――――――――――――");
                contents.Add("<size=12>" + CharItem.Template.description + "</size>");
            }

            // Option lines follow a pattern. The first option is plain, a separator goes before
            // the second, and every option from the second on is tinted blue. For options A, B and
            // C the lines are A, separator, blue B, blue C.
            if (CharItem.Options.Count > 0)
            {
                int i_option = 0;
                foreach (var o in CharItem.Options)
                {
                    var value = o.Value;
                    var name = o.Options.name;

                    // Options 225 and 226 with the value -1 get fixed texts in place of their
                    // template name.
                    if (o.Options.ID == 225 && value == -1)
                    {
                        name = "Thời gian hợp thể: vĩnh viễn";
                    }
                    else if (o.Options.ID == 226 && value == -1)
                    {
                        name = "Hợp thể tức thì, không cần chờ";
                    }
                    else if (o.Options.ID == 9)
                    {
                        // Option 9 shows accumulated wear time only for an equipped item while
                        // IsWearingSpecialArmor is set. In every other case its line is emptied
                        // but still added.
                        if (CharItem.IsEquip && Character.Instance.Info.IsWearingSpecialArmor)
                        {
                            // Nếu đang mặc đồ tích luỹ thời gian -> hiển thị số giờ đã mặc
                            long startTime = Character.Instance.Info.ArmorWearStartTime;

                            // Server time in ticks is local time plus ServerTimeDiff.
                            // ArmorWearStartTime is also in ticks, so subtracting the two
                            // DateTimes gives the elapsed span directly.
                            long serverTicks = DateTime.Now.Ticks +
                                               Character.Instance.Info.ServerTimeDiff;

                            DateTime start = new DateTime(startTime, DateTimeKind.Unspecified);
                            TimeSpan timeUsed = new DateTime(serverTicks, DateTimeKind.Unspecified) - start;


                            // Nếu thời gian tính toán bị âm (có thể do lệch giờ ban đầu)
                            if (timeUsed.TotalSeconds < 0)
                                timeUsed = TimeSpan.Zero;

                            // Picks the two largest units. For example, 3725 seconds of wear gives
                            // 1 hour 2 minutes, 125 seconds gives 2 minutes 5 seconds, and 40
                            // seconds gives seconds alone.
                            string timeText;
                            if (timeUsed.TotalHours >= 1)
                                timeText = $"{(int)timeUsed.TotalHours} giờ {timeUsed.Minutes} phút";
                            else if (timeUsed.TotalMinutes >= 1)
                                timeText = $"{(int)timeUsed.TotalMinutes} phút {timeUsed.Seconds} giây";
                            else
                                timeText = $"{(int)timeUsed.TotalSeconds} giây";

                            // Thêm vào mô tả item
                            name = "Đã tích luỹ được " + timeText;
                        }
                        else
                        {
                            name = "";
                        }
                    }
                    else
                    {
                        // All other option names are templates in which # is replaced by the
                        // value, so "+# HP" with value 50 reads "+50 HP".
                        name = name.Replace("#", value.ToString());
                    }

                    if (i_option > 0)
                    {
                        if (i_option == 1)
                            contents.Add("――――――――――――――――");
                        name = "<color=#136FE8>" + name + "</color>";
                    }

                    contents.Add(name);
                    i_option++;
                }
            }

            // The quantity line is added only for stacks larger than one.
            if (count > 1)
            {
                contents.Add("――――――――――――――――");
                contents.Add($"Số lượng: {count}");
            }

            // Adds one star per hole: gray when the hole holds -1, red otherwise. This string
            // becomes the last content line even when it is empty, which leaves a blank line.
            var holeString = "";
            if (CharItem.Holes != null && CharItem.Holes.Count > 0)
            {
                foreach (var itemid in CharItem.Holes)
                {
                    if (itemid == -1) holeString += "<size=30><color=#A2A2A2>*</color></size>";
                    else holeString += "<size=30><color=#EF6060>*</color></size>";
                }
            }

            contents.Add("――――――――――――――――");

            // The power lines appear only when the template requirement is greater than the
            // character's Exp.
            if (CharItem.Template.require > Character.Instance.Info.Exp)
            {
                contents.Add($"Sức mạnh hiện tại: {Utils.DocSoGold((float)Character.Instance.Info.Exp)}");
                if (Character.Instance.Info.Exp >= CharItem.Template.require)
                    contents.Add($"<color=#0D8E00>Sức mạnh yêu cầu: {Utils.DocSoGold((long)CharItem.Template.require)}</color>");
                else
                    contents.Add($"<color=#BA0B00>Sức mạnh yêu cầu: {Utils.DocSoGold((long)CharItem.Template.require)}</color>");
            }

            // The duration defaults to permanent. A positive ValidDate counts days from
            // CreatedTime and is compared with server time, not with the device clock.
            var durationText = "Vĩnh viễn";
            var colorHEXDuration = "#339933";
            if (CharItem.ValidDate > 0)
            {
                var expireDate = CharItem.CreatedTime.AddDays(CharItem.ValidDate);
                if (expireDate < Character.Instance.Info.ServerTime)
                {
                    durationText = "Hết hạn";
                    colorHEXDuration = "red";
                }
                else
                {
                    durationText = Utils.TimeToText(expireDate, Character.Instance.Info.ServerTime);
                }
            }

            contents.Add("<color=" + colorHEXDuration + ">Thời hạn: " + durationText + "</color>");
            contents.Add(holeString);
            DlgPopup.Content.text = string.Join("\n", contents);

            // For template types below 6, a Plan that differs from the character's Class appends a
            // red note chosen by Plan to the end of the text. Plans other than 0, 1 and 2 append
            // nothing.
            if (CharItem.Template.type < 6)
            {
                if (CharItem.Template.Plan != Character.Instance.Info.Class)
                {
                    var planMessage = "";
                    switch (CharItem.Template.Plan)
                    {
                        case 0:
                            planMessage = " <color=red>(Trái Đất) Không thể trang bị</color>";
                            break;
                        case 1:
                            planMessage = " <color=red>(Hắc tinh) Không thể trang bị</color>";
                            break;
                        case 2:
                            planMessage = " <color=red>(Hỏa tinh) Không thể trang bị</color>";
                            break;
                    }

                    DlgPopup.Content.text += planMessage;
                }
            }


            // Buttons is always a new list, so chat-list and character-interaction items return
            // with it empty and show no actions.
            DlgPopup.Buttons = new List<CanvasButton>();


            switch (CharItem.CharBagType)
            {
                case CharacretBagType.CHAT_LIST:
                    return;
                case CharacretBagType.CHARACTER_INTERRACT:
                    return;

                case CharacretBagType.MAINBAG_LEFT:
                    // Items with Place below 10 get ITEM_USE under a different label than items in
                    // other places of the left bag.
                    if (CharItem.Place < 10)
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Tháo ra", EnumIActionListener.ITEM_USE, parent));
                    }
                    else
                    {
                        // Danh hieu
                        if (CharItem.Template.type == 6 ||
                            CharItem.Template.type == 12)
                        {
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Sử dụng", EnumIActionListener.ITEM_USE, parent));
                        }
                        else if (CharItem.IsEquip)
                        {
                            // Plan 3 passes the class check for any class. An item for another
                            // class gets only a close button. An item whose ValidDate has run out
                            // relative to server time gets no action button here.
                            if (CharItem.Template.Plan != Character.Instance.Info.Class &&
                                CharItem.Template.Plan != 3)
                            {
                                // Khac ban sac
                                DlgPopup.Buttons.Add(
                                    DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                            }
                            else if ((CharItem.ValidDate == 0) || (CharItem.CreatedTime.AddDays(CharItem.ValidDate) >
                                                                   Character.Instance.Info.ServerTime))
                            {
                                // Trang bi het han thi khong mac duoc
                                DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mặc vào", EnumIActionListener.ITEM_USE, parent));
                            }
                        }
                        else
                        {
                            // TEMPLATE_SPLIT_TYPES is a comma list of template types that show a
                            // split button instead of use. Entries that do not parse as integers
                            // are dropped, so "7, 8,x" yields 7 and 8. A missing or blank config
                            // means every such item gets the use button.
                            var splitTypesConfig =
                                ServerConfigManager.Instance.FindServerConfig("TEMPLATE_SPLIT_TYPES");
                            if (splitTypesConfig != null && !string.IsNullOrWhiteSpace(splitTypesConfig.Value))
                            {
                                var splittableTypes = splitTypesConfig.Value
                                    .Split(',')
                                    .Select(s => s.Trim())
                                    .Where(s => int.TryParse(s, out _))
                                    .Select(int.Parse)
                                    .ToList();

                                if (splittableTypes.Contains(Convert.ToInt32(CharItem.Template.type)))
                                {
                                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Tách", EnumIActionListener.ITEM_SPLIT,
                                        parent));
                                }
                                else
                                {
                                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Sử dụng", EnumIActionListener.ITEM_USE,
                                        parent));
                                }
                            }
                            else
                            {
                                DlgPopup.Buttons.Add(DlgPopup.CreateButton("Sử dụng", EnumIActionListener.ITEM_USE,
                                    parent));
                            }
                        }
                    }

                    // Every left-bag item, whatever the branch above chose, also gets a drop
                    // button.
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Vứt bỏ", EnumIActionListener.ITEM_DROP, parent));
                    return;
                case CharacretBagType.MAINBAG_RIGHT:
                    // Only the first open panel in this order decides the button: shop, trade,
                    // strengthen, fusion, hole, mosaic, disciple. With none of them open, the item
                    // can be moved to storage.
                    if (Inventory.Panel_Shop.OpenCloseAnimation.OpenStage == OpenStageEnum.OPEN)
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Bán", EnumIActionListener.SHOP_SELL_ITEM, parent));
                        DlgPopup.Buttons.Add(
                            DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                    }
                    else if (Inventory.Panel_Trade.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        // Bound items cannot be listed for trade and get only a close button.
                        if (CharItem.IsBind)
                        {
                            DlgPopup.Buttons.Add(
                                DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                        }
                        else
                        {
                            // Each manager's Item field is set before its button exists, so the
                            // button's action can read the chosen item.
                            TradeItemManager.Instance.Item = CharItem;
                            DlgPopup.Buttons.Add(
                                DlgPopup.CreateButton("Ký Gửi", EnumIActionListener.TRADE_ADD_ITEM, parent));
                        }
                    }
                    else if (Inventory.Panel_Strengthen.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        StrengthenManager.Instance.Item = CharItem;
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Cường hóa", EnumIActionListener.STRENGTHEN_ADD_ITEM,
                            parent));
                    }
                    else if (Inventory.Panel_Fusion.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        FusionManager.Instance.Item = CharItem;
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Dung luyện", EnumIActionListener.FUSION_ADD_ITEM,
                            parent));
                    }
                    else if (Inventory.Panel_Hole.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        // The hole panel accepts only template types below 5. The hole and mosaic
                        // branches reuse StrengthenManager's Item.
                        if (CharItem.Template.type < 5)
                        {
                            StrengthenManager.Instance.Item = CharItem;
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Đục lỗ",
                                EnumIActionListener.STRENGTHEN_ADD_ITEM, parent));
                        }
                        else
                        {
                            DlgPopup.Buttons.Add(
                                DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                        }
                    }
                    else if (Inventory.Panel_MosaicBag.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        // The mosaic panel accepts template type 36, or any item that already has
                        // at least one hole.
                        if (CharItem.Template.type == 36 || (CharItem.Holes != null && CharItem.Holes.Count > 0))
                        {
                            StrengthenManager.Instance.Item = CharItem;
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Khảm đá", EnumIActionListener.STRENGTHEN_ADD_ITEM,
                                parent));
                        }
                        else
                        {
                            DlgPopup.Buttons.Add(
                                DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                        }
                    }
                    else if (Inventory.Panel_Disciple.OpenCloseAnimation.OpenStage ==
                             OpenStageEnum.OPEN)
                    {
                        // Only equipment with Place above 6 can be given to the disciple.
                        if (CharItem.Place > 6 && CharItem.IsEquip)
                        {
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mặc cho\nĐệ tử",
                                EnumIActionListener.DISCIPLE_ADD_ITEM, parent));
                        }
                        else
                        {
                            DlgPopup.Buttons.Add(
                                DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, parent));
                        }
                    }
                    else
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Cất vào", EnumIActionListener.ITEM_BAG_TO_STORAGE,
                            parent));
                    }

                    return;
                case CharacretBagType.STORAGEBAG:
                    DlgPopup.Buttons.Add(
                        DlgPopup.CreateButton("Lấy ra", EnumIActionListener.ITEM_STORAGE_TO_BAG, parent));
                    return;

                case CharacretBagType.EXCHANGE_LEFT_LIST:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Trao Đổi", EnumIActionListener.EXCHANGE_GIVE_ITEM,
                        parent));
                    return;
                case CharacretBagType.EXCHANGE_LEFT_GIVE:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Hủy", EnumIActionListener.EXCHANGE_REMOVE_ITEM,
                        parent));
                    return;
                case CharacretBagType.EXCHANGE_RIGHT:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Đóng", EnumIActionListener.EXCHANGE_REMOVE_ITEM,
                        parent));
                    return;


                case CharacretBagType.GUILD_AWARD:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX,
                        parent));
                    return;

                case CharacretBagType.SHOP:
                    // Items with a gold price offer only the gold purchase. All other items offer
                    // two gem purchase buttons.
                    if (CharItem.SellGold > 0)
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mua Bằng Vàng",
                            EnumIActionListener.SHOP_BUY_ITEM_GOLD, parent));
                    }
                    else
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mua Bằng Ngọc",
                            EnumIActionListener.SHOP_BUY_ITEM, parent));
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mua Bằng Ngọc Khoá",
                            EnumIActionListener.SHOP_BUY_ITEM_GEM_LOCK, parent));
                    }
                    return;

                case CharacretBagType.DISCIPLE:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Tháo ra",
                        EnumIActionListener.DISCIPLE_REMOVE_ITEM, parent));
                    return;

                case CharacretBagType.TRADE_ABORT:
                    // ItemRemove is set for every trade entry. The owner sees a claim or a cancel
                    // label, depending on whether the trade stage is DONE; other players see a buy
                    // label. All three buttons send TRADE_REMOVE_ITEM.
                    TradeItemManager.Instance.ItemRemove = CharItem;
                    if (CharItem.CharId == Character.Instance.Info.Id)
                    {
                        if (CharItem.TradeItemStage == TradeItemStateType.DONE)
                        {
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Nhận Ngọc",
                                EnumIActionListener.TRADE_REMOVE_ITEM, parent));
                        }
                        else
                        {
                            DlgPopup.Buttons.Add(DlgPopup.CreateButton("Hủy\nKý gửi",
                                EnumIActionListener.TRADE_REMOVE_ITEM, parent));
                        }
                    }
                    else
                    {
                        DlgPopup.Buttons.Add(DlgPopup.CreateButton("Mua", EnumIActionListener.TRADE_REMOVE_ITEM,
                            parent));
                    }

                    return;

                case CharacretBagType.STRENGTHEN:
                    // Item_Remove tells StrengthenManager which item the cancel button refers to.
                    // The fusion case below does the same for FusionManager.
                    StrengthenManager.Instance.Item_Remove = CharItem;
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Hủy\nCường hóa",
                        EnumIActionListener.STRENGTHEN_REMOVE_ITEM, parent));
                    return;
                case CharacretBagType.FUSION:
                    FusionManager.Instance.Item_Remove = CharItem;
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Huỷ",
                        EnumIActionListener.FUSION_REMOVE_ITEM, parent));
                    return;
                case CharacretBagType.VIEW:
                    DlgPopup.Buttons.Add(DlgPopup.CreateButton("Đóng",
                        EnumIActionListener.CLOSE_MSG_BOX, parent));
                    return;
            }
        }
        else
        {
            // A call made while the popup is open closes it instead of opening a new one.
            DlgPopup.Close();
            DlgPopup = null;
        }
    }

    public void CloseDialogPopup()
    {
        if (DlgPopup != null)
        {
            DlgPopup.Close();
            DlgPopup = null;
        }
    }

    public void ShowLoading()
    {
        m_objLoading.SetActive(true);
    }

    public void HideLoading()
    {
        m_objLoading.SetActive(false);
    }


    public bool IsFreeUI()
    {
        var _isFreeUI = false;
        // The UI counts as free only with no item popup and the inventory hidden. Chat and message
        // boxes are not considered.
        if (DlgPopup == null && InventoryManager.Instance.IsShow == false)
        {
            _isFreeUI = true;
        }
        return _isFreeUI;
    }

    /// <summary>
    /// Hides every non-boss head marker, then shows only the one handled here. A null argument
    /// falls back to the selected target. With no target at all, the player's own name is shown.
    /// </summary>
    public void UpdateNamePanel(HeadObjectInfo info)
    {
        HideAllHeadObject();
        if (info == null) info = Character.Instance.SelectedTargetHeadObject;
        if (info != null)
        {
            info.ShowHeadObject(true);
            switch (info.Type)
            {
                case HeadObjectInfo.HeadObjectInfoType.NPC:
                    NameText.text = info.NpcInfo.Name;
                    return;
                case HeadObjectInfo.HeadObjectInfoType.MOB:
                    // The mob line shows the mob's name with its current HP on the next line.
                    NameText.text = info.MobInfo.mob.Name + "\n" + info.MobInfo.Hp;
                    return;
                
                case HeadObjectInfo.HeadObjectInfoType.PLAYER:
                case HeadObjectInfo.HeadObjectInfoType.BOSS:
                    // A player or boss entry can carry either kind of info. When both are set, the
                    // character name wins because it is written last.
                    if (info.BossInfo != null)
                    {
                        NameText.text = info.BossInfo.Name + "\n" + info.BossInfo.HP;
                    }

                    if (info.CharInfo != null)
                    {
                        NameText.text = info.CharInfo.Name;
                    }

                    break;
                case HeadObjectInfo.HeadObjectInfoType.DROP_ITEM:
                    NameText.text = info.ItemMap.Template.name;
                    return;
            }
        }
        else
        {
            NameText.text = Character.Instance.Info.Name;
        }
    }

    public void UpdateNameTextw(string Name, bool IsFindTarget = false)
    {
        NameText.text = Name;
    }

    public void UpdateHPMPBar()
    {
        // Stat bars take floats, so the character's values are cast here. The inventory bar's
        // values are assigned without a cast.
        HPBar.MyMaxValue = (float)Character.Instance.Info.HPFull;
        HPBar.MyCurrentValue = (float)Character.Instance.Info.HP;

        MPBar.MyMaxValue = (float)Character.Instance.Info.MpFull;
        MPBar.MyCurrentValue = (float)Character.Instance.Info.MP;

        InventoryMPBar.MyMaxValue = Character.Instance.Info.MaxStamina;
        InventoryMPBar.MyCurrentValue = Character.Instance.Info.Stamina;
    }

    public void UpdateDiscipleMPBar()
    {
        
        // Without a disciple, neither the bar nor the head status is touched.
        if(Character.Instance.DiscipleInfo != null)
        {
            Disciple_MPBar.MyMaxValue = Character.Instance.DiscipleInfo.MaxStamina;
            Disciple_MPBar.MyCurrentValue = Character.Instance.DiscipleInfo.Stamina;
            CharacterStatus.Instance.updateDiscipleHeadStatus();
        }
    
    }

    /// <summary>
    /// Rebuilds the shortcut row from scratch. Old slot objects are destroyed, then one slot is
    /// created per entry in Character.Instance.ListSkillShortcut, with a 1-based number label and
    /// its list index.
    /// </summary>
    public void CreateSkillShortCut()
    {
        foreach (var oldSlot in m_ListSkillShortcut)
        {
            Destroy(oldSlot.gameObject);
        }

        m_ListSkillShortcut = new List<SkillShortcutSlot>();
        for (var i = 0; i < Character.Instance.ListSkillShortcut.Count; i++)
        {
            var slotObject = Instantiate(GameObjectManager.Instance.Perfab_SkillShortcut,
                GameObjectManager.Instance.AreaSkillShortcut.transform);
            var _slot = slotObject.GetComponent<SkillShortcutSlot>();
            _slot.id = Character.Instance.ListSkillShortcut[i];
            _slot.NumberText.text = (i + 1).ToString();
            _slot.SlotIndex = i;

            // An id of -1 marks an empty slot and gets no skill lookup. Any other id attaches the
            // learned skill with that id, or null if the character has not learned it.
            if (_slot.id != -1)
            {
                _slot.CharSkill = Character.Instance.Skills.Where(p => p.SkillId == _slot.id).FirstOrDefault();
            }

            m_ListSkillShortcut.Add(_slot);
        }
    }

    public void UpdateSkillShortCut()
    {
        // Re-resolves each slot's skill by its stored id after the skill list changes, without
        // recreating the slot objects.
        for (var i = 0; i < m_ListSkillShortcut.Count; i++)
        {
            var _slot = m_ListSkillShortcut[i];
            _slot.CharSkill = Character.Instance.Skills.Where(p => p.SkillId == _slot.id).FirstOrDefault();
        }
    }

    public SkillShortcutSlot getSkillShortcutByIndex(int index)
    {
        // Any index past the end of the list returns null.
        if (index <= m_ListSkillShortcut.Count - 1)
        {
            return m_ListSkillShortcut[index];
        }

        return null;
    }

    /// <summary>
    /// Returns the first shortcut, in slot order, whose learned skill is off cooldown. Off cooldown
    /// means the milliseconds since lastTimeUseThisSkill are strictly above coolDown, so with a
    /// coolDown of 1000 a skill used exactly 1000 ms ago is still skipped. Any exception ends the
    /// scan and returns null.
    /// </summary>
    public SkillCharacter getSkillShortcut()
    {
        long now = mSystem.currentTimeMillis();
        try
        {
            for (var i = 0; i < m_ListSkillShortcut.Count; i++)
            {
                var _CharSkill =
                    Character.Instance.Skills.Where(p => p.SkillId == m_ListSkillShortcut[i].id).FirstOrDefault();
                if (_CharSkill != null)
                {
                    var _skill = ModelManager.Instance.GetSkilDetail(_CharSkill.SkillId, _CharSkill.Point);
                    long elapsed = now - _CharSkill.lastTimeUseThisSkill;
                    if (elapsed > _skill.coolDown)
                    {
                        return _CharSkill;
                    }
                }
            }
        }
        catch
        {
        }

        return null;
    }

    public void OpenSystemNotice()
    {
        lock (ListSysNoticeMes)
        {
            // Takes the oldest queued message, shows it and removes it, and calls SetValue after
            // the new text is in place. With an empty queue, the banner is left as it is.
            if (ListSysNoticeMes.Count > 0)
            {
                SysNoticeText.text = ListSysNoticeMes[0];
                ListSysNoticeMes.RemoveAt(0);
                textServerNoticeInfo.SetValue();
                bgSystemNotice.SetActive(true);
               
            }
        }
    }

    /// <summary>
    /// Only queues the text in the form "title: text". Update opens it on a later frame, once no
    /// system banner is visible.
    /// </summary>
    public void OpenDynamicNotice(string title, string text)
    {
        lock (ListSysNoticeMes)
        {
            ListSysNoticeMes.Add(title + ": " + text);
        }
    }

    public void OpenGuildNotice()
    {
        lock (ListGuildMes)
        {
            // Same dequeue-and-show steps as OpenSystemNotice, applied to the guild queue and its
            // banner.
            if (ListGuildMes.Count > 0)
            {
                GuildNoticeText.text = ListGuildMes[0];
                ListGuildMes.RemoveAt(0);
                textGuildNoticeInfo.SetValue();
                bgGuildNotice.SetActive(true);
            }
        }
    }

    public void OpenEncountetWindows()
    {
        EncounterMgr.Instance.Show(true);
    }

    /// <summary>
    /// Applies the same active state to every object in ObjVirtualBoards.
    /// </summary>
    public void SetShowHideVirtualBoard(bool IsActive)
    {
        foreach (var _item in ObjVirtualBoards)
        {
            _item.SetActive(IsActive);
        }
    }
    private float _hudRefreshRate = 1.0f;

    /// <summary>
    /// Whenever the current unscaled time has passed _timer, moves it one refresh period ahead.
    /// With the 1 second period, the branch runs at most once per second whatever the time scale
    /// is.
    /// </summary>
    public void ShowFps()
    {
        if (Time.unscaledTime > _timer)
        {
            _timer = Time.unscaledTime + _hudRefreshRate;
        }
    }

    /// <summary>
    /// Returns to a login scene. It resets the first camera, removes everything spawned in the zone
    /// and the map, and closes the inventories, then closes and reopens the socket. The scene
    /// depends on typeRelogin: an empty value opens the first scene, regsiter_request opens the
    /// register scene, and any other value opens neither. The bags and the character are reset
    /// after reconnecting.
    /// </summary>
    public void ReLogin(string typeRelogin = "")
    {
        IsRelogin = true;

        // Camera.allCameras lists the enabled cameras. The first one is moved to z -10 with an
        // orthographic size of 5.
        GameObject cameraObject = Camera.allCameras[0].transform.gameObject;
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.GetComponent<Camera>().orthographicSize = 5f;
        

        ZoneManager.Instance.RemoveMySelf();
        ZoneManager.Instance.RemoveAllSpawn();
        ZoneManager.Instance.RemoveAllBoss();
        ZoneManager.Instance.RemoveAllNPCAndMob();
        LoadMap.Instance.ClearMap();

        InventoryManager.Instance.CloseAllInventory();

        // The socket is closed before the scene switch and opened again after it.
        SocketManager.Instance.DisConnect();
        switch (typeRelogin)
        {
            case "":
                    LoadSceneManager.Instance.OpenCloseFisrtScene(true);
                    break;
            case "regsiter_request":
                    LoadSceneManager.Instance.OpenCloseRegisterScene(true);
                    break;
        }
        
        

        SocketManager.Instance.ConnectToServer();

        PetTips.ResetAll();

        Character.Instance.MainBag_Left.Reset();
        Character.Instance.MainBag_Right.Reset();
        Character.Instance.StorageBag.Reset();

        Character.Instance.ExchangeGiveBag.Reset();
        Character.Instance.ExchangeRevBag.Reset();

        // The received-items bag is reset and then bound again to the exchange window's slots.
        Character.Instance.ExchangeRevBag.SetupSlot(ExChangeMgr.Instance.RevBagSlots);

        Character.Instance.GuildAwardBag.Reset();
        Character.Instance.DiscipleBag.Reset();
        Character.Instance.Reset();
        
    }

    /// <summary>
    /// Points the quest markers at the right NPC, mob or drop, looking only at the first quest.
    /// With no quest and ProcessQuest 0, the magic tree's canvas is hidden and the NPC returned by
    /// FindParentNPC is highlighted. With a quest, the current condition's Para1 chooses the
    /// marker. Once CurrentCondiction reaches the condition count, the quest's own NPC is
    /// highlighted instead.
    /// </summary>
    public void CheckQuestTips()
    {
        if (Character.Instance.Info != null)
        {
            if (Character.Instance.Quest == null)
            {
                if (Character.Instance.Info.ProcessQuest == 0)
                {
                    //show tips len cay than rung

                    var ThanLinh = ZoneManager.Instance.FindNPC(ModelManager.Instance.MAGIC_TREE_ID);
                    if (ThanLinh != null) ThanLinh.ObjectNPC.GetComponent<NpcObjManage>().Canvas.SetActive(false);
                    //show tip den ganh than rung
                    var GanhThanRung = ZoneManager.Instance.FindParentNPC();
                    if (GanhThanRung != null) GanhThanRung.ObjectNPC.GetComponent<NpcObjManage>().SetEffectQuest(true);
                }
            }
            else
            {
                var _BaseQuest = Character.Instance.Quest[0];
                if (_BaseQuest.Data.CurrentCondiction < _BaseQuest.ListCondition.Count)
                {
                    var _Condition = _BaseQuest.ListCondition[_BaseQuest.Data.CurrentCondiction];
                    if (_Condition != null)
                    {
                        // Para1 "12" highlights the storage NPC and "13" highlights the magic
                        // tree, whose canvas is also shown. Any other value clears the NPC
                        // markers.
                        if (_Condition.Info.Para1 == "12")
                        {
                            ShowNpcEffectQuest(ModelManager.Instance.STRORAGE_ID);
                        }
                        else if (_Condition.Info.Para1 == "13")
                        {
                            ShowNpcEffectQuest(ModelManager.Instance.MAGIC_TREE_ID);
                            var ThanLinh = ZoneManager.Instance.FindNPC(ModelManager.Instance.MAGIC_TREE_ID);
                            if (ThanLinh != null) ThanLinh.ObjectNPC.GetComponent<NpcObjManage>().Canvas.SetActive(true);
                        }
                        else
                        {
                            HideEffectQuest();
                        }


                        // Mob and drop markers are added only when the counter for the current
                        // condition index is positive. Condition1 to Condition4 match indexes 0 to
                        // 3, and higher indexes never show them.
                        var NeedShow = false;
                        switch (_BaseQuest.Data.CurrentCondiction)
                        {
                            case 0:
                                if (_BaseQuest.Data.Condition1 > 0) NeedShow = true;
                                break;
                            case 1:
                                if (_BaseQuest.Data.Condition2 > 0) NeedShow = true;
                                break;
                            case 2:
                                if (_BaseQuest.Data.Condition3 > 0) NeedShow = true;
                                break;
                            case 3:
                                if (_BaseQuest.Data.Condition4 > 0) NeedShow = true;
                                break;
                        }

                        if (NeedShow)
                        {
                            // Para1 is parsed as a number, and that number is used both as a mob
                            // id and as a drop template id.
                            var _ParamIntId = -1;
                            int.TryParse(_Condition.Info.Para1, out _ParamIntId);
                            if (_ParamIntId != -1) ShowMobEffectQuest(_ParamIntId);

                            var _ParamTemplateId = -1;
                            int.TryParse(_Condition.Info.Para1, out _ParamTemplateId);
                            if (_ParamTemplateId != -1) ShowDropItemEffectQuest(_ParamTemplateId);
                        }
                    }
                }
                else
                {
                    //show quay ve voi npc
                    var _npc = ZoneManager.Instance.FindNPC(Character.Instance.Quest[0].Info.NpcId);
                    // All conditions are done, so the quest's NPC is highlighted if it is present
                    // in this zone.
                    if (_npc != null) ShowNpcEffectQuest(Character.Instance.Quest[0].Info.NpcId);
                }
            }
        }
    }

    public bool IsPc
    {
        // Only an exact 1024x600 screen counts as PC.
        get { return Screen.height == 600 && Screen.width == 1024; }
    }

    /// <summary>
    /// Turns the quest marker on for NPCs with this id and off on every other NPC, so only one NPC
    /// id is highlighted at a time.
    /// </summary>
    public void ShowNpcEffectQuest(int NpcId)
    {
        ZoneManager.NPCs.ForEach(n =>
        {
            if (n.Id == NpcId) n.ObjectNPC.GetComponent<NpcObjManage>().SetEffectQuest(true);
            else n.ObjectNPC.GetComponent<NpcObjManage>().SetEffectQuest(false);
        });
    }

    public void HideEffectQuest()
    {
        ZoneManager.NPCs.ForEach(n => { n.ObjectNPC.GetComponent<NpcObjManage>().SetEffectQuest(false); });
    }

    public void ShowMobEffectQuest(int Id)
    {
        // Mobs whose Id matches get the marker; every other mob has it turned off.
        ZoneManager.Mobs.ForEach(n => { n.ObjectMob.GetComponentInChildren<MobObjManage>().SetEffectQuest(n.Id == Id); });
    }

    public void ShowDropItemEffectQuest(int TemplateId)
    {
        // Drops whose TemplateId matches show the tip effect; all other drops have it turned off.
        ZoneManager.Items.ForEach(n => { n.Info.ShowTipsEffect(n.TemplateId == TemplateId); });
    }

    /// <summary>
    /// Collects the on-screen, living head objects whose label is not "NPC" and sorts them by
    /// distance to the character. It then picks the entry at SelectedTargetIndex and advances the
    /// index. Repeated calls step outward and wrap around: with 3 targets and the index at 3, the
    /// index resets to 0 and the nearest target is chosen. The list is rebuilt on every call, so
    /// the order can change between steps.
    /// </summary>
    public void FindTarget()
    {
        var _targets = new List<FindTargetInfo>();
        var headInfoObjects = FindObjectsOfType<HeadObjectInfo>();

        if (headInfoObjects.Length > 0)
        {
            foreach (var _item in headInfoObjects)
            {
                if (InCamara(_item))
                {
                    // Objects whose label text is exactly NPC are skipped.
                    if (_item.LabelName != null && _item.LabelName.text == "NPC")
                    {
                        continue;
                    }

                    // Entries without mob info pass this check; mobs pass only with HP above zero.
                    if ((_item.MobInfo == null) || (_item.MobInfo.Hp > 0))
                    {
                        var _target = new FindTargetInfo { HeadObject = _item };
                        // Distance is set only for the NPC, mob and drop types.
                        switch (_item.Type)
                        {
                            case HeadObjectInfo.HeadObjectInfoType.NPC:
                                _target.Distance = Vector2.Distance(
                                    new Vector2(Character.Instance.Info.X, Character.Instance.Info.Y),
                                    new Vector2(_item.NpcInfo.X, _item.NpcInfo.Y));
                                break;
                            case HeadObjectInfo.HeadObjectInfoType.MOB:
                                _target.Distance = Vector2.Distance(
                                    new Vector2(Character.Instance.Info.X, Character.Instance.Info.Y),
                                    new Vector2(_item.MobInfo.X, _item.MobInfo.Y));
                                break;
                            case HeadObjectInfo.HeadObjectInfoType.DROP_ITEM:
                                _target.Distance = Vector2.Distance(
                                    new Vector2(Character.Instance.Info.X, Character.Instance.Info.Y),
                                    new Vector2(_item.ItemMap.X, _item.ItemMap.Y));
                                break;
                        }


                        _targets.Add(_target);
                    }
                }
            }

            if (_targets.Count > 0)
            {
                _targets = _targets.OrderBy(x => x.Distance).ToList();

                if (Character.Instance.SelectedTargetIndex >= _targets.Count)
                {
                    Character.Instance.SelectedTargetIndex = 0;
                }

                Character.Instance.SelectedTargetHeadObject = _targets[Character.Instance.SelectedTargetIndex].HeadObject;
                Character.Instance.SelectedTargetIndex++;
            }
            else
            {
                // When no candidate is found, the selection is cleared.
                Character.Instance.SelectedTargetHeadObject = null;
            }
        }
        else
        {
            Character.Instance.SelectedTargetHeadObject = null;
        }
    }

    /// <summary>
    /// Uses the same cycling as FindTarget, but over all living mobs in the zone, whether on screen
    /// or not. Mobs at full HP are ordered ahead of damaged ones.
    /// </summary>
    public void FindTargetMob()
    {
        var _targets = new List<FindTargetInfo>();
        var listMobInMap = ZoneManager.Instance.FindAllMob();
        if (listMobInMap.Count > 0)
        {
            foreach (var _item in listMobInMap)
            {
                var _target = new FindTargetInfo { HeadObject = _item.ObjectMob.GetComponentInChildren<HeadObjectInfo>() };
                if (_item.Hp > 0)
                {
                    _targets.Add(_target);
                }
            }

            if (_targets.Count > 0)
            {
                _targets = _targets.OrderBy(x => x.HeadObject.MobInfo.Hp == x.HeadObject.MobInfo.HpFull ? 0 : 1).ThenBy(x => x.Distance).ToList();

                if (Character.Instance.SelectedTargetIndex >= _targets.Count)
                {
                    Character.Instance.SelectedTargetIndex = 0;
                }

                Character.Instance.SelectedTargetHeadObject = _targets[Character.Instance.SelectedTargetIndex].HeadObject;
                Character.Instance.SelectedTargetIndex++;
            }
            else
            {
                Character.Instance.SelectedTargetHeadObject = null;
            }
        }
        else
        {
            Character.Instance.SelectedTargetHeadObject = null;
        }
    }

    public bool InCamara(HeadObjectInfo headObject)
    {
        // A point counts as visible when both viewport coordinates are within 0 to 1 inclusive and
        // it lies in front of the camera, with z above 0.
        var _viewportPos = Cam.WorldToViewportPoint(headObject.gameObject.transform.position);
        if (_viewportPos.x >= 0 && _viewportPos.x <= 1 &&
            _viewportPos.y >= 0 && _viewportPos.y <= 1 &&
            _viewportPos.z > 0)
        {
            return true;
        }
        return false;
    }

    public void HideAllHeadObject()
    {
        // Bosses keep their head display; every other head object is hidden.
        var list = FindObjectsOfType<HeadObjectInfo>();
        for (var i = 0; i < list.Length; i++)
        {
            if (list[i].Type != HeadObjectInfo.HeadObjectInfoType.BOSS)
                list[i].ShowHeadObject(false);
        }
    }

    public void SetDebug(string text)
    {
        DebugText.text = text;
    }

    public void GotoHomeURL()
    {
        // Asks for confirmation first. OPEN_HOME_COMFIRM handles the confirm button and
        // CLOSE_MSG_BOX the cancel button.
        DialogMsg.Instance.ShowMessageBox("Bạn có muốn tiếp tục truy cập trang chủ không?",
            new List<ActionListenerInfo>
            {
                new()
                {
                    label = "Đồng ý",
                    action = EnumIActionListener.OPEN_HOME_COMFIRM
                },
                new()
                {
                    label = "Hủy",
                    action = EnumIActionListener.CLOSE_MSG_BOX
                }
            }, true, true);
    }

    /// <summary>
    /// Opening restarts the counter from countdown, stopping any earlier one first. Closing stops
    /// it, clears the text and calls SendCancelPvpRegsiter, which also sends the cancel packet.
    /// </summary>
    public void OpenPvpNotice(bool isOpen, int countdown)
    {
        m_pveNotice.SetActive(isOpen);
        if (isOpen)
        {
            if (countdownCoroutine != null)
            {
                StopCoroutine(countdownCoroutine);
            }

            countdownCoroutine = StartCoroutine(StartCountdown(countdown));
        }
        else
        {
            if (countdownCoroutine != null)
            {
                StopCoroutine(countdownCoroutine);
            }

            PvpRegsiterCountdown.text = "";

            SendCancelPvpRegsiter(false);
        }
    }

    /// <summary>
    /// Handle of the running PvP counter. It is kept so a new open or a close can stop the previous
    /// one.
    /// </summary>
    private Coroutine countdownCoroutine;

    /// <summary>
    /// Runs until it is stopped, showing the value and then adding one each second. A start of 10
    /// shows 10s, 11s, 12s and so on.
    /// </summary>
    private IEnumerator StartCountdown(int seconds)
    {
        int secondsWaited = seconds;

        while (true)
        {
            PvpRegsiterCountdown.text = secondsWaited.ToString() + "s";
            yield return new WaitForSeconds(1f);
            secondsWaited++;
        }
    }

    /// <summary>
    /// Stops the counter, sets the notice's visibility to isOpen and calls SendClickButton(2) in
    /// every case.
    /// </summary>
    public void SendCancelPvpRegsiter(bool isOpen)
    {
        if (countdownCoroutine != null)
        {
            StopCoroutine(countdownCoroutine);
        }

        m_pveNotice.SetActive(isOpen);
        SenderPacket.Instance.SendClickButton(2);
    }


    /// <summary>
    /// Stops any running match countdown before starting a new one, so only one sequence of tips
    /// runs at a time.
    /// </summary>
    public void OpenMessCountdown(int countdown)
    {
        if (countdownMess != null)
        {
            StopCoroutine(countdownMess);
        }

        countdownMess = StartCoroutine(StartCountdownMess(countdown));
    }

    private Coroutine countdownMess;

    /// <summary>
    /// Shows one tip per second, once for each second in seconds. Each step normally shows timeLeft
    /// minus one, but steps 5, 4 and 1 use fixed texts. With seconds 7 the tips are 6s, 5s, the two
    /// fixed texts, 2s, 1s, then the last fixed text.
    /// </summary>
    private IEnumerator StartCountdownMess(int seconds)
    {
        for (var timeLeft = seconds; timeLeft > 0; timeLeft--)
        {
            var text = (timeLeft - 1).ToString() + "s";
            if (timeLeft == 5)
            {
                text = "Chuẩn bị vào trận dấu";
            }

            if (timeLeft == 4)
            {
                text = "Trận đấu sẽ bắt đầu sau 3s nữa";
            }

            if (timeLeft == 1)
            {
                text = "Bắt đầu";
            }

            Instance.PetTips.Show(text);
            yield return new WaitForSeconds(1f);
        }
    }

    public void SendCancelCountdownMess()
    {
        // Stops the countdown started by OpenMessCountdown.
        StopCoroutine(countdownMess);
    }

    /// <summary>
    /// Formats seconds using the two largest units. 59 gives seconds only, 3725 gives 1 hour 2
    /// minutes, and 90061 gives 1 day 1 hour. Values below zero fall into the seconds case.
    /// </summary>
    private string FormatTime(long seconds) =>
        seconds switch
        {
            < 60 => $"{seconds} giây",
            < 3600 => $"{seconds / 60} phút {seconds % 60} giây",
            < 86400 => $"{seconds / 3600} giờ {seconds % 3600 / 60} phút",
            _ => $"{seconds / 86400} ngày {(seconds % 86400) / 3600} giờ"
        };


    public string GetBundleVersion()
    {
        // The listed mobile and desktop platforms return CLIENT_VERSION. WebGL and the console
        // platforms return fixed tags, and any other platform returns "unknown".
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return CLIENT_VERSION;
            case RuntimePlatform.IPhonePlayer:
                return CLIENT_VERSION;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                return CLIENT_VERSION;
            case RuntimePlatform.WebGLPlayer:
                return "webgl";
            case RuntimePlatform.PS4:
            case RuntimePlatform.XboxOne:
            case RuntimePlatform.Switch:
            case RuntimePlatform.GameCoreXboxSeries:
            case RuntimePlatform.GameCoreXboxOne:
            case RuntimePlatform.PS5:
                return "console";
            default:
                return "unknown";
        }
    }

}
