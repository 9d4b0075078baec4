/*
 * Reuses one input box for chat and for several typed values. Show records the purpose in
 * m_inputType, sets the title, clears the text, opens the box and focuses the input. CheckKey
 * later trims the line, checks it against that purpose and passes it to the matching SenderPacket
 * call. After a successful send it closes the box through CloseAllChat. OpenPrivateChat and
 * OpenInputDiscipleName store their target before Show, because CheckKey reads it only when the
 * line is sent.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The chat box and the text inputs (normal, world, private and guild chat, consignment price, gift
/// code, split count, the disciple's new name, a map's code, the gacha's and the limit of powers' codes): one input line that the send button, or Return outside the inventory, hands to
/// what it was opened for.
/// </summary>
public class ChatBoxManager : MonoBehaviour
{
    /// <summary>
    /// Chooses which check and which packet CheckKey uses for the typed line.
    /// </summary>
    private enum InputType
    {
        CHAT,
        WORLD_CHAT,
        PRIVATE_CHAT,
        GUILD_CHAT,
        GIFTCODE,
        TACH_ITEM,
        KYGUI,
        DISCIPLE_NAME,
        MAP_CODE,
        GACHA_CODE,
        LIMIT_CODE
    }

    private static ChatBoxManager m_instance;

    public static ChatBoxManager Instance
    {
        // Looks up the scene's instance on first use and caches it. If none exists, it returns
        // null and searches again on the next access.
        get { return m_instance ?? (m_instance = FindObjectOfType<ChatBoxManager>()); }
    }

    /// <summary>
    /// Set to true by Show and to false by CloseAllChat, so it follows the box's active state.
    /// </summary>
    public bool IsShow;
    public GameObject ChatBox;
    public TextMeshProUGUI Title;
    public TMP_InputField Input;

    private InputType m_inputType;
    /// <summary>
    /// Kept from the last OpenPrivateChat. Closing the box does not clear it.
    /// </summary>
    private int m_privateCharId;
    /// <summary>
    /// Kept from the last OpenInputDiscipleName and read only for DISCIPLE_NAME.
    /// </summary>
    private int m_itemPlace;

    public void Open()
    {
        Show(InputType.CHAT, "Chat");
    }

    public void OpenWorldChat()
    {
        Show(InputType.WORLD_CHAT, "Thế giới");
    }

    public void OpenGuildChat()
    {
        Show(InputType.GUILD_CHAT, "Bang hội");
    }

    public void OpenPrivateChat(int charId, string nickName)
    {
        m_privateCharId = charId;
        Show(InputType.PRIVATE_CHAT, "Chat riêng: " + nickName);
    }

    public void OpenInputKygui()
    {
        Show(InputType.KYGUI, "Giá ký gửi (Ngọc)");
    }

    public void OpenInputGiftCode()
    {
        Show(InputType.GIFTCODE, "Nhập code");
    }

    public void OpenInputTachItem()
    {
        Show(InputType.TACH_ITEM, "Số lượng muốn tách");
    }

    // The new name for the disciple, which the rename item at this place of the bag gives.
    public void OpenInputDiscipleName(int place)
    {
        m_itemPlace = place;
        Show(InputType.DISCIPLE_NAME, "Tên mới của đệ tử");
    }

    public void OpenInputMapCode()
    {
        Show(InputType.MAP_CODE, "Mã bản đồ");
    }

    public void OpenInputGacha()
    {
        Show(InputType.GACHA_CODE, "Mã gacha");
    }

    public void OpenInputLimit()
    {
        Show(InputType.LIMIT_CODE, "Mã mở giới hạn");
    }

    /// <summary>
    /// Sends the typed line as what the box was opened for; a line that is not what it needs sends
    /// nothing and the box stays.
    /// </summary>
    public void CheckKey()
    {
        // Trimming makes a line of only spaces count as empty, so nothing is sent. For example, "
        // hi " is sent as "hi".
        string line = Input.text.Trim();
        switch (m_inputType)
        {
            case InputType.CHAT:
            case InputType.WORLD_CHAT:
            case InputType.PRIVATE_CHAT:
            case InputType.GUILD_CHAT:
                if (line.Length > 0)
                {
                    SendChat(line);
                    CloseAllChat();
                }
                break;
            case InputType.GIFTCODE:
                if (line.Length > 0)
                {
                    SenderPacket.Instance.SendGiftCode(line);
                    CloseAllChat();
                }
                break;
            case InputType.MAP_CODE:
            case InputType.GACHA_CODE:
            case InputType.LIMIT_CODE:
                if (line.Length > 0)
                {
                    SendCode(line);
                    CloseAllChat();
                }
                break;
            case InputType.TACH_ITEM:
                // Any integer int.TryParse accepts passes here. The count is stored on Character
                // before ItemSplit because ItemSplit takes no argument.
                if (int.TryParse(line, out int count))
                {
                    Character.Instance.Info.CurrentTachItemCount = count;
                    SenderPacket.Instance.ItemSplit();
                    CloseAllChat();
                }
                break;
            case InputType.KYGUI:
                // InvariantCulture makes "12.5" parse as 12.5 whatever the device locale is.
                // "12,5" fails to parse, so nothing is sent and the box stays open.
                if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float price))
                {
                    SenderPacket.Instance.SendTradeAddItem(price);
                    CloseAllChat();
                }
                break;
            case InputType.DISCIPLE_NAME:
                if (line.Length > 0)
                {
                    SenderPacket.Instance.SendChangeDiscipleName(m_itemPlace, line);
                    CloseAllChat();
                }
                break;
        }
    }

    public void CloseAllChat()
    {
        IsShow = false;
        ChatBox.SetActive(false);
        // Clears the selection only when the input holds it, so focus held by any other object is
        // left alone.
        if (EventSystem.current.currentSelectedGameObject == Input.gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private void SendChat(string line)
    {
        // Called only from the four chat cases of CheckKey. For private chat it uses the character
        // id stored by OpenPrivateChat.
        switch (m_inputType)
        {
            case InputType.CHAT:
                SenderPacket.Instance.SendPlayerChat(line);
                break;
            case InputType.WORLD_CHAT:
                SenderPacket.Instance.SendWorldChat(line);
                break;
            case InputType.PRIVATE_CHAT:
                SenderPacket.Instance.SendPrivateChat(m_privateCharId, line);
                break;
            case InputType.GUILD_CHAT:
                SenderPacket.Instance.SendChatGuild(line);
                break;
        }
    }

    private void SendCode(string code)
    {
        // Reached only for the map, gacha and limit codes, each of which goes to its own request.
        switch (m_inputType)
        {
            case InputType.MAP_CODE:
                SenderPacket.Instance.SendGoToMapCode(code);
                break;
            case InputType.GACHA_CODE:
                SenderPacket.Instance.SendGachaRequestOpenComfirm(code);
                break;
            case InputType.LIMIT_CODE:
                SenderPacket.Instance.SendLimitPowersCharacterOpenComfirm(code);
                break;
        }
    }

    private void Show(InputType type, string title)
    {
        m_inputType = type;
        Title.text = title;
        // Clears any line left over from an earlier purpose so that it cannot be sent as the new
        // one.
        Input.text = "";
        ChatBox.SetActive(true);
        IsShow = true;
        // Focuses the input so the player can type straight away without clicking it.
        EventSystem.current.SetSelectedGameObject(Input.gameObject);
    }
}
