/*
 * Toggle popup for a gift code entry. The first call builds a dialog listing the gift name and
 * each rewarded item with its count, records the gift id in Character.Instance.SelectedGiftcodeId,
 * and adds a single action button. A call while a dialog is open closes it and clears the slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftCodeInfoPopub : BasePopup
{
    public void Show(GiftCodeInfo currentInfo, PopupObjectInfo popupObject, float x, float y)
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

            Content = new List<string>();

            Content.Add("<color=#FE7D7D>" + currentInfo.Info.Name + "</color>");
            CreateLine();

            // Each item's display name comes from the template looked up by TemplateID. For an
            // item with count 5, the line reads "<name> x5", with the count in a size 10 tag.
            for (int i = 0; i < currentInfo.Items.Count; i++)
            {
                var template = ModelManager.Instance.GetTemplateById(currentInfo.Items[i].TemplateID);
                Content.Add("<color=#532905>" + string.Format("{0} x<size=10>{1}</size>",
                        template.name, currentInfo.Items[i].Count) +
                    "</color>");
            }

            // Because this lone newline entry is joined after the last item, it leaves extra blank
            // lines under the item list.
            Content.Add("\n");

            GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
            GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();
            Character.Instance.SelectedGiftcodeId = currentInfo.Info.ID;

            // Gifts that need a code get a GIFTCODE_INPUT button; the others get GIFTCODE_SEND to
            // claim directly. Neither button has a payload, so both depend on the gift id stored
            // above.
            if (currentInfo.Info.HaveCode)
            {
                GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nhập code",
                    EnumIActionListener.GIFTCODE_INPUT,
                    Parent, 15, null));
            }
            else
            {
                GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nhận quà",
                    EnumIActionListener.GIFTCODE_SEND,
                    Parent, 15, null));
            }
        }
        else
        {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;
            Character.Instance.SelectedCharId = 0;
        }
    }
}
