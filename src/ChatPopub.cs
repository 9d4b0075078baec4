/*
 * Shows or hides the popup for a world chat message. Show works as a toggle on the single dialog
 * slot in GameCanvasManager. With the slot empty, it instantiates the popup and a background click
 * catcher under the given parent, fills in the text and two buttons, and stores the dialog. With a
 * dialog already open, it closes that dialog and clears the slot instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatPopub : BasePopup
{
    public void Show(WorldChatManager.WorldChat WorldChatInfo, PopupObjectInfo popupObject, float x, float y)
    {
        var Parent = popupObject.Parent;

        if (GameCanvasManager.Instance.DlgPopup == null)
        {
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

            // The lines are rebuilt from scratch on each open (nickname, divider, message) and
            // then joined with newlines into one text.
            Content = new List<string>();
            Content.Add("<color=#532B09>" + WorldChatInfo.NickName + "</color>");
            CreateLine();
            Content.Add("<color=#2090FE>" + WorldChatInfo.Content + "</color>");
            GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
            GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();
            // The private chat button carries the clicked chat entry as its payload; the close
            // button carries none.
            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nhắn tin",
                EnumIActionListener.CHAT_PRIVATE,
                Parent, -5, WorldChatInfo));

            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng",
                EnumIActionListener.CLOSE_MSG_BOX,
                Parent, -5, null));
        }
        else
        {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;
        }
    }
}
