/*
 * Toggle popup for a guild in the guild list, acting only for a player with no guild. When
 * Character.Instance.GuildUser is set, Show does nothing at all, neither opening nor closing.
 * Otherwise it builds a dialog with the guild's level flag as the icon, and lists the name,
 * leader, power, members, level and creation time. It also adds a join request button and a close
 * button, or it closes a dialog that is already open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Guild_ListPopup : BasePopup
{
    public void Show(GuildInfo Guildinfo, PopupObjectInfo popupObject, float x, float y)
    {
        if (Character.Instance.GuildUser == null)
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

                // Unlike the other popups, this one shows the icon, resized to 80 by 80 and placed
                // at local position (-114, 7.9).
                GameCanvasManager.Instance.DlgPopup.Icon.enabled = true;
                GameCanvasManager.Instance.DlgPopup.Icon.rectTransform.sizeDelta = new Vector2(80, 80);
                GameCanvasManager.Instance.DlgPopup.Icon.transform.localPosition = new Vector3(-114, 7.9f, 0);
                GameCanvasManager.Instance.DlgPopup.m_imgLine.enabled = false;

                // Flags are indexed by level minus one, so a level 1 guild uses ImgFlags[0]; Lv
                // must lie between 1 and the number of flags.
                GameCanvasManager.Instance.DlgPopup.Icon.sprite = GuildMgr.Instance.ImgFlags[Guildinfo.Lv - 1];

                Content = new List<string>();
                Content.Add("<color=#532B09>" + Guildinfo.Name + "</color>");
                CreateLine();
                Content.Add("<color=#FF2D12>Bang chủ: " + Guildinfo.ChairmanName + "</color>");
                Content.Add("<color=#00CB00>Điểm sức mạnh: " + Guildinfo.Power + "</color>");
                Content.Add("<color=#83C62A>Thành viên: " + Guildinfo.Status + "</color>");
                Content.Add("<color=#83C62A>Cấp: " + Guildinfo.Lv + "</color>");
                // The creation time is shown as day/month/year and hour, with an "h" suffix after
                // the hour.
                Content.Add("<color=#83C62A>Ngày thành lập: " + Guildinfo.CreatedDate.ToString("dd/MM/yyy HH") + "h</color>");

                GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
                GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();
                // The join request button carries no payload, and neither does the close button.
                GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Xin Gia Nhập",
                    EnumIActionListener.GUILD_REQUEST_JOIN,
                    Parent, -5, null));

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
}
