using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The chat box and the text inputs (private chat, consignment price, gift code, split count): one
/// input line that the send button, or Return outside the inventory, hands to what it was opened for.
/// </summary>
public class ChatBoxManager : MonoBehaviour
{
    private enum InputType
    {
        TACH_ITEM,
        KYGUI
    }

    private static ChatBoxManager m_instance;

    public static ChatBoxManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ChatBoxManager>()); }
    }

    public bool IsShow;
    public GameObject ChatBox;
    public TextMeshProUGUI Title;
    public TMP_InputField Input;

    private InputType m_inputType;

    public void Open()
    {
    }

    public void OpenWorldChat()
    {
    }

    public void OpenPrivateChat(int charId, string nickName)
    {
    }

    public void OpenInputKygui()
    {
        Show(InputType.KYGUI, "Giá ký gửi (Ngọc)");
    }

    public void OpenInputGiftCode()
    {
    }

    public void OpenInputTachItem()
    {
        Show(InputType.TACH_ITEM, "Số lượng muốn tách");
    }

    /// <summary>
    /// Sends the typed line as what the box was opened for; a line that is not what it needs sends
    /// nothing and the box stays.
    /// </summary>
    public void CheckKey()
    {
        switch (m_inputType)
        {
            case InputType.TACH_ITEM:
                if (int.TryParse(Input.text.Trim(), out int count))
                {
                    Character.Instance.Info.CurrentTachItemCount = count;
                    SenderPacket.Instance.ItemSplit();
                    CloseAllChat();
                }
                break;
            case InputType.KYGUI:
                if (float.TryParse(Input.text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float price))
                {
                    SenderPacket.Instance.SendTradeAddItem(price);
                    CloseAllChat();
                }
                break;
        }
    }

    public void CloseAllChat()
    {
        IsShow = false;
        ChatBox.SetActive(false);
        if (EventSystem.current.currentSelectedGameObject == Input.gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private void Show(InputType type, string title)
    {
        m_inputType = type;
        Title.text = title;
        Input.text = "";
        ChatBox.SetActive(true);
        IsShow = true;
        EventSystem.current.SetSelectedGameObject(Input.gameObject);
    }
}
