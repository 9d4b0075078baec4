using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interaction panel: the player the character interacts with, the exchange between them, and
/// the panel's actions on that player.
/// </summary>
public class CharInteractInfo : MonoBehaviour
{
    public int Id { get; set; }
    public Guid ExchangeId { get; set; }
    public string NickName;

    /// <summary>
    /// Makes the player the one the character interacts with, and shows the interaction button.
    /// </summary>
    public void Select(int id, string nickName)
    {
        Id = id;
        NickName = nickName;
        Character.Instance.CharInteract = this;
        GameObjectManager.Instance.CharacterInterract.SetActive(true);
        GameObjectManager.Instance.CharacterInterract.GetComponent<ActionButton>().Show(nickName);
    }

    /// <summary>
    /// Another player's invitation: accepting it answers that player.
    /// </summary>
    public void Invite(OpenAlertType type, int id, string nickName)
    {
        Select(id, nickName);
        string[] texts = { "", " muốn giao dịch với bạn", " mời bạn vào bang", " mời bạn thách đấu" };
        DialogMsg.Instance.ShowMessageBox(nickName + texts[(int)type],
            new List<ActionListenerInfo>()
            {
                new ActionListenerInfo() { label = "Đồng ý", action = EnumIActionListener.ALERT_ACCEPT, param = type },
                new ActionListenerInfo() { label = "Từ chối", action = EnumIActionListener.CLOSE_MSG_BOX }
            }, false, true);
    }

    public void Exchange()
    {
        SenderPacket.Instance.SendRequestExchange(Id);
    }

    public void Pvp()
    {
        SenderPacket.Instance.SendRequestPVP(Id);
    }

    public void AddFriend()
    {
        SenderPacket.Instance.SendRequestAddFriend(Id);
    }

    public void PrivateChat()
    {
        ChatBoxManager.Instance.OpenPrivateChat(Id, NickName);
    }

    public void InviteGuild()
    {
        SenderPacket.Instance.SendGuildInvite();
    }
}
