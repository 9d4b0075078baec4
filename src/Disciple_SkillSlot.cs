/*
 * Skill slot in the disciple screen that highlights itself when clicked. It first resets the
 * background of every skill slot in the scene, then sets its own to the active sprite and plays a
 * click sound. The icon, level and description fields are not used by the code shown here.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class Disciple_SkillSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private UnityEngine.UI.Image bg;
    public GameObject obj_NoSkill;
    public GameObject obj_HaveSkill;
    public UnityEngine.UI.Image Icon;
    public int Place;
    public TextMeshProUGUI Descrtiption;
    public TextMeshProUGUI Descrtiption_NoSkill;
    public TextMeshProUGUI lv;
    void Start()
    {

    }

    void Update()
    {

    }


    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Resetting every slot before activating this one leaves only this slot highlighted among
        // the active slots.
        SetInactiveSkillSlot();
        this.Active();
        SoundManager.Instance.PlayClick();
    }

    public void Active()
    {
        // The sprite is loaded from Resources on each call, and Resources.Load returns null if the
        // path is missing.
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg");
    }

    public void SetInactiveSkillSlot()
    {
        Disciple_SkillSlot[] slots = FindObjectsOfType<Disciple_SkillSlot>();
        foreach (var slot in slots)
        {
            slot.Inactive();
        }
    }

}
