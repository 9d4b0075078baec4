/*
 * Opens the shared dialog popup for a guild member, or closes it if one is already open; nothing
 * happens unless the local player is in a guild. The popup is created under the caller's parent
 * with a click-away background. Its text shows name, rank, contribution, power and join date, with
 * separator lines from CreateLine between groups. Its buttons are chosen by comparing the viewer's
 * rank with the member's.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Guild_MemberPopup : BasePopup {
	public void Show(ListPlayerByMember.GuildPlayerInfo currentCharInfo, PopupObjectInfo popupObject, float x, float y) {
		if (Character.Instance.GuildUser != null) {
			GameObject Parent = popupObject.Parent;
			// A second call while the popup exists closes it instead of rebuilding it, so the
			// method acts as a toggle.
			if (GameCanvasManager.Instance.DlgPopup == null) {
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
				Content.Add(string.Format("<color=#532B09>{0}</color>", currentCharInfo.NickName));
				// Rank 1 is shown as guild leader, rank 2 as vice leader, and any other value as
				// member.
				Content.Add((currentCharInfo.lv == 1) ? "Bang chủ" : (currentCharInfo.lv == 2) ? "Phó bang" : "Thành viên");
				Content.Add(string.Format("<color=#2090FE>Đóng góp: {0} tài sản</color>", Utils.DocSo(currentCharInfo.Donate)));
				CreateLine();

				Content.Add(string.Format("<color=#637DFE>Sức mạnh: {0}</color>", currentCharInfo.Power));
				Content.Add(string.Format("<color=#A7D668>Điểm cống hiến: {0}</color>", currentCharInfo.Donate));
				CreateLine();
				Content.Add(string.Format("<color=#000000>Ngày gia nhập: {0}</color>", currentCharInfo.JoinTime.ToString("dd/MM/yyy")));


				GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
				GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();

				//Chi check phar tu lon den nho
				if (Character.Instance.GuildUser.CharID != currentCharInfo.Id) {
					if (Character.Instance.GuildUser.Lv == 1) {
						GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nhường Bang", EnumIActionListener.GUILD_UPGRADE, Parent, -5, 1));
						if (currentCharInfo.lv == 3) GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nâng Phó Bang", EnumIActionListener.GUILD_UPGRADE, Parent, 0, 2));
					}

					// A leader or vice leader viewing anyone below leader gets a kick button. The
					// method returns right after adding it, so that popup has no close button.
					if (Character.Instance.GuildUser.Lv == 1 || Character.Instance.GuildUser.Lv == 2) {
						if (currentCharInfo.lv > 1) {
							GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Kích", EnumIActionListener.GUILD_KICK, Parent, 0, null));
							return;
						}
					}

					GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, Parent, -5, null));
				}
				else {
					GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, Parent, -5, null));
				}
			}
			else {
				GameCanvasManager.Instance.DlgPopup.Close();
				GameCanvasManager.Instance.DlgPopup = null;
			}
		}
	}
}
