/*
 * Works as the same toggle as the chat popup, but for a friend list entry. Opening records the
 * friend's id in Character.Instance.SelectedCharId, shows the name, online status and fight power,
 * and offers a private chat button and an unfriend button. A second call closes the dialog and
 * resets the selected id to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendPopub : BasePopup
{
    public void Show(FriendListManager.FriendInfo currentCharInfo, PopupObjectInfo popupObject, float x, float y)
    {
        var Parent = popupObject.Parent;

        if (GameCanvasManager.Instance.DlgPopup == null)
        {
            // This is set before the dialog is built. The unfriend button below has a null
            // payload, so this stored id is the only reference to the friend the popup leaves
            // behind.
            Character.Instance.SelectedCharId = currentCharInfo.CharId;

            GameCanvasManager.Instance.DlgPopup =
                Instantiate(GameObjectManager.Instance.PerfabPopup, Parent.transform).GetComponent<DialogPopup>();

            GameCanvasManager.Instance.DlgPopup.ContentArea = popupObject.AreaContent;

            GameCanvasManager.Instance.DlgPopup.CurrentX = x;
            GameCanvasManager.Instance.DlgPopup.CurrentY = y;
            GameCanvasManager.Instance.DlgPopup.BgClick =
                Instantiate(GameObjectManager.Instance.PerfabBgClick, Parent.transform).GetComponent<BgClick>();

            GameCanvasManager.Instance.DlgPopup.BgClick.gameObject.SetActive(true);

            GameCanvasManager.Instance.DlgPopup.Icon.enabled = false;
            GameCanvasManager.Instance.DlgPopup.m_imgLine.enabled = false;

            var onlineStatus = currentCharInfo.IsOnline ? "Đang online" : "Đang offline";

            Content = new List<string>();
            // The name and status lines end in "\r\n" and are then joined with "\n", so each is
            // followed by an empty line in the dialog.
            Content.Add("<color=#532905>" + currentCharInfo.NickName + "</color>" + "\r\n");
            Content.Add("<color=#FE7D7D>" + onlineStatus + "</color>" + "\r\n");
            CreateLine();
            Content.Add("<color=#637DFE>Sức mạnh: " + currentCharInfo.FightPower + "</color>");
            GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
            // A private-chat WorldChat is built from the friend's data with empty content, so the
            // same CHAT_PRIVATE action used for world chat entries can open a conversation with
            // this friend.
            var _chatWorldInfo = new WorldChatManager.WorldChat();
            _chatWorldInfo.ChatType = WorldChatManager.WorldChatType.PrivateChat;
            _chatWorldInfo.CharId = currentCharInfo.CharId;
            _chatWorldInfo.NickName = currentCharInfo.NickName;
            _chatWorldInfo.Content = "";
            _chatWorldInfo.Class = currentCharInfo.PlayerClass;
            _chatWorldInfo.Gender = currentCharInfo.Gender;

            GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();
            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Chat Riêng",
                EnumIActionListener.CHAT_PRIVATE,
                Parent, -5, _chatWorldInfo));

            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Hủy Kết bạn",
                EnumIActionListener.FRIEND_DELETE,
                Parent, -5, null));
        }
        else
        {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;

            Character.Instance.SelectedCharId = 0;
        }
    }
}
