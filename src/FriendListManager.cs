/*
 * Builds the friend list panel from a list of FriendInfo, with one SlotFriend row per entry, and
 * sends the unfriend request for the selected character. SetList replaces all rows on each call,
 * so the panel shows only the latest list it was given.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The friend list: one SlotFriend row a friend, with its name, power and online state.
/// </summary>
public class FriendListManager : MonoBehaviour
{
    private static FriendListManager m_instance;

    public static FriendListManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<FriendListManager>()); }
    }

    public GameObject Perfab_SlotFriend;
    public GameObject Area;

    /// <summary>
    /// Rows currently under Area; SetList replaces the whole list.
    /// </summary>
    private List<SlotFriend> m_slots = new List<SlotFriend>();

    public class FriendInfo
    {
        public int CharId { get; set; }
        public string NickName { get; set; }
        public bool IsOnline { get; set; }
        public long FightPower { get; set; }
        public int PlayerClass { get; set; }
        public int Gender { get; set; }
    }

    public void SetList(List<FriendInfo> friends)
    {
        // Old rows are destroyed before the new ones are built, so calling SetList with an empty
        // list clears the panel.
        m_slots.ForEach(slot => Destroy(slot.gameObject));
        m_slots = friends.Select(friend =>
        {
            SlotFriend slot = Instantiate(Perfab_SlotFriend, Area.transform).GetComponent<SlotFriend>();
            slot.id = friend.CharId;
            slot.playerInfo = friend;
            slot.NickName.text = friend.NickName;
            slot.FightPower.text = Utils.DocSo(friend.FightPower);
            // Exactly one of the two status markers is active for each friend.
            slot.StatusOnline.SetActive(friend.IsOnline);
            slot.StatusOffline.SetActive(!friend.IsOnline);
            return slot;
        }).ToList();
    }

    /// <summary>
    /// Unfriends the friend whose popup is open.
    /// </summary>
    public void DeleteFriend()
    {
        SenderPacket.Instance.SendDeleteFriend(Character.Instance.SelectedCharId);
    }
}
