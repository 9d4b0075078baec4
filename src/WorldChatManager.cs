using UnityEngine;

/// <summary>
/// The chat messages shown in the chat list, one ListChatSlot row each in the order they come, and
/// the speech bubble over a speaker in the zone.
/// </summary>
public class WorldChatManager : MonoBehaviour
{
    private static WorldChatManager m_instance;

    public static WorldChatManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<WorldChatManager>()); }
    }

    public GameObject Perfab_ChatSlot;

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

    public void AddChat(WorldChat chat)
    {
        ListChatSlot row = Instantiate(Perfab_ChatSlot, GameObjectManager.Instance.ChatList.transform).GetComponent<ListChatSlot>();
        row.WorldChatInfo = chat;
        row.NickName.text = chat.NickName;
        row.Text.text = chat.Content;
    }

    /// <summary>
    /// A line said in the zone shows over its speaker.
    /// </summary>
    public void ShowBubble(WorldChat chat)
    {
        Model_CharInfo speaker = ZoneManager.Instance.FindSpawn(chat.CharId);
        if (speaker != null && speaker.ObjectPlayer != null)
        {
            speaker.ObjectPlayer.GetComponentInChildren<ChatBox>().ShowChatBox(chat.Content);
        }
    }
}
