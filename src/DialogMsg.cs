/*
 * Shows one reusable modal box with a message, a row of buttons built from a prefab, and an
 * optional close button and backdrop, then runs the action of the button that is chosen. Every
 * ShowMessageBox call first destroys the previous buttons, so only one set exists at a time, and
 * it resets the keyboard selection to the first button. Each button's ActionListenerCMD carries an
 * action and a parameter and points back at this box, so a click and the Enter key both end in
 * doAction. doAction usually closes the box and then sends a request through SenderPacket or
 * another manager.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The message box: a text, one button for each action it is given, and a close button.
/// </summary>
public class DialogMsg : MonoBehaviour, IActionListener
{
    private static DialogMsg m_instance;

    public static DialogMsg Instance
    {
        // The first access searches the scene with FindObjectOfType and caches the result; later
        // accesses reuse the cached object.
        get { return m_instance ?? (m_instance = FindObjectOfType<DialogMsg>()); }
    }

    public GameObject DialogPanel;
    [SerializeField] private TextMeshProUGUI MessageText;
    [SerializeField] private GameObject ButtonArea;
    [SerializeField] private GameObject CloseButton;
    [SerializeField] private GameObject Background;

    /// <summary>
    /// Button objects created by the latest ShowMessageBox call, in the order of the actions passed
    /// in; m_selectedIndex indexes this list.
    /// </summary>
    public List<GameObject> Buttons = new List<GameObject>();

    /// <summary>
    /// Keyboard selection into Buttons; CheckKey keeps it within 0 to Count-1, and it is reset to 0
    /// each time the box is shown.
    /// </summary>
    private int m_selectedIndex;

    public void ShowMessageBox(string msg, bool isShowClose, TextAlignmentOptions alignment = TextAlignmentOptions.Center)
    {
        // Text-only form: it passes an empty action list, so no buttons are built and Enter just
        // closes the box (see EnterKey), and the backdrop is always shown.
        ShowMessageBox(msg, new List<ActionListenerInfo>(), isShowClose, true, alignment);
    }

    public void ShowMessageBox(string msg, List<ActionListenerInfo> buttons, bool isShowClose, bool isShowBackground,
        TextAlignmentOptions alignment = TextAlignmentOptions.Center)
    {
        // Old buttons are removed first, so repeated calls never stack buttons from an earlier
        // message.
        ClearButton();
        MessageText.text = msg;
        MessageText.alignment = alignment;
        CloseButton.SetActive(isShowClose);
        Background.SetActive(isShowBackground);
        foreach (ActionListenerInfo info in buttons)
        {
            // Each action gets its own button instance under ButtonArea; a null label falls back
            // to OK.
            CanvasButton button = Instantiate(GameObjectManager.Instance.PerfabButton, ButtonArea.transform).GetComponent<CanvasButton>();
            button.Text.text = info.label ?? "OK";
            ActionListenerCMD cmd = button.GetComponent<ActionListenerCMD>();
            cmd.ActionListenerType = info.action;
            // Pointing the command back at this box routes the button's click into doAction here.
            cmd.ActionListener = this;
            cmd.Param = info.param;
            Buttons.Add(button.gameObject);
        }
        // Selection restarts at the first button, which also keeps the index valid when the new
        // list is shorter than the old one.
        m_selectedIndex = 0;
        DialogPanel.SetActive(true);
    }

    public void CallButton(string msg, List<ActionListenerInfo> buttons)
    {
        // Shorthand that always shows both the close button and the backdrop.
        ShowMessageBox(msg, buttons, true, true);
    }

    public void ClearButton()
    {
        // Each object is destroyed and then the list is emptied, so Buttons never keeps references
        // to destroyed buttons.
        Buttons.ForEach(Destroy);
        Buttons.Clear();
    }

    public void CloseMessageBox()
    {
        ClearButton();
        DialogPanel.SetActive(false);
    }

    /// <summary>
    /// Left and right choose a button; Enter runs it. Each key is taken from KeyManager's flags, so
    /// one press acts once.
    /// </summary>
    public void CheckKey()
    {
        // Writes go into KeyManager's own dictionary. Only one key is handled per call, checked in
        // the order left, right, Enter, and the indexer expects all four keys to be present as
        // entries.
        Dictionary<KeyCode, bool> pressed = KeyManager.Instance.KeyPressed;
        if (pressed[KeyCode.LeftArrow])
        {
            pressed[KeyCode.LeftArrow] = false;
            // Selection stops at the ends and does not wrap: with 3 buttons, Left from index 0
            // stays at 0.
            if (m_selectedIndex > 0)
            {
                m_selectedIndex--;
            }
        }
        else if (pressed[KeyCode.RightArrow])
        {
            pressed[KeyCode.RightArrow] = false;
            // With 3 buttons, Right from index 2 stays at 2; with no buttons the index stays at 0.
            if (m_selectedIndex < Buttons.Count - 1)
            {
                m_selectedIndex++;
            }
        }
        else if (pressed[KeyCode.Return] || pressed[KeyCode.KeypadEnter])
        {
            // Both Enter keys are cleared, so pressing them together runs the action only once.
            pressed[KeyCode.Return] = false;
            pressed[KeyCode.KeypadEnter] = false;
            EnterKey();
        }
    }

    public void EnterKey()
    {
        // With no buttons, as after the text-only ShowMessageBox, Enter closes the box.
        if (Buttons.Count == 0)
        {
            CloseMessageBox();
            return;
        }
        // Runs the selected button's action just as a click would, with the same stored parameter.
        ActionListenerCMD cmd = Buttons[m_selectedIndex].GetComponent<ActionListenerCMD>();
        doAction(cmd.ActionListenerType, cmd.Param);
    }

    // The request an NPC menu's button stands for, for the NPC talked to; the limit of powers takes
    // the button's label as its type.
    private static void NpcButton((NpcInteractPacketType request, string label) button)
    {
        // The NPC id is read from ShopManager when the button is used, because the button itself
        // stores only the request and the label.
        int npcId = ShopManager.Instance.NpcId;
        switch (button.request)
        {
            case NpcInteractPacketType.SHOP_REQUEST_OPEN:
                SenderPacket.Instance.SendShopRequestOpen(npcId);
                break;
            case NpcInteractPacketType.TRADE_REQUEST_OPEN:
                SenderPacket.Instance.SendTradeRequestOpen(npcId);
                break;
            case NpcInteractPacketType.MAGIC_TREE_GET:
                SenderPacket.Instance.SendMagicTreeGet();
                break;
            case NpcInteractPacketType.MAGIC_TREE_FAST:
                SenderPacket.Instance.SendMagicTreeFast();
                break;
            case NpcInteractPacketType.MAGIC_TREE_UPGRADE:
                SenderPacket.Instance.SendMagicTreeUpGrade();
                break;
            case NpcInteractPacketType.MAGIC_TREE_UPGRADE_FAST:
                SenderPacket.Instance.SendMagicTreeUpGradeFast();
                break;
            case NpcInteractPacketType.MAGIC_TREE_UPGRADE_CANCEL:
                SenderPacket.Instance.SendMagicTreeUpGradeCancel();
                break;
            case NpcInteractPacketType.EVENT_REQUEST_OPEN:
                SenderPacket.Instance.SendEventRequestOpen(npcId);
                break;
            case NpcInteractPacketType.GACHA_REQUEST_OPEN:
                SenderPacket.Instance.SendGachaRequestOpen();
                break;
            case NpcInteractPacketType.LIMIT_REQUEST_OPEN:
                SenderPacket.Instance.SendLimitPowersCharacterOpen(button.label);
                break;
            case NpcInteractPacketType.EVENT_LOTTERY_REQUEST_OPEN:
                SenderPacket.Instance.SendEventLotteryRequestOpen(npcId);
                break;
            case NpcInteractPacketType.AWARD_GET_REQUEST_OPEN:
                SenderPacket.Instance.SendActiveGetAwardRequestOpen(npcId);
                break;
        }
    }

    /// <summary>
    /// Entry point for every button of the box, since this class is their listener, and for
    /// EnterKey. param is whatever ActionListenerInfo.param held and is cast per action, so its
    /// runtime type must match: an int for WISH_GOTO and BLIND_BAG_SELECT, a
    /// (NpcInteractPacketType, string) tuple for NPC_BUTTON, an OpenAlertType for ALERT_ACCEPT, a
    /// SkillShortCutInfo for SKILL_SHORTCUT_SET.
    /// </summary>
    public void doAction(EnumIActionListener action, object param = null)
    {
        switch (action)
        {
            case EnumIActionListener.DOWNLOAD_RESOURCE_COMFIRM:
                // Most cases close the box first, so the box and its buttons are already gone when
                // the follow-up call runs.
                CloseMessageBox();
                LoadSceneManager.Instance.SceneDownload();
                break;
            case EnumIActionListener.NEW_VERSION_UPDATE:
            // Both cases quit the application without closing the box first.
            case EnumIActionListener.CLOSE_GAME:
                Application.Quit();
                break;
            case EnumIActionListener.ITEM_USE_BIND:
                CloseMessageBox();
                SenderPacket.Instance.ItemUse();
                break;
            case EnumIActionListener.ITEM_DROP_CONFIRM:
                CloseMessageBox();
                SenderPacket.Instance.ItemDrop();
                break;
            case EnumIActionListener.SKILL_SPECIAL_LEARN_CONFIRM:
                CloseMessageBox();
                SenderPacket.Instance.SendSkillSpecialLearn();
                break;
            case EnumIActionListener.SKILL_SHORTCUT_SET:
                CloseMessageBox();
                SenderPacket.Instance.SendSkillSetShortcut((SkillShortCutInfo)param);
                break;
            case EnumIActionListener.LEAVE_FROM_DEAD:
                CloseMessageBox();
                SenderPacket.Instance.SendLeaveFromDead();
                break;
            case EnumIActionListener.WISH_GOTO:
                CloseMessageBox();
                SenderPacket.Instance.SendWishGoto((int)param);
                break;
            case EnumIActionListener.BLIND_BAG_SELECT:
                CloseMessageBox();
                SenderPacket.Instance.SendSelectBlindBag((int)param);
                break;
            case EnumIActionListener.REGISTER_REQUEST:
                CloseMessageBox();
                GameCanvasManager.Instance.ReLogin("regsiter_request");
                break;
            case EnumIActionListener.OPEN_HOME_COMFIRM:
                // The home page that the quest log points players to.
                CloseMessageBox();
                Application.OpenURL("https://trochoi.example");
                break;
            case EnumIActionListener.EVENT_LOTTERY_BUY_COMFIRM:
                CloseMessageBox();
                // The purchase is built from LotteryManager's current selection: the count to buy,
                // the checked lottery type cast to int, and the index of the buy button that was
                // pressed.
                SenderPacket.Instance.SendEventLotteryBuy(LotteryManager.Instance.NumBuySelect, (int)LotteryManager.Instance.CheckBoxByLotteryType,
                    LotteryManager.Instance.ButtonBuyIndex);
                break;
            case EnumIActionListener.NPC_BUTTON:
                CloseMessageBox();
                // The tuple is handed to NpcButton, which picks the request by the tuple's first
                // element.
                NpcButton(((NpcInteractPacketType, string))param);
                break;
            case EnumIActionListener.ALERT_ACCEPT:
                CloseMessageBox();
                // An OpenAlertType with no case here only closes the box.
                switch ((OpenAlertType)param)
                {
                    case OpenAlertType.EXCHANGE:
                        SenderPacket.Instance.SendExchangeAccept();
                        break;
                    case OpenAlertType.GUILD_INVITE:
                        SenderPacket.Instance.SendInviteGuildAccept();
                        break;
                    case OpenAlertType.PVP:
                        SenderPacket.Instance.SendPVPAccept();
                        break;
                }
                break;
            case EnumIActionListener.SHOP_SELL_ITEM_CONFIRM:
                CloseMessageBox();
                // If no item is selected when the player confirms, the box still closes but no
                // sale is sent.
                if (Character.Instance.ItemSelect != null)
                {
                    SenderPacket.Instance.SendShopSellItem(Character.Instance.ItemSelect.Id);
                }
                break;
            default:
                // Any other action, including CLOSE_MSG_BOX used by plain No buttons, only closes
                // the box.
                CloseMessageBox();
                break;
        }
    }
}
