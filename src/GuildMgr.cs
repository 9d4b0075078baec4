using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The guild tab. Without a guild: the guild list with its search, a guild's members as guests, and
/// the creation with a chosen flag. With one: its members, requests to join, chat and donation log,
/// and donate, level up, daily award and leave. And the guild maps.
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

    public GameObject ListView;
    public GameObject GuildView;
    public TMP_InputField SearchInput;
    public TMP_InputField NameInput;
    public TMP_InputField DonateInput;
    public GameObject AreaGuild;
    public GameObject AreaGuest;
    public GameObject AreaMember;
    public GameObject AreaRequest;
    public GameObject AreaChat;
    public GameObject AreaLog;
    public GameObject Perfab_Guild;
    public GameObject Perfab_Guest;
    public GameObject Perfab_Member;
    public GameObject Perfab_Request;
    public GameObject Perfab_Chat;
    public GameObject Perfab_Log;
    public GameObject Perfab_Map;

    private List<GuildOpenMap> m_maps = new List<GuildOpenMap>();

    public void Search()
    {
        SenderPacket.Instance.SendGetListGuild(SearchInput.text.Trim());
    }

    public void ShowGuilds(List<GuildInfo> guilds)
    {
        Utils.Rows(AreaGuild, Perfab_Guild, guilds, (ListGuildSlot slot, GuildInfo guild) =>
        {
            slot.id = guild.GuildId;
            slot.Guildinfo = guild;
            slot.Name.text = guild.Name;
            slot.ChairmanName.text = guild.ChairmanName;
            slot.Status.text = guild.Status.ToString();
            slot.Icon.sprite = ImgFlags[guild.Icon - 1];
        });
    }

    // The members of the guild last clicked in the list.
    public void Guests()
    {
        SenderPacket.Instance.SendGuildGetListPlayerGuest(Character.Instance.Guild_IdGuild);
    }

    public void ShowGuests(List<ListPlayerByMember.GuildPlayerInfo> players)
    {
        Utils.Rows(AreaGuest, Perfab_Guest, players, (SlotPlayerGuest slot, ListPlayerByMember.GuildPlayerInfo player) =>
        {
            slot.PlayerName.text = player.NickName;
            slot.Info.text = Rank(player.lv);
            slot.SucManh.text = "Sức mạnh: " + Utils.DocSo(player.Power);
        });
    }

    /// <summary>
    /// Creates a guild with the typed name and the chosen flag; an empty name sends nothing.
    /// </summary>
    public void Create()
    {
        string name = NameInput.text.Trim();
        if (name.Length > 0)
        {
            SenderPacket.Instance.SendCreateGuild(name, Icon);
        }
    }

    public void SetSelectDefault()
    {
        foreach (Flag flag in FindObjectsOfType<Flag>())
        {
            flag.Name.color = Color.white;
            flag.Price.color = Color.white;
        }
    }

    public void OpenInfoGuildWinwdows(ListGuildSlot slot, bool isOpen)
    {
        if (isOpen)
        {
            slot.OpenAction();
        }
        else
        {
            GameCanvasManager.Instance.CloseDialogPopup();
        }
    }

    /// <summary>
    /// The character's guild, or none: the tab shows the list or the guild, the sheet its status.
    /// </summary>
    public void ShowGuild(GuildInfo guild)
    {
        Character.Instance.GuildInfo = guild;
        Character.Instance.GuildUser = guild == null ? null : guild.Users.FirstOrDefault(user => user.CharID == Character.Instance.Info.Id);
        ListView.SetActive(guild == null);
        GuildView.SetActive(guild != null);
        CharacterStatus.Instance.UpdateGuildStatus();
    }

    public void Members()
    {
        SenderPacket.Instance.SendGuildGetListPlayer();
    }

    public void ShowMembers(List<ListPlayerByMember.GuildPlayerInfo> players)
    {
        Utils.Rows(AreaMember, Perfab_Member, players, (SlotGuildPlayer slot, ListPlayerByMember.GuildPlayerInfo player) =>
        {
            slot.playerInfo = player;
            slot.Lv = player.lv;
            slot.NickName.text = player.NickName + " (" + Rank(player.lv) + ")";
            slot.donate.text = Utils.DocSo(player.Donate);
        });
    }

    public void ShowRequests(List<GuildMessage> requests)
    {
        Utils.Rows(AreaRequest, Perfab_Request, requests, (GuildRequestJoinSlot slot, GuildMessage request) =>
        {
            slot.id = request.Id;
            slot.Name.text = request.NickName;
            slot.Mes.text = request.Content;
            slot.Time.text = request.Time.ToString("dd/MM HH:mm");
        });
    }

    // Chat lines are added after the ones shown.
    public void AddChat(List<GuildMessage> lines)
    {
        lines.ForEach(line =>
        {
            GuildChatSlot slot = Instantiate(Perfab_Chat, AreaChat.transform).GetComponent<GuildChatSlot>();
            slot.Lv = line.Lv;
            slot.Name.text = line.NickName;
            slot.Mes.text = line.Content;
            slot.Time.text = line.Time.ToString("HH:mm");
        });
    }

    public void ShowLogs(List<GuildMessage> logs)
    {
        Utils.Rows(AreaLog, Perfab_Log, logs, (GuildLogDonateSlot slot, GuildMessage log) =>
        {
            slot.Donate = (int)log.Donate;
            slot.Name.text = log.NickName;
            slot.mes.text = "Đóng góp " + Utils.DocSo(log.Donate) + " tài sản";
        });
    }

    public void Chat()
    {
        ChatBoxManager.Instance.OpenGuildChat();
    }

    /// <summary>
    /// Donates the typed amount; an amount that is not a number sends nothing.
    /// </summary>
    public void Donate()
    {
        if (int.TryParse(DonateInput.text.Trim(), out int count))
        {
            SenderPacket.Instance.SendGuildDonate(count);
        }
    }

    public void UpLevel()
    {
        SenderPacket.Instance.SendGuildUpLv();
    }

    public void DailyAward()
    {
        SenderPacket.Instance.SendGuildGetDailyAward();
    }

    public void Leave()
    {
        SenderPacket.Instance.SendGuildLeave();
    }

    /// <summary>
    /// Another player's invitation into a guild; accepting it answers the invitation.
    /// </summary>
    public void Invite(int inviteId, int charId, string nickName)
    {
        Invite_Id = inviteId;
        InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>().Invite(OpenAlertType.GUILD_INVITE, charId, nickName);
    }

    public void ShowMaps(List<GuildOpenMap> maps)
    {
        m_maps = maps;
        CreateListGuildMap();
    }

    /// <summary>
    /// One row a guild map, whose button unlocks a locked map, opens an unlocked one and enters an
    /// open one.
    /// </summary>
    public void CreateListGuildMap()
    {
        string[] states = { "Chưa mở khóa", "Đã mở khóa", "Đang mở" };
        string[] actions = { "Mở khóa", "Mở", "Vào" };
        Utils.Rows(GameObjectManager.Instance.AreaGuildMapList, Perfab_Map, m_maps, (GuildSlotListMap slot, GuildOpenMap map) =>
        {
            slot.Item = map;
            slot.Name.text = map.MapName;
            slot.Name_UnLock.text = states[map.Status];
            slot.Msg.text = "Exp +" + map.Rate_Exp + "%";
            slot.ShowNeedInfo = map.Status == 0;
            slot.btn_Text.text = actions[map.Status];
            slot.Btn_Action.gameObject.SetActive(true);
            slot.Btn_Action.onClick.AddListener(() =>
            {
                switch (map.Status)
                {
                    case 0:
                        SenderPacket.Instance.SendGuildUnlockMap(map.Id);
                        break;
                    case 1:
                        SenderPacket.Instance.SendGuildOpenMap(map.Id);
                        break;
                    default:
                        SenderPacket.Instance.SendGuildEnterMap(map.Id);
                        break;
                }
            });
        });
    }

    private static string Rank(int lv)
    {
        return lv == 1 ? "Bang chủ" : lv == 2 ? "Phó bang" : "Thành viên";
    }
}
