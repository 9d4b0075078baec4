using System;
using Spine.Unity;
using TMPro;
using UnityEngine;

/// <summary>
/// The scene object of a monster: its name label, animation, body and head object. The body goes to
/// the position the server gives and, where the server asks (Checksync), reports where it stands once
/// there; a dead monster is hidden until it lives again.
/// </summary>
public class MobObjManage : MonoBehaviour
{
    public TextMeshProUGUI MobName;
    public GameObject EffectQuest;
    public HeadObjectInfo HeadObject;
    public MonsterBase Mobinfo;
    public Animator anim;
    public Rigidbody2D rigi2D;
    public string SkillName;

    private SkeletonMecanim m_skeleton;

    void Start()
    {
        anim = GetComponent<Animator>();
        rigi2D = GetComponentInParent<Rigidbody2D>();
        m_skeleton = GetComponent<SkeletonMecanim>();
    }

    void Update()
    {
        if (Mobinfo == null)
        {
            return;
        }
        // A pending animation fires once.
        if (!string.IsNullOrEmpty(SkillName))
        {
            anim.SetTrigger(SkillName);
            SkillName = "";
        }
        // A monster that lives again shows once its delay (timeDelayDie) is over.
        bool alive = Mobinfo.Hp > 0 && DateTime.Now >= Mobinfo.timeDelayDie;
        if (m_skeleton.enabled != alive)
        {
            m_skeleton.enabled = alive;
            MobName.gameObject.SetActive(alive);
            HeadObject.gameObject.SetActive(alive);
        }
        if (Mobinfo.IsDontMove)
        {
            return;
        }
        Vector2 goal = new Vector2(Mobinfo.X, Mobinfo.Y);
        rigi2D.position = Vector3.MoveTowards(rigi2D.position, goal, Mobinfo.Speed * Time.deltaTime);
        if (Mobinfo.Checksync && rigi2D.position == goal)
        {
            Mobinfo.Checksync = false;
            SenderPacket.Instance.SendSyncPosMob(Mobinfo.Id, rigi2D.position.x, rigi2D.position.y);
        }
    }

    public void SetName(string Name)
    {
        MobName.text = Name;
    }

    public void SetEffectQuest(bool ShowEffect)
    {
        if (EffectQuest != null)
        {
            EffectQuest.SetActive(ShowEffect);
        }
    }
}
