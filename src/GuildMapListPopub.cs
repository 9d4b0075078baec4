/*
 * Toggle popup describing a guild map: the map name, required level, and the exp, item drop and
 * gold drop bonus percentages. When ShowNeedInfo is true, it also adds a red requirement line.
 * Only a close button is added. A call while a dialog is open closes it instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildMapListPopub : BasePopup
{
    public void Show(GuildOpenMap currentInfo, PopupObjectInfo popupObject,float x,float y,bool ShowNeedInfo)
    {
        if (GameCanvasManager.Instance.DlgPopup == null)
        {
            var Parent = popupObject.Parent;

            GameCanvasManager.Instance.DlgPopup =
                Instantiate(GameObjectManager.Instance.PerfabPopup, Parent.transform).GetComponent<DialogPopup>();

            // Unlike the other popups, the content area here is the parent itself, not
            // popupObject.AreaContent.
            GameCanvasManager.Instance.DlgPopup.ContentArea = Parent;

            GameCanvasManager.Instance.DlgPopup.CurrentX = x;
            GameCanvasManager.Instance.DlgPopup.CurrentY = y;
            GameCanvasManager.Instance.DlgPopup.BgClick =
                Instantiate(GameObjectManager.Instance.PerfabBgClick, Parent.transform).GetComponent<BgClick>();

            GameCanvasManager.Instance.DlgPopup.BgClick.gameObject.SetActive(true);

            GameCanvasManager.Instance.DlgPopup.Icon.enabled = false;
            GameCanvasManager.Instance.DlgPopup.m_imgLine.enabled = false;

            Content = new List<string>();

            Content.Add("<color=#FE7D7D>" + currentInfo.MapName + "</color>");
            CreateLine();
            // The level shown here and the guild level in the requirement line below both read
            // UnlockMap_NeedLv.
            Content.Add("Cấp độ: " + currentInfo.UnlockMap_NeedLv);
            Content.Add("Exp tăng thêm: " + currentInfo.Rate_Exp + "%");
            Content.Add("Rớt vật phẩm tăng thêm: " + currentInfo.Rate_Drop_Item + "%");
            Content.Add("Rớt vàng tăng thêm: " + currentInfo.Rate_Drop_Gold + "%");

            if (ShowNeedInfo)
            {
                CreateLine();
                // The requirement line pairs the needed guild level with OpenMap_Price as the
                // guild asset cost, in a second section after another divider.
                Content.Add(string.Format("<color=red>Điều kiện: Bang lv.{0}, tài sản- {1}</color>", currentInfo.UnlockMap_NeedLv, currentInfo.OpenMap_Price));
            }

            // A trailing newline entry pads the bottom of the text.
            Content.Add("\n");

            GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
            GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();

            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng",
                   EnumIActionListener.CLOSE_MSG_BOX,
                   Parent, 0, null));
        }
        else
        {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;
        }
    }
    
}
