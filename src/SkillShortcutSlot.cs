/*
 * Shows one skill in a shortcut bar, tracks its cooldown and turns pointer clicks into actions.
 * Start seeds the cooldown from the skill detail and the last use time, the first Update loads the
 * icon, and later Updates recompute elapsed time and the overlay fill. A click waits briefly. A
 * lone click selects the skill and tells the server, while a second quick click sends a shortcut
 * assignment for this slot instead. All slots in the scene share one highlight, so selecting one
 * resets the others first.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillShortcutSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image m_bg; // chinh la button
    [SerializeField] private Image m_bgDelay;
    /// <summary>
    /// Set on the first Update so the icon is loaded only once; cooldown refreshing starts on the
    /// frame after.
    /// </summary>
    private bool m_Iscreated = false;
    public TextMeshProUGUI NumberText;
    /// <summary>
    /// An id of -1 marks an empty slot: the icon and overlay are hidden, and a single click uses no
    /// skill.
    /// </summary>
    public int id;
    public int SlotIndex;
    public Image Icon;
    public SkillCharacter CharSkill;
    public float CoolDown;
    public float MaxCoolDown;

    // chinh sua cho double click
    private float lastClickTime;
    private const float doubleClickThreshold = 0.18f; // Ngưỡng thời gian để xác định double click
    /// <summary>
    /// Pending single-click wait; while non-null, a first click is still waiting to see whether a
    /// second one follows.
    /// </summary>
    private Coroutine clickRoutine;

    void Start()
    {
        if (CharSkill != null)
        {
            SkillDetail skillDetail = ModelManager.Instance.GetSkilDetail(CharSkill.SkillId, CharSkill.Point);

            // A last use time of zero counts as never used, so the skill starts ready with an
            // empty overlay; otherwise the cooldown is the time elapsed since that use.
            if (CharSkill.lastTimeUseThisSkill == 0)
                CoolDown = skillDetail.coolDown;
            else
                CoolDown = mSystem.currentTimeMillis() - CharSkill.lastTimeUseThisSkill;
            MaxCoolDown = skillDetail.coolDown;
            SetEffectCountDown();
        }
    }


    void Update()
    {
        if (m_Iscreated == false)
        {
            m_Iscreated = true;
            if (id != -1)
            {
                Icon.sprite = Utils.LoadImage(Rms.dataPath + "/skill_" + CharSkill.Template.iconId);
                m_bgDelay.sprite = Icon.sprite;
            }
            else
            {
                Icon.gameObject.SetActive(false);
                m_bgDelay.gameObject.SetActive(false);
            }
            return;
        }
        SetCoolDown();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // If a second click arrives while the first still waits, the wait is cancelled. Within the
        // threshold it becomes a double click; otherwise the first click's single action is
        // dropped and this click starts a new wait.
        if (clickRoutine != null)
        {
            // Dừng coroutine click đơn và xử lý double click
            StopCoroutine(clickRoutine);
            clickRoutine = null;

            if (Time.unscaledTime - lastClickTime <= doubleClickThreshold)
            {
                // Xử lý double click
                OnDoubleClick();
                return;
            }
        }

        // Ghi nhận thời gian click và bắt đầu coroutine chờ double click
        lastClickTime = Time.unscaledTime;
        clickRoutine = StartCoroutine(SingleClickDelay());
    }

    private IEnumerator SingleClickDelay()
    {
        // The single-click action runs only if no second click stopped this coroutine during the
        // wait.
        yield return new WaitForSeconds(doubleClickThreshold);

        // Nếu không double click, xử lý single click
        OnSingleClick();
        clickRoutine = null;
    }

    private void OnSingleClick()
    {
        UseSkill();
        Debug.Log($"OnSingleClick  detected on skill {id}");
    }

    private void OnDoubleClick()
    {
        SkillShortCutInfo skillShortCutInfo = new SkillShortCutInfo();
        skillShortCutInfo.SkillId = id;
        skillShortCutInfo.SelectIndex = SlotIndex;
        SenderPacket.Instance.SendSkillSetShortcut(skillShortCutInfo);
        Debug.Log($"Double click detected on skill {id}");
    }

    public void UseSkill()
    {
        // Only a filled slot whose cooldown has fully elapsed can be used.
        if (id != -1 && CoolDown >= MaxCoolDown)
        {
            // Clearing every slot before highlighting this one leaves exactly one slot
            // highlighted; the reverse order would clear this slot too.
            InactiveAll();
            Active();
            Character.Instance.Info.CSkill = this.CharSkill.Id;
            SenderPacket.Instance.Send_SELECT_SKILL(Character.Instance.Info.CSkill);
            // Listed skills with template type 3 send a no-target packet with a per-skill code and
            // return, and unlisted type 3 skills do nothing more; other types ask the player's
            // controller to pick a target.
            if (CharSkill.Template.type.Value == 3)
            {
                switch (CharSkill.SkillId)
                {
                    case SKILL.GIAM_TOC_DO:
                        SenderPacket.Instance.SendSkillNotFocus(0);
                        return;
                    case 8:
                        SenderPacket.Instance.SendSkillNotFocus(1);
                        return;
                    case 12:
                        SenderPacket.Instance.SendSkillNotFocus(8);
                        return;
                    case 13:
                        SenderPacket.Instance.SendSkillNotFocus(6);
                        return;
                    case 14:
                        SenderPacket.Instance.SendSkillNotFocus(7);
                        return;
                    case SKILL.BUFF_KHIEN_NANG_LUONG:
                        SenderPacket.Instance.SendSkillNotFocus(9);
                        return;
                    case SKILL.NANG_LUONG_KEP:
                        SenderPacket.Instance.SendSkillNotFocus(10);
                        return;

                    default:
                        break;
                }
            }
            else
            {
                var co = Character.Instance.Info.ObjectPlayer.GetComponent<CharacterController>();
                co.GetTarget(co.temhit, true);
            }
        }
    }

    public void Active()
    {
        m_bg.sprite = Resources.Load<Sprite>("Images/UI/Button/myTexture2dskill2-resources.assets-102");
    }

    public void Inactive()
    {
        m_bg.sprite = Resources.Load<Sprite>("Images/UI/Button/myTexture2dskill-resources.assets-544");
    }

    public void InactiveAll()
    {
        SkillShortcutSlot[] skillShortcutSlots = GameObject.FindObjectsOfType<SkillShortcutSlot>();
        foreach (var item in skillShortcutSlots)
        {
            item.Inactive();
        }
    }

    public void SetEffectCountDown()
    {
        // The fill is the remaining share of the cooldown. With MaxCoolDown 2000 and CoolDown 500
        // it is 1 - 0.25 = 0.75.
        m_bgDelay.fillAmount = 1 - CoolDown / MaxCoolDown;
    }

    public void SetCoolDown()
    {
        if (CharSkill != null)
        {
            CoolDown = mSystem.currentTimeMillis() - CharSkill.lastTimeUseThisSkill;

            // Once the elapsed time reaches the maximum it is clamped, so UseSkill's check passes
            // and the overlay stops being updated.
            if (CoolDown < MaxCoolDown)
            {
                SetEffectCountDown();
            }
            else
                CoolDown = MaxCoolDown;
        }
    }
}
