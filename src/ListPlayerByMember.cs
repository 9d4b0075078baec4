using System;
using UnityEngine;

/// <summary>
/// The guild member list window.
/// </summary>
public class ListPlayerByMember : MonoBehaviour
{
    private static ListPlayerByMember m_instance;

    public static ListPlayerByMember Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ListPlayerByMember>()); }
    }

    public class GuildPlayerInfo
    {
        public int Id { get; set; }
        public string NickName { get; set; }
        public int lv { get; set; }
        public long Donate { get; set; }
        public long Power { get; set; }
        public DateTime JoinTime { get; set; }
    }

    /// <summary>
    /// Closes the popup of the member clicked.
    /// </summary>
    public void ClosewinPopub()
    {
        GameCanvasManager.Instance.CloseDialogPopup();
    }
}
