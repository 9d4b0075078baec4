/*
 * Shows a small popup of action buttons and turns a button press into a server request, a
 * follow-up dialog or a manager call. CreateButton instantiates each button from a shared prefab,
 * lays it out left to right and sets this popup as its listener, but it does not add to Buttons,
 * which Setposition, CheckKey and Close iterate. On its first Update the popup moves itself to
 * CurrentX/CurrentY and animates its buttons into place. A click or the Return key reaches
 * doAction, which dispatches on the action value and then closes the popup, destroying the
 * buttons, the background catcher and itself.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogPopup : MonoBehaviour, IActionListener
{
    /// <summary>
    /// Iterated for layout, keyboard selection and destruction; CreateButton never adds to it, so
    /// it must be filled elsewhere.
    /// </summary>
    public List<CanvasButton> Buttons;
    /// <summary>
    /// Running x for the next button in CreateButton; 0 means no start offset has been picked yet,
    /// and each call advances it by 111.
    /// </summary>
    private float m_currentX = 0;
    public Image m_imgLine;

    private bool m_IsCreated;
    public float CurrentX; // Vị trí bắt đầu Pop up
    /// <summary>
    /// Setposition places the popup's center half its own height above this value.
    /// </summary>
    public float CurrentY;
    public Image Icon;
    public Image Icon_Bind;
    /// <summary>
    /// Index into Buttons of the keyboard-highlighted button; Setposition sets -1 for none, and
    /// CheckKey wraps it within 0 to Count-1.
    /// </summary>
    private int m_buttonSelected = 0;
    /// <summary>
    /// Holds the last non-null param given to CreateButton; CHAT_PRIVATE reads this rather than the
    /// param passed to doAction.
    /// </summary>
    private object m_param;
    public TextMeshProUGUI Content;
    public GameObject ContentArea;
    public BgClick BgClick;
    public RectTransform rectTransform;

    void Start()
    {
        m_IsCreated = false;
    }

    void Update()
    {
        if (!m_IsCreated) // Gọi hàm trong 2 frame => Đã có RectTransform
        {
            m_IsCreated = true;
            // Because the flag is set first, this runs only once per popup.
            Setposition();
        }
    }

    public void Setposition()
    {
        float heightPopup = gameObject.GetComponent<RectTransform>().rect.height;
        // For example, height 80 and CurrentY 100 put the center at y 140.
        transform.position = new Vector3(CurrentX, CurrentY + heightPopup / 2,0);
        for (int i = 0; i < Buttons.Count; i++)
        {
            // The target lies half the popup height plus half the button height below the popup's
            // local y, so the button's top meets the popup's bottom; the vertical open moves the
            // button from its present y to there.
            float eY = transform.localPosition.y - gameObject.GetComponent<RectTransform>().rect.height / 2 - Buttons[i].GetComponent<RectTransform>().rect.height / 2;
            Buttons[i].GetComponent<CanvasButton>().Open(OpenTypeEnum.VERTICAL,
                Buttons[i].transform.localPosition.y, eY, 50f);
        }

        // The line sits a quarter of the popup height below center, raised by 5; height 200 gives
        // y -45.
        m_imgLine.transform.localPosition = new Vector3(m_imgLine.transform.localPosition.x,
            -gameObject.GetComponent<RectTransform>().rect.height / 4 + 5);

        // No button is highlighted until an arrow key or Return is handled in CheckKey.
        m_buttonSelected = -1;
    }
    
    public CanvasButton CreateButton(string text, EnumIActionListener actionListener, GameObject Parent, int X = -99,
        object param = null)
    {
        // The start offset is chosen only while the running x is 0; later calls keep stepping from
        // it.
        if (m_currentX == 0)
        {
            if (X == -99)
            {
                // Needs Character.Instance.ItemSelect to be set when X is left at -99; bag types
                // not listed leave the start at 0.
                switch (Character.Instance.ItemSelect.CharBagType)
                {
                    case CharacretBagType.MAINBAG_LEFT:
                        m_currentX = -2f; // The size of DialogPopup is too small, so we need to adjust the value
                        break;
                    case CharacretBagType.STORAGEBAG:
                    case CharacretBagType.EXCHANGE_LEFT_LIST:
                    case CharacretBagType.EXCHANGE_LEFT_GIVE:
                    case CharacretBagType.SHOP:
                        m_currentX = -12f;
                        break;
                    case CharacretBagType.MAINBAG_RIGHT:
                        m_currentX = 10; 
                        break;
                }
            }
            else
            {
                m_currentX = X;
            }
        }

        // The new button is parented under Parent, not under this popup.
        CanvasButton btnNew =
            Instantiate(GameObjectManager.Instance.PerfabButton, Parent.transform).GetComponent<CanvasButton>();

        btnNew.Text.text = text;
        btnNew.GetComponent<ActionListenerCMD>().ActionListenerType = actionListener;
        btnNew.GetComponent<ActionListenerCMD>().ActionListener = this;
        // A null param is not written, so the button keeps its prefab Param and m_param keeps its
        // previous value.
        if (param != null)
        {
            m_param = param;
            btnNew.GetComponent<ActionListenerCMD>().Param = param;
        }

        // Adds to the prefab's own x; three buttons for MAINBAG_LEFT get -2, 109 and 220 on top of
        // it.
        btnNew.gameObject.transform.localPosition =
            new Vector3(m_currentX + btnNew.gameObject.transform.localPosition.x,
                btnNew.gameObject.transform.localPosition.y);

        m_currentX += 111;

        return btnNew;
    }

    public void doAction(EnumIActionListener action, object param = null)
    {
        // The click sound plays for every action, including values with no case below.
        SoundManager.Instance.PlayClick();
        switch (action)
        {
            case EnumIActionListener.ITEM_USE:
                // With no item selected nothing is sent, but the popup still closes.
                if (Character.Instance.ItemSelect != null)
                {
                    // Using an equippable item that is not yet bound first asks for confirmation;
                    // its yes button carries ITEM_USE_BIND.
                    if (Character.Instance.ItemSelect.IsEquip && !Character.Instance.ItemSelect.IsBind)
                    {
                        DialogMsg.Instance.ShowMessageBox(
                            "Cảnh báo, Nếu sử dụng, vật phẩm sẽ khoá và không thể giao dịch?",
                            new List<ActionListenerInfo>()
                            {
                                new ActionListenerInfo()
                                    { action = EnumIActionListener.ITEM_USE_BIND, label = "Có" },
                                new ActionListenerInfo()
                                    { action = EnumIActionListener.CLOSE_MSG_BOX, label = "Không" }
                            }, false, true, TextAlignmentOptions.Center);
                    }
                    else 
                    {
                        SenderPacket.Instance.ItemUse();
                    }
                }

                break;
            
            case EnumIActionListener.ITEM_DROP:
                DialogMsg.Instance.ShowMessageBox(
                    "Cảnh báo, vật phẩm vứt đi sẽ bị mất và không thể nhặt lại, bạn vẫn muốn tiếp tục?",
                    new List<ActionListenerInfo>()
                    {
                        new ActionListenerInfo() { action = EnumIActionListener.ITEM_DROP_CONFIRM, label = "Có" },
                        new ActionListenerInfo() { action = EnumIActionListener.CLOSE_MSG_BOX, label = "Không" }
                    }, false, true, TextAlignmentOptions.Center);
                break;
            
            case EnumIActionListener.ITEM_STORAGE_TO_BAG:
                SenderPacket.Instance.ItemMove(MoveItemType.STORAGE_TO_BAG);
                break;
            
            case EnumIActionListener.ITEM_BAG_TO_STORAGE:
                SenderPacket.Instance.ItemMove(MoveItemType.BAG_TO_STORAGE);
                break;
            
            case EnumIActionListener.DISCIPLE_ADD_ITEM:
                SenderPacket.Instance.ItemMove(MoveItemType.ITEM_TO_SERVANT);
                break;
            
            case EnumIActionListener.DISCIPLE_REMOVE_ITEM:
                SenderPacket.Instance.ItemMove(MoveItemType.STORAGE_TO_BAG);
                break;
            
            case EnumIActionListener.GUILD_REQUEST_JOIN:
                SenderPacket.Instance.SendGuildRequestJoin(Character.Instance.Guild_IdGuild);
                break;
            
            case EnumIActionListener.GUILD_UPGRADE:
                // param must be a boxed int; a null or another type throws before the request is
                // sent.
                SenderPacket.Instance.SendGuildUpgrade((int)param);
                break;
            
            case EnumIActionListener.GUILD_KICK:
                SenderPacket.Instance.SendGuildKick();
                break;
            
            case EnumIActionListener.CHAT_PRIVATE:
                // Casts m_param, not param, so this needs a WorldChat to have been passed to
                // CreateButton.
                WorldChatManager.WorldChat worldChat = (WorldChatManager.WorldChat)m_param;
                ChatBoxManager.Instance.OpenPrivateChat(worldChat.CharId, worldChat.NickName);
                break;
            
            case EnumIActionListener.EXCHANGE_GIVE_ITEM:
                ExChangeMgr.Instance.AddItemToExchaneGiveBag();
                break;
            
            case EnumIActionListener.EXCHANGE_REMOVE_ITEM:
                ExChangeMgr.Instance.RemoveItemFromExchaneGiveBag();
                break;
            
            case EnumIActionListener.FRIEND_DELETE:
                FriendListManager.Instance.DeleteFriend();
                break;
            
            case EnumIActionListener.SKILL_UPGRADE:
                SenderPacket.Instance.SendSkillUPgrade(param);
                break;
            
            case EnumIActionListener.SKILL_SPECIAL_LIST:
                InventoryManager.Instance.OpenSkillSpecialList(true);
                break;
            
            case EnumIActionListener.SKILL_SPECIAL_LEARN:
                // The config value must parse as a float; the learning itself is requested by
                // SKILL_SPECIAL_LEARN_CONFIRM.
                float price = float.Parse(ServerConfigManager.Instance.FindServerConfig("OpenSkillNoiTai_Price").Value);
                DialogMsg.Instance.ShowMessageBox(
                    "Học kỹ năng nội tại cần " + Utils.DocSoGold(price) + " vàng" +
                    "\nBạn có muốn học không?",
                    new List<ActionListenerInfo>()
                    {
                        new ActionListenerInfo() { label = "Có", action = EnumIActionListener.SKILL_SPECIAL_LEARN_CONFIRM },
                        new ActionListenerInfo() { label = "Không", action = EnumIActionListener.CLOSE_MSG_BOX }
                    }, true, true, TextAlignmentOptions.Center);
                break;
            
            case EnumIActionListener.SKILL_SHORTCUT:
                List<ActionListenerInfo> buttons = new List<ActionListenerInfo>();
                // One button per shortcut slot, labels counting from 1 and SelectIndex from 0:
                // three slots give labels 1 to 3 and indices 0 to 2, all with the same skill id.
                for (int i = 0; i < Character.Instance.ListSkillShortcut.Count; i++)
                {
                    ActionListenerInfo actionListenerInfo = new ActionListenerInfo();
                    actionListenerInfo.label = string.Format("Gán ô\n{0}", (i + 1));
                    actionListenerInfo.action = EnumIActionListener.SKILL_SHORTCUT_SET;
                    actionListenerInfo.param = new SkillShortCutInfo()
                    {
                        SkillId = (int)param,
                        SelectIndex = i
                    };
                    buttons.Add(actionListenerInfo);
                }
                DialogMsg.Instance.CallButton("", buttons);
                // The inventory is closed while the slot picker is shown.
                InventoryManager.Instance.OpenInventory(false);
                break;
            
            case EnumIActionListener.SHOP_BUY_ITEM:
            // Plain and gold purchases both send false; only the gem-lock purchase sends true.
            case EnumIActionListener.SHOP_BUY_ITEM_GOLD:
                SenderPacket.Instance.SendShopBuyItem(Character.Instance.ItemSelect.Id, false);
                break;
            case EnumIActionListener.SHOP_BUY_ITEM_GEM_LOCK:
                SenderPacket.Instance.SendShopBuyItem(Character.Instance.ItemSelect.Id, true);
                break;
            
            case EnumIActionListener.SHOP_SELL_ITEM:
                DialogMsg.Instance.ShowMessageBox(
                    "Bạn chắc chắn muốn bán vật phẩm này và nhận " + ServerConfigManager.Instance.FindServerConfig("GOLD_SELL_ITEM").Value +" vàng không?",
                    new List<ActionListenerInfo>()
                    {
                        new ActionListenerInfo()
                            { label = "Có", action = EnumIActionListener.SHOP_SELL_ITEM_CONFIRM },
                        new ActionListenerInfo() { label = "Không", action = EnumIActionListener.CLOSE_MSG_BOX }
                    }, true, true, TextAlignmentOptions.Center);
                break;
            
            case EnumIActionListener.TRADE_ADD_ITEM:
                if (TradeItemManager.Instance.Item != null)
                {
                    ChatBoxManager.Instance.OpenInputKygui();
                }
                break;
            
            case EnumIActionListener.TRADE_REMOVE_ITEM:
                SenderPacket.Instance.SendTradeRemoveItem();
                break;
            
            case EnumIActionListener.STRENGTHEN_ADD_ITEM:
                StrengthenManager.Instance.AddItem();
                break;
            case EnumIActionListener.STRENGTHEN_REMOVE_ITEM:
                StrengthenManager.Instance.RemoveItem();
                break;
            case EnumIActionListener.FUSION_REMOVE_ITEM:
                FusionManager.Instance.RemoveItem();
                break;
            case EnumIActionListener.GIFTCODE_SEND:
                SenderPacket.Instance.SendGiftCode("");
                break;
            case EnumIActionListener.GIFTCODE_INPUT:
                ChatBoxManager.Instance.OpenInputGiftCode();
                break;
            
            case EnumIActionListener.ITEM_SPLIT:
                ChatBoxManager.Instance.OpenInputTachItem();
                break;
            
            case EnumIActionListener.FUSION_ADD_ITEM:
                FusionManager.Instance.AddItem();
                break;
        }

        m_currentX = -5;
        // Every action ends here, so a popup handles exactly one choice.
        Close();
    }

    public void Close()
    {
        for (int i = 0; i < Buttons.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so these objects still exist for the
            // rest of this call.
            Destroy(Buttons[i].gameObject);
        }

        // BgClick must be assigned, or this line throws.
        Destroy(BgClick.gameObject);
        Destroy(gameObject);
    }

    public void CheckKey()
    {
        if (KeyManager.Instance.KeyPressed[KeyCode.LeftArrow] == true)
        {
            // Each handled key flag is cleared so the same press is not handled twice.
            KeyManager.Instance.KeyPressed[KeyCode.LeftArrow] = false;
            // From 0, or from -1 when nothing is highlighted, a left press wraps to the last
            // button.
            m_buttonSelected--;
            if (m_buttonSelected < 0)
            {
                m_buttonSelected = Buttons.Count - 1;
            }

            SetButton();
        }

        if (KeyManager.Instance.KeyPressed[KeyCode.RightArrow] == true)
        {
            KeyManager.Instance.KeyPressed[KeyCode.RightArrow] = false;
            // From -1 a right press selects the first button; past the end it wraps back to 0.
            m_buttonSelected++;
            if (m_buttonSelected > Buttons.Count - 1)
            {
                m_buttonSelected = 0;
            }

            SetButton();
        }

        if (KeyManager.Instance.KeyPressed[KeyCode.Return] == true)
        {
            KeyManager.Instance.KeyPressed[KeyCode.Return] = false;
            // With nothing highlighted, Return selects and highlights the first button before
            // acting on it.
            if (m_buttonSelected < 0)
            {
                m_buttonSelected = 0;
                SetButton();
            }

            // Runs the highlighted button's own action and Param, which ends in Close.
            doAction(Buttons[m_buttonSelected].GetComponent<ActionListenerCMD>().ActionListenerType,
                Buttons[m_buttonSelected].GetComponent<ActionListenerCMD>().Param);
        }
    }

    public void SetButton()
    {
        foreach (CanvasButton item in Buttons)
        {
            item.InActive();
        }

        // m_buttonSelected must be a valid index here; with an empty Buttons list no index is.
        Buttons[m_buttonSelected].Active();
    }
}
