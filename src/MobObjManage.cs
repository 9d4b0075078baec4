using TMPro;
using UnityEngine;

/// <summary>
/// The scene object of a monster: its name label, animation, body and head object.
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

    void Start()
    {
        anim = GetComponent<Animator>();
        rigi2D = GetComponentInParent<Rigidbody2D>();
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
