using UnityEngine;

/// <summary>
/// The chat box and the text inputs (private chat, consignment price, gift code, split count).
/// </summary>
public class ChatBoxManager : MonoBehaviour
{
    private static ChatBoxManager m_instance;

    public static ChatBoxManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ChatBoxManager>()); }
    }

    public bool IsShow;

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
    }

    public void OpenInputGiftCode()
    {
    }

    public void OpenInputTachItem()
    {
    }

    public void CheckKey()
    {
    }

    public void CloseAllChat()
    {
    }
}
