/*
 * Opens the shared dialog popup for a character stat or skill slot, or closes it when one is
 * already open. Stat slots (HP, MP, damage, defense, crit) show the potential-point cost of an
 * increase, with upgrade buttons whose payload carries the slot type and a step code of 1, 2 or 3.
 * The special slot shows the learned passive text, and any other type lists the skill's current
 * and next level from its SkillDetails. All costs are read from Character.Instance.Info, and
 * IsClicking is cleared at the end on both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillInfoPopub : BasePopup {
	public bool IsClicking = false;
	public void Show(SkillSlot currentInfo, PopupObjectInfo popupObject, float x, float y) {

		GameObject Parent = popupObject.Parent;

		if (GameCanvasManager.Instance.DlgPopup == null) {
			// The caller's y is ignored on opening; this popup always opens at a fixed height of
			// 374.
			y = 374;

			GameCanvasManager.Instance.DlgPopup = GameObject.Instantiate(GameObjectManager.Instance.PerfabPopup, Parent.transform).GetComponent<DialogPopup>();
			GameCanvasManager.Instance.DlgPopup.ContentArea = popupObject.AreaContent;
			GameCanvasManager.Instance.DlgPopup.CurrentX = x;
			GameCanvasManager.Instance.DlgPopup.CurrentY = y;

			//Pool background ấn ra ngoài đóng popup
			GameCanvasManager.Instance.DlgPopup.BgClick = GameObject.Instantiate(GameObjectManager.Instance.PerfabBgClick, Parent.transform).GetComponent<BgClick>();
			GameCanvasManager.Instance.DlgPopup.BgClick.gameObject.SetActive(true);

			//Tắt Item
			GameCanvasManager.Instance.DlgPopup.Icon.gameObject.SetActive(false);
			GameCanvasManager.Instance.DlgPopup.m_imgLine.gameObject.SetActive(false);



			GameCanvasManager.Instance.DlgPopup.Content.alignment = TextAlignmentOptions.Center;

			// Only the default branch uses Content and CreateLine; the stat and special branches
			// write Content.text directly.
			switch (currentInfo.Type) {
				case SkillSlot.SkilSlotType.HP:
					// The three HP costs are sums of an arithmetic series in which the k-th point
					// costs HpGoc plus k times UpSkillPoint_HP. x2 sums the first 10 terms
					// (10·HpGoc + 55·Up) and x3 the first 100 (100·HpGoc + 5050·Up). With HpGoc
					// 1000 and Up 20, the costs are 1020, 11100 and 201000.
					double HpGoc = (Character.Instance.Info.HpGoc + Character.Instance.Info.NeedSkillPoint_HP);
					double x1 = HpGoc + Character.Instance.Info.UpSkillPoint_HP;
					double x2 = HpGoc * 10 + Character.Instance.Info.UpSkillPoint_HP * 110 / 2;
					double x3 = HpGoc * 100 + Character.Instance.Info.UpSkillPoint_HP * 101*100 / 2;
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\nSử dụng {0} tiềm năng để tăng {1} HP\n\n", x1, Character.Instance.Info.UpSkillPoint_HP);
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}HP\n-{1}",
							Character.Instance.Info.UpSkillPoint_HP, x1), EnumIActionListener.SKILL_UPGRADE, Parent, -5, new SkillUpgradeInfo { type = currentInfo.Type, value = 1}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}HP\n-{1}",
							Character.Instance.Info.UpSkillPoint_HP * 10, x2), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 2}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}HP\n-{1}",
							Character.Instance.Info.UpSkillPoint_HP * 100, x3), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 3})
					};
					break;
				case SkillSlot.SkilSlotType.MP:
					// Same series as the HP case, using MP values. Here 10100 / 2 is the 5050 of
					// the HP formula, so y3 = 100·MpGoc + 5050·UpSkillPoint_MP.
					double MpGoc = (Character.Instance.Info.MpGoc + Character.Instance.Info.NeedSkillPoint_MP);
					double y1 = MpGoc + Character.Instance.Info.UpSkillPoint_MP;
					double y2 = MpGoc * 10 + Character.Instance.Info.UpSkillPoint_MP * 110 / 2;
					double y3 = MpGoc * 100 + Character.Instance.Info.UpSkillPoint_MP*10100 / 2;
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\nSử dụng {0} tiềm năng để tăng {1} MP\n\n", y1, Character.Instance.Info.UpSkillPoint_MP);
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}MP\n-{1}",
							Character.Instance.Info.UpSkillPoint_MP, y1), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 1}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}MP\n-{1}",
							Character.Instance.Info.UpSkillPoint_MP * 10, y2), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 2}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0}MP\n-{1}",
							Character.Instance.Info.UpSkillPoint_MP * 100, y3), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 3})
					};
					break;
				case SkillSlot.SkilSlotType.DAMAGE:
					// The single increase costs DamageGoc × 100. z2 and z3 are
					// NeedSkillPoint_Damage times the sum of DamageGoc through DamageGoc + 9 or +
					// 99. With DamageGoc 5 and NeedSkillPoint_Damage 100: 10·19/2 = 95, so z2 =
					// 9500; 100·109/2 = 5450, so z3 = 545000.
					double DamageGoc = Character.Instance.Info.DamageGoc * 100;
					double z2 = 10 * (2 * Character.Instance.Info.DamageGoc+9) / 2 * Character.Instance.Info.NeedSkillPoint_Damage;
					double z3 = 100 * (2 * Character.Instance.Info.DamageGoc + 99) / 2 * Character.Instance.Info.NeedSkillPoint_Damage;
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\nSử dụng {0} tiềm năng để tăng {1} Sức đánh\n\n", DamageGoc, Character.Instance.Info.UpSkillPoint_Damage);
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0} Sức đánh\n-{1}",
							Character.Instance.Info.UpSkillPoint_Damage, DamageGoc), EnumIActionListener.SKILL_UPGRADE, Parent, -5, new SkillUpgradeInfo { type = currentInfo.Type, value = 1}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0} Sức đánh\n-{1}",
							Character.Instance.Info.UpSkillPoint_Damage * 10, z2), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 2}),
					   GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0} Sức đánh\n-{1}",
							Character.Instance.Info.UpSkillPoint_Damage * 100, z3), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 3})
					};
					break;
				case SkillSlot.SkilSlotType.DEFEND:
					// Defense has only one button; its cost works out to (DefendGoc + 5) × 100000,
					// for example 800000 for DefendGoc 3.
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\nSử dụng {0} tiềm năng để tăng {1} Giáp\n\n", (2 * (Character.Instance.Info.DefendGoc + 5) / 2) * 100000, Character.Instance.Info.UpSkillPoint_Defend);

					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0} Giáp\n-{1}",
							Character.Instance.Info.UpSkillPoint_Defend, (2 * (Character.Instance.Info.DefendGoc + 5) / 2) * 100000), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 1})
					};
					break;
				case SkillSlot.SkilSlotType.CRIT:
					// Crit also has one button; the cost is NeedSkillPoint_Crit × CritGoc × 5,
					// passed through Utils.DocSo as a float for display.
					double a3 = Character.Instance.Info.NeedSkillPoint_Crit * Character.Instance.Info.CritGoc * 5;
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\nSử dụng {0} tiềm năng để tăng \n{1} % Chí mạng\n\n", Utils.DocSo((float)a3), Character.Instance.Info.UpSkillPoint_Crit);
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton(string.Format("Tăng \n{0} Chí mạng\n-{1}",
							Character.Instance.Info.UpSkillPoint_Crit,Utils.DocSo((float)a3)), EnumIActionListener.SKILL_UPGRADE, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 1})
					};
					break;
				case SkillSlot.SkilSlotType.SPECIAL:
					string text = "Chưa học nội tại";
					// If no passive template matches SKillSpecial_ID, the not-learned text stays.
					// Otherwise each "#" in the template's format is replaced by the learned
					// value. Both buttons are offered either way.
					Skill_Special spec = ModelManager.Instance.GetSkillSpecialTemplate(Character.Instance.Info.SKillSpecial_ID);
					if (spec != null) {
						text = spec.InfoFormat.Replace("#", Character.Instance.Info.SKillSpecial_Value.ToString());
					}
					GameCanvasManager.Instance.DlgPopup.Content.text = string.Format("\n{0}\n\n", text);
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton> {
						GameCanvasManager.Instance.DlgPopup.CreateButton("Học", EnumIActionListener.SKILL_SPECIAL_LEARN, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 1}),
						GameCanvasManager.Instance.DlgPopup.CreateButton("Xem", EnumIActionListener.SKILL_SPECIAL_LIST, Parent, -5,new SkillUpgradeInfo { type = currentInfo.Type, value = 1})
					};
					break;
				default:
					// SkillDetails holds one entry per level, so with Point levels learned, the
					// current level is at Point - 1 and the next at Point. With 3 details and
					// Point 2, template is entry 2. At Point 3 it stays null, which later shows
					// the top-level message and omits the upgrade button. An unlearned skill uses
					// entry 0.
					SkillDetail template = null;
					if(currentInfo.Info != null) {
						if (currentInfo.Info.Point < currentInfo.SkillTemplate.SkillDetails.Count) {
							template = currentInfo.SkillTemplate.SkillDetails[currentInfo.Info.Point];
						}
					}else template = currentInfo.SkillTemplate.SkillDetails[0];
					
					GameCanvasManager.Instance.DlgPopup.Buttons = new List<CanvasButton>();

					Content = new List<string>();
					Content.Add(currentInfo.SkillTemplate.Template.name);
					Content.Add(currentInfo.SkillTemplate.Template.description);
					CreateLine();

					// An unlearned skill shows entry 0's damage, mana and cooldown. Disciple
					// skills skip the learning-requirement lines, since they get no learn button
					// below.
					if (currentInfo.Info == null) {
						// Chưa học
						if (!currentInfo.IsDiscipleSkill) {
							Content.Add("Chưa học");
							CreateLine();
							Content.Add("Cần "+ Utils.DocSo(template.powRequire) + " tiềm năng để học");
						}
						Content.Add(currentInfo.SkillTemplate.Template.damInfo.Replace("#", template.damage.ToString()));
						Content.Add(string.Format("Mana tiêu hao: {0}", template.manaUse));
						Content.Add("Thời gian hồi: " + Utils.MilitimeTimeToText(template.coolDown));
					}
					else {
						SkillDetail SkillDetailCurrent = currentInfo.SkillTemplate.SkillDetails[currentInfo.Info.Point - 1];
						Content.Add(string.Format("Cấp độ: {0}", SkillDetailCurrent.point));
						Content.Add(currentInfo.Info.Template.damInfo.Replace("#", SkillDetailCurrent.damage.ToString()));
						// The percent sign is appended only when the template's manaUseType prints
						// as "1".
						Content.Add("Mana tiêu hao: " + SkillDetailCurrent.manaUse + (currentInfo.Info.Template.manaUseType.Value.ToString() == "1" ? "%" : ""));
						Content.Add("Thời gian hồi: " + Utils.MilitimeTimeToText(SkillDetailCurrent.coolDown));
						
						// Nếu k phải skill đệ tử
						if (!currentInfo.IsDiscipleSkill) {
							CreateLine();
							if (template != null) {
								Content.Add("Cấp kế tiếp cần " + Utils.DocSo(template.powRequire) + " tiềm năng");
								Content.Add(currentInfo.SkillTemplate.Template.damInfo.Replace("#", template.damage.ToString()));
							}
							else {
								Content.Add("Kỹ năng đã đạt cấp cao nhất");
							}
						}
						
					}


					GameCanvasManager.Instance.DlgPopup.Content.text = string.Join("\n", Content);
					// Nếu k phải skill đệ tử
					if (!currentInfo.IsDiscipleSkill) {
						// Chua hoc
						if (currentInfo.Info == null) {
							// Learning sends the template id as the payload, while upgrading and
							// shortcut assignment below send the learned SkillId.
							GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Học", EnumIActionListener.SKILL_UPGRADE, Parent, -5, new SkillUpgradeInfo { type = currentInfo.Type, value = currentInfo.SkillTemplate.Template.id }));
						}
						// Da hoc
						else {
							if (template != null) {
								GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Nâng cấp", EnumIActionListener.SKILL_UPGRADE, Parent, -5, new SkillUpgradeInfo { type = currentInfo.Type, value = currentInfo.Info.SkillId }));
							}
							// The shortcut button is added for every learned non-disciple skill,
							// including one at the top level.
							GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Gán\nPhím tắt", EnumIActionListener.SKILL_SHORTCUT, Parent, -5, currentInfo.Info.SkillId));
						}
					}
					else {
						// Disciple skills get only a close button, whatever their state.
						GameCanvasManager.Instance.DlgPopup.Buttons.Add(GameCanvasManager.Instance.DlgPopup.CreateButton("Đóng", EnumIActionListener.CLOSE_MSG_BOX, Parent, -5, -1));
					}
					break;
			}
		}
		else {
			// Closing also clears the selected character id, which an opening call leaves as is.
			GameCanvasManager.Instance.DlgPopup.Close();
			GameCanvasManager.Instance.DlgPopup = null;
			Character.Instance.SelectedCharId = 0;
		}

		// Reached on both the open and close paths.
		IsClicking = false;

	}
}
