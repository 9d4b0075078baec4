using UnityEngine;

/// <summary>
/// The friend list.
/// </summary>
public class FriendListManager : MonoBehaviour
{
    private static FriendListManager m_instance;

    public static FriendListManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<FriendListManager>()); }
    }

    public class FriendInfo
    {
        public int CharId { get; set; }
        public string NickName { get; set; }
        public bool IsOnline { get; set; }
        public long FightPower { get; set; }
        public int PlayerClass { get; set; }
        public int Gender { get; set; }
    }

    public void DeleteFriend()
    {
    }
}
