/*
 * Shows an item's name, its named options and its count in the shared dialog popup, or closes that
 * popup if one is already open. The popup is parented to the caller's object, gets a click-away
 * background and hides its icon and line images. Its text is then built from the Content list and
 * CreateLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MailAttachInfoPopub : BasePopup
{
    public void Show(CharItem currentInfo, PopupObjectInfo popupObject, float x, float y)
    {

        GameObject Parent = popupObject.Parent;

        if (GameCanvasManager.Instance.DlgPopup == null)
        {

            GameCanvasManager.Instance.DlgPopup = GameObject.Instantiate(GameObjectManager.Instance.PerfabPopup, Parent.transform).GetComponent<DialogPopup>();
            GameCanvasManager.Instance.DlgPopup.ContentArea = popupObject.AreaContent;
            GameCanvasManager.Instance.DlgPopup.CurrentX = x;
            GameCanvasManager.Instance.DlgPopup.CurrentY = y;

            //Pool background ấn ra ngoài đóng popup
            GameCanvasManager.Instance.DlgPopup.BgClick = GameObject.Instantiate(GameObjectManager.Instance.PerfabBgClick, Parent.transform).GetComponent<BgClick>();
            GameCanvasManager.Instance.DlgPopup.BgClick.gameObject.SetActive(true);

            //tat img icon
            GameCanvasManager.Instance.DlgPopup.Icon.enabled = false;
            GameCanvasManager.Instance.DlgPopup.m_imgLine.enabled = false;


            Content = new List<string>();
            List<string> moreInfo = new List<string>();

            // The title comes from BaseSlot.GetTemplateNewName rather than from the item directly.
            Template info = BaseSlot.GetTemplateNewName(currentInfo);
            Content.Add("<color=#FE7D7D>" + info.name + "</color>");
            CreateLine();

            foreach (ItemOptions op in currentInfo.Options)
            {
                // Options with an empty name are skipped. In the rest, each "#" is replaced by the
                // option value, so a name "+# HP" with value 5 becomes "+5 HP".
                if (!string.IsNullOrEmpty(op.Options.name))
                {
                    string opInfo = op.Options.name.Replace("#", op.Value.ToString());
                    Content.Add(opInfo);
                }
            }

            Content.Add(string.Join(" , ", moreInfo));
            //Hien thi so luong
            Content.Add(string.Format("<color=#532905>Số lượng: <size=10>{0}</size></color>", currentInfo.Count));

            // The trailing line break adds blank space at the end of the joined text.
            Content.Add("\n");
            GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
            GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();
            GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, Parent, 4, null));
        }

        else {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;
        }

    }

}
