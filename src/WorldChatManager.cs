using UnityEngine;

/// <summary>
/// The chat messages shown in the chat list.
/// </summary>
public class WorldChatManager : MonoBehaviour
{
    private static WorldChatManager m_instance;

    public static WorldChatManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<WorldChatManager>()); }
    }

    public enum WorldChatType
    {
        PrivateChat = 1
    }

    public class WorldChat
    {
        public int CharId { get; set; }
        public string NickName { get; set; }
        public string Content { get; set; }
        public WorldChatType ChatType { get; set; }
        public int Class { get; set; }
        public int Gender { get; set; }
    }
}
