using UnityEngine;

/// <summary>
/// The guild windows: list, flags, members and guild maps.
/// </summary>
public class GuildMgr : MonoBehaviour
{
    private static GuildMgr m_instance;

    public static GuildMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<GuildMgr>()); }
    }

    public Sprite[] ImgFlags;
    public int Icon;
    public int Invite_Id;
    public int currentClickGuildPlayerID;
    public int currentClickGuildPlayerLv;

    public void SetSelectDefault()
    {
    }

    public void OpenInfoGuildWinwdows(ListGuildSlot slot, bool isOpen)
    {
    }

    public void CreateListGuildMap()
    {
    }
}
