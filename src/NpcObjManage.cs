/*
 * Controls one NPC's scene object. Start takes the Animator and picks out the child Spine
 * animations named effectDown and effectUp. npcinfo must be set before Start runs, since Start
 * reads npcinfo.Npc, and an NPC whose avatar is Effect-BBQ-Chicken starts in state 0.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;

public class NpcObjManage : MonoBehaviour
{
    public TextMeshProUGUI NpcName;
    public NpcInfo npcinfo;
    public SkeletonAnimation effectUp, effectDown;
    public MagicTreeClick MagicTree;
    public GameObject Canvas;
    
    public SkeletonMecanim MySkeletonMecanim;
    public HeadObjectInfo HeadObject;
    public Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        SkeletonAnimation[] Animations = GetComponentsInChildren<SkeletonAnimation>();
        foreach (SkeletonAnimation item in Animations)
        {
            if (item.name == "effectDown")
            {
                effectDown = item;
            }
            else if (item.name == "effectUp")
            {
                effectUp = item;
            }
        }
        if(npcinfo.Npc.Avatar == "Effect-BBQ-Chicken")
            SetAnimDuiGa(0);
    }
    /// <summary>
    /// Type 0 turns ChuaChin on and DaChin off, and type 1 does the reverse; any other value
    /// changes nothing.
    /// </summary>
    public void SetAnimDuiGa(int type) // 0: ga con, 1: ga chin
    {
        switch (type)
        {
            case 0:
                AnimSetBool("ChuaChin", true);
                AnimSetBool("DaChin", false);
                break;
            case 1:
                AnimSetBool("ChuaChin", false);
                AnimSetBool("DaChin", true);
                break;
        }
    }
    public void SetName(string Name)
    {
        NpcName.text = Name;
    }
    /// <summary>
    /// Any exception from SetBool, such as when there is no Animator, is caught and only logged
    /// with the parameter name.
    /// </summary>
    public void AnimSetBool(string NameBool,bool value)
    {
        try
        {
            anim.SetBool(NameBool, value);
        }
        catch
        {
            Debug.Log("EX: AnimSetBool " + NameBool);
        } 
    }    
    /// <summary>
    /// Each effect is toggled only if a child with its name was found at Start.
    /// </summary>
    public void SetEffectQuest(bool ShowEffect)
    {
        if (effectUp != null)
            effectUp.gameObject.SetActive(ShowEffect);
        if (effectDown != null)
            effectDown.gameObject.SetActive(ShowEffect);
    }
}
