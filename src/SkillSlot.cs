/*
 * Skill list slot. A click, limited to one every 0.4 s, highlights this slot yellow, resets every
 * other SkillSlot to white, and opens the player or disciple skill info popup at the slot's
 * position. The choice of popup depends on IsDiscipleSkill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillSlot : MonoBehaviour, IPointerClickHandler
{
    public SkillTemplateFull SkillTemplate;
    public Skill_Special SkillSpecial;
    public TextMeshProUGUI SkillName;
    public TextMeshProUGUI Description;
    public TextMeshProUGUI Level;
    public Image Icon;
    public SkillCharacter Info;
    [SerializeField] private Image m_bg;

    /*
     NORMAL = 0,
        HP = 1,
        MP = 2,
        DAMAGE = 3,
        DEFEND = 4,
        CRIT = 5,
        SPECIAL = 6
     */
    public SkilSlotType Type;
    public bool IsDiscipleSkill = false;

    private float lastClick;
    float interval = .4f;  // .4 seconds

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickItem();
    }

    public void ClickItem()
    {
        // lastClick is updated on every click, including ignored ones. Fast repeated clicks
        // therefore stay blocked until there is a 0.4 s pause.
        if (lastClick + interval <= Time.time)
        {
            active();

            float x = transform.position.x;
            float y = transform.position.y;
            // The disciple popup opens only when SkillTemplate is set. The player popup opens
            // either way.
            if (!IsDiscipleSkill)
                GameObjectManager.Instance.Popup_SkillInfo.GetComponent<SkillInfoPopub>().Show(this,
                    GameObjectManager.Instance.Popup_SkillInfo, x, y);
            else if (SkillTemplate != null)
                GameObjectManager.Instance.Popup_DiscipleSkillInfo.GetComponent<SkillInfoPopub>().Show(this,
                    GameObjectManager.Instance.Popup_DiscipleSkillInfo, x, y);
        }

        lastClick = Time.time;
    }

    public void inactiveAll()
    {
        // Scans the whole scene for active SkillSlot objects so that only one stays highlighted.
        var slots = FindObjectsOfType<SkillSlot>();
        foreach (var slot in slots)
            slot.inactive();
    }

    public void active()
    {
        inactiveAll();
        Color col;
        // The colour comes from a fixed hex string. On success col is pure yellow.
        ColorUtility.TryParseHtmlString("#FFFF00", out col);
        m_bg.color = col;
        AutoScrollBag autoScrollBag = GetComponentInParent<AutoScrollBag>();
        if (autoScrollBag != null)
        {
            autoScrollBag.HandleOnSelectChange(this.gameObject);
        }
    }

    public void inactive()
    {
        Color col;
        ColorUtility.TryParseHtmlString("#FFFFFF", out col);
        m_bg.color = col;
    }

    public enum SkilSlotType
    {
        NORMAL = 0,
        HP = 1,
        MP = 2,
        DAMAGE = 3,
        DEFEND = 4,
        CRIT = 5,
        SPECIAL = 6,
    }
}
