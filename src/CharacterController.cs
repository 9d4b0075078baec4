using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game's controller of the local player (not Unity's CharacterController): it moves the body
/// from the arrow keys or the joystick, or to a target and then does what reaching it means (talk to
/// the NPC, attack the monster, stand on the item, select the player), sends the position as the
/// body moves, keeps the target panel and the HP/MP bars on what they show, and plays by itself while
/// auto is on.
/// </summary>
public class CharacterController : MonoBehaviour
{
    // A target is reached within the reach of a monster's melee attack; an item is stood on.
    private const float Reach = 1f;
    private const float ItemReach = 0.1f;
    // While the body moves its position is sent at most this often (seconds), and once more when it stops.
    private const float SendInterval = 0.2f;

    public CharacterBase characterBase;
    public bool CheckChangMap;
    public MonsterBase mobFocus;
    // The object that the last attack went to.
    public GameObject temhit;

    private Rigidbody2D m_body;
    private bool m_auto;
    private Transform m_goal;
    private float m_goalReach;
    private Action m_onReach;
    private Vector2 m_sentPosition;
    private float m_nextSend;
    private MonsterBase m_shownFocus;
    private HeadObjectInfo m_shownTarget;
    private long m_shownTargetHp;
    private long m_shownHp;
    private long m_shownMp;

    void Awake()
    {
        characterBase = GetComponent<CharacterBase>();
        m_body = GetComponentInParent<Rigidbody2D>();
    }

    void Start()
    {
        m_sentPosition = m_body.position;
        m_shownHp = Character.Instance.Info.HP;
        m_shownMp = Character.Instance.Info.MP;
        Character.Instance.ListSkillShortcut = Character.Instance.Info.ListSkillShortcut;
        GameCanvasManager.Instance.CreateSkillShortCut();
        GameCanvasManager.Instance.UpdateNamePanel(m_shownTarget = Character.Instance.SelectedTargetHeadObject);
        SenderPacket.Instance.GetCooldown();
    }

    void Update()
    {
        Model_CharInfo info = Character.Instance.Info;
        characterBase.HP = info.HP;
        if (info.HP != m_shownHp || info.MP != m_shownMp)
        {
            m_shownHp = info.HP;
            m_shownMp = info.MP;
            GameCanvasManager.Instance.UpdateHPMPBar();
        }
        ShowTarget();
        if (!characterBase.MapOk)
        {
            return;
        }

        Vector2 velocity = info.HP > 0 ? ReadInput() * info.Speed : Vector2.zero;
        if (velocity != Vector2.zero)
        {
            // The player's own move ends a walk to a target.
            m_goal = null;
        }
        else if (m_goal != null)
        {
            Vector2 gap = (Vector2)m_goal.position - m_body.position;
            if (gap.magnitude > m_goalReach)
            {
                // The last step ends on the target instead of passing it.
                velocity = gap.normalized * Mathf.Min(info.Speed, (gap.magnitude - m_goalReach / 2) / Time.fixedDeltaTime);
            }
            else
            {
                Action reached = m_onReach;
                m_goal = null;
                Stop();
                SendPosition(true);
                if (reached != null)
                {
                    reached();
                }
                return;
            }
        }
        else if (m_auto)
        {
            AutoAttack();
        }

        m_body.velocity = velocity;
        characterBase.H = info.Speed > 0 ? velocity.x / info.Speed : 0;
        characterBase.V = info.Speed > 0 ? velocity.y / info.Speed : 0;
        SendPosition(velocity == Vector2.zero);
    }

    /// <summary>
    /// Moves the player's body to the position the server holds.
    /// </summary>
    public void SetPosition()
    {
        Model_CharInfo info = Character.Instance.Info;
        Transform body = characterBase.rigi2D != null ? characterBase.rigi2D.transform : transform;
        body.position = new Vector2(info.X, info.Y);
    }

    public void SetAuto(bool auto)
    {
        m_auto = auto;
    }

    public void clearFocus()
    {
        if (mobFocus != null && mobFocus.ObjManage != null && Character.Instance.SelectedTargetHeadObject == mobFocus.ObjManage.HeadObject)
        {
            Character.Instance.SelectedTargetHeadObject = null;
        }
        mobFocus = null;
    }

    public void gotoNpc(NpcObjManage npc)
    {
        GoTo(npc.transform, Reach, () =>
        {
            Character.Instance.SelectedNpcId = npc.npcinfo.Id;
            SenderPacket.Instance.SendNpcTalk(npc.npcinfo.Id);
        });
    }

    public void GotoMob(MobObjManage mob)
    {
        GoTo(mob.transform, Reach, () => Attack(mob.HeadObject));
    }

    // Standing on the item is what picks it up: the server sees the position.
    public void GotoDropItem(DropItem item)
    {
        GoTo(item.transform, ItemReach, null);
    }

    public void DoubleClickToSpawn(CharacterSpawnController spawn)
    {
        // The player's own head has no spawn controller: there is no one to go to.
        if (spawn == null)
        {
            return;
        }
        GoTo(spawn.transform, Reach, () =>
        {
            Character.Instance.SelectedCharId = spawn.info.Id;
            Character.Instance.SelectedTargetHeadObject = spawn.characterBase.HeadObject;
            InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>().Select(spawn.info.Id, spawn.info.Name);
        });
    }

    /// <summary>
    /// Focuses the target that an attack needs, goes to it and attacks it: the selected target, else the
    /// given object, else a monster of the zone. Only a skill (isSkill) is aimed at another player.
    /// </summary>
    public void GetTarget(GameObject target, bool isSkill)
    {
        HeadObjectInfo selected = Character.Instance.SelectedTargetHeadObject;
        HeadObjectInfo head = CanAttack(selected, isSkill) ? selected : FindAttackTarget(target, isSkill);
        if (head != null)
        {
            Character.Instance.SelectedTargetHeadObject = head;
            GoTo(head.MainObject.transform, Reach, () => Attack(head));
        }
    }

    private HeadObjectInfo FindAttackTarget(GameObject target, bool isSkill)
    {
        HeadObjectInfo head = target != null ? target.GetComponentInChildren<HeadObjectInfo>() : null;
        if (!CanAttack(head, isSkill))
        {
            head = Character.Instance.SelectedTargetHeadObject;
        }
        if (!CanAttack(head, isSkill))
        {
            GameCanvasManager.Instance.FindTargetMob();
            head = Character.Instance.SelectedTargetHeadObject;
        }
        return CanAttack(head, isSkill) ? head : null;
    }

    private static bool CanAttack(HeadObjectInfo head, bool isSkill)
    {
        if (head == null)
        {
            return false;
        }
        if (head.MobInfo != null)
        {
            return head.MobInfo.Hp > 0;
        }
        if (head.BossInfo != null)
        {
            return head.BossInfo.HP > 0;
        }
        return isSkill && head.CharInfo != null && head.CharInfo.Id != Character.Instance.Info.Id;
    }

    // A monster by its id, a boss or another player by theirs; the selected skill counts as used now.
    private void Attack(HeadObjectInfo head)
    {
        temhit = head.MainObject;
        if (head.MobInfo != null)
        {
            SenderPacket.Instance.SendAttack_Mob(head.MobInfo.Id);
        }
        else
        {
            SenderPacket.Instance.SendAttack_Player((head.BossInfo ?? head.CharInfo).Id);
        }
        SkillCharacter skill = Character.Instance.Skills.FirstOrDefault(s => s.Id == Character.Instance.Info.CSkill);
        if (skill != null)
        {
            skill.lastTimeUseThisSkill = mSystem.currentTimeMillis();
        }
    }

    // Auto play: the first ready skill of the shortcut bar on the focused monster, else the last or
    // the selected target, else a monster of the zone.
    private void AutoAttack()
    {
        SkillCharacter skill = GameCanvasManager.Instance.getSkillShortcut();
        if (skill == null)
        {
            return;
        }
        HeadObjectInfo head = FindAttackTarget(mobFocus != null && mobFocus.ObjectMob != null ? mobFocus.ObjectMob : temhit, false);
        if (head == null)
        {
            return;
        }
        Character.Instance.Info.CSkill = skill.Id;
        SenderPacket.Instance.Send_SELECT_SKILL(skill.Id);
        Character.Instance.SelectedTargetHeadObject = head;
        GoTo(head.MainObject.transform, Reach, () => Attack(head));
    }

    private void GoTo(Transform goal, float reach, Action onReach)
    {
        m_goal = goal;
        m_goalReach = reach;
        m_onReach = onReach;
    }

    private void Stop()
    {
        m_body.velocity = Vector2.zero;
        characterBase.H = 0;
        characterBase.V = 0;
    }

    // The arrow keys, else the joystick; nothing while a window or a dialog takes the keys, and no key
    // while an input field is selected.
    private Vector2 ReadInput()
    {
        if (!GameCanvasManager.Instance.IsFreeUI() || DialogMsg.Instance.DialogPanel.activeSelf)
        {
            return Vector2.zero;
        }
        GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        if (selected == null || selected.GetComponent<TMP_InputField>() == null)
        {
            Vector2 keys = new Vector2(Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow), Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow));
            if (keys != Vector2.zero)
            {
                return keys;
            }
        }
        FixedJoystick joystick = GameObjectManager.Instance.Joystick;
        return joystick == null ? Vector2.zero : new Vector2(joystick.Horizontal, joystick.Vertical);
    }

    private static int Key(KeyCode key)
    {
        return Input.GetKey(key) ? 1 : 0;
    }

    // The position goes to the server, and into the character's info for what measures from it.
    private void SendPosition(bool stopped)
    {
        Vector2 position = m_body.position;
        Character.Instance.Info.X = position.x;
        Character.Instance.Info.Y = position.y;
        if (Vector2.Distance(position, m_sentPosition) < 0.01f || (!stopped && Time.time < m_nextSend))
        {
            return;
        }
        m_sentPosition = position;
        m_nextSend = Time.time + SendInterval;
        SenderPacket.Instance.CharMove(position.x, position.y);
    }

    // The server's focus becomes the selection once; the panel follows the selection and its HP.
    private void ShowTarget()
    {
        if (mobFocus != m_shownFocus)
        {
            m_shownFocus = mobFocus;
            if (mobFocus != null && mobFocus.ObjManage != null)
            {
                Character.Instance.SelectedTargetHeadObject = mobFocus.ObjManage.HeadObject;
            }
        }
        HeadObjectInfo target = Character.Instance.SelectedTargetHeadObject;
        long hp = target != null && target.MobInfo != null ? target.MobInfo.Hp : 0;
        if (target != m_shownTarget || hp != m_shownTargetHp)
        {
            m_shownTarget = target;
            m_shownTargetHp = hp;
            GameCanvasManager.Instance.UpdateNamePanel(target);
        }
    }
}
