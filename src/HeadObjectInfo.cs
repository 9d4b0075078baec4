/*
 * Drives the overhead display of one map entity (name label, title, HP bar and pointer arrow)
 * according to its Type and whichever info field is set. Start hides everything except a mob's HP
 * bar and sets up the title. Each frame, characters get their name shown and their labels kept
 * facing the right way, while mobs get their HP bar refreshed and labels flipped. ShowHeadObject
 * lets outside code toggle the display, and UpdateHPBar writes to the Stat only when HP has
 * changed since the last write.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class HeadObjectInfo : MonoBehaviour
{
    public enum HeadObjectInfoType
    {
        PLAYER,
        BOSS,
        NPC,
        MOB,
        DROP_ITEM,
        ENEMY,
        PET

    } // end enum

    /// <summary>
    /// These hold the last HP written to the bar for each kind of owner; UpdateHPBar compares
    /// against them to skip repeated writes.
    /// </summary>
    private long m_lastHpMob;
    private long m_lastHpChar;
    private long m_lastHpBoss;
    public GameObject Object;
    public GameObject MainObject;
    public GameObject HeadArrow;
    public GameObject HP_Bar;
    public GameObject Object_Name;
    public GameObject Object_Title;
    public TextMeshProUGUI LabelName;
    public TextMeshProUGUI TitleName;
    public HeadObjectInfoType Type;
    public Stat HP;
    public NpcInfo NpcInfo;
    public MonsterBase MobInfo;
    public Model_CharInfo CharInfo;
    public Model_CharInfo BossInfo;
    public ItemMap ItemMap;
    public TitleEffectControl TitleEffect;

    void Start()
    {
        Object_Name.SetActive(false);

        if (Type == HeadObjectInfoType.MOB && HP_Bar != null)
            HP_Bar.SetActive(true);

        else if (HP_Bar != null)
            HP_Bar.SetActive(false);

        HeadArrow.SetActive(false);
        updateCharTitle();
    }

    void Update()
    {
        if (CharInfo != null)
        {
            if (CharInfo.Id != Character.Instance.Info.Id)
            {
                // For another character, the name is switched on the first frame it is found
                // hidden, and the HP bar is hidden at the same time.
                if (!Object_Name.gameObject.activeSelf)
                {
                    Object_Name.SetActive(true);
                    HP_Bar.SetActive(false);
                }

                UpdateScale();
                HeadArrow.SetActive(false);
            }
            else
            {
                UpdateScale();

                // The local player's arrow is forced off only for the PLAYER type; other types
                // keep whatever ShowHeadObject set.
                if (Type == HeadObjectInfoType.PLAYER)
                    HeadArrow.SetActive(false);
            }
        }

        if (Type == HeadObjectInfoType.MOB && MobInfo != null)
        {
            UpdateHPBar(Type);
            UpdateScale();
        }
    }

    public void UpdateHPBar(HeadObjectInfoType type)
    {
        switch (type)
        {
            // PLAYER covers both characters and bosses: CharInfo takes priority when set, and
            // BossInfo is used only when CharInfo is null.
            case HeadObjectInfoType.PLAYER:
                if (CharInfo != null)
                {
                    if (m_lastHpChar != CharInfo.HP)
                    {
                        // An HPFull of 0 falls back to the current HP, so HP 500 with HPFull 0
                        // shows a full bar of 500/500.
                        var maxHp = CharInfo.HPFull == 0 ? CharInfo.HP : CharInfo.HPFull;
                        m_lastHpChar = CharInfo.HP;
                        HP.MyMaxValue = maxHp;
                        HP.MyCurrentValue = CharInfo.HP;
                    }
                }
                else if (BossInfo != null && m_lastHpBoss != BossInfo.HP)
                {
                    var maxHpBoss = BossInfo.HPFull == 0 ? BossInfo.HP : BossInfo.HPFull;
                    m_lastHpBoss = BossInfo.HP;
                    HP.MyMaxValue = maxHpBoss;
                    HP.MyCurrentValue = BossInfo.HP;
                }

                break;

            case HeadObjectInfoType.MOB:
                // MobInfo must be set before this case runs; Update checks it before calling.
                if (m_lastHpMob != MobInfo.Hp)
                {
                    m_lastHpMob = MobInfo.Hp;
                    HP.MyMaxValue = MobInfo.HpFull;
                    HP.MyCurrentValue = MobInfo.Hp;
                }

                break;
        }
    }

    public void ShowHeadObject(bool IsShow)
    {
        // For characters, the root object is always kept active and only the arrow follows IsShow.
        // For other entities, the arrow, HP bar, name and title all follow it.
        if (CharInfo != null)
        {
            Object.SetActive(true);
            HeadArrow.SetActive(IsShow);
        }
        else
        {
            HeadArrow.SetActive(IsShow);
            if (HP_Bar != null)
                HP_Bar.SetActive(IsShow);

            if (Object_Name != null)
                Object_Name.SetActive(IsShow);

            if (Object_Title != null)
                Object_Title.SetActive(IsShow);
        }
    }

    public void updateCharTitle()
    {
        if (Type == HeadObjectInfoType.PLAYER)
        {
            if (CharInfo == null)
            {
                Object_Title.SetActive(false);
                return;
            }

            // Only the first title flagged IsUse is displayed; when none is flagged, the title
            // object is hidden.
            var _currentTitle = CharInfo.Titles.Where(t => t.IsUse).FirstOrDefault();


            if (_currentTitle != null)
            {
                var _titleTemplate = ModelManager.Instance.AllItemTemplate.ListTitle
                    .Where(p => p.ID == _currentTitle.TitleID).FirstOrDefault();

                TitleName.gameObject.SetActive(false);
                Object_Title.SetActive(true);
                TitleName.gameObject.SetActive(true);

                // For the local player, the root object is moved to an anchored y of 11 while a
                // title is shown.
                if (CharInfo.Id == Character.Instance.Info.Id)
                {
                    var rect = Object.GetComponent<RectTransform>();
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 11);
                }

                if (TitleEffect != null)
                    TitleEffect.SetInfo(_currentTitle);
            }
            else
            {
                Object_Title.SetActive(false);
            }
        }
    }

    public void UpdateScale()
    {
        if (MainObject != null)
        {
            if (Object_Title != null && Object_Title.gameObject.activeSelf)
            {
                // Labels take an x scale of -1 only when MainObject's x scale is exactly -1; any
                // other value, including other negatives, gives 1. The two-argument Vector3 also
                // sets the z scale to 0.
                if (MainObject.transform.localScale.x == -1)
                {
                    TitleName.transform.localScale =
                        new Vector3(-1, TitleName.transform.localScale.y);
                }
                else
                {
                    TitleName.transform.localScale =
                        new Vector3(1, TitleName.transform.localScale.y);
                }
            }

            if (Object_Name.gameObject.activeSelf)
            {
                if (MainObject.transform.localScale.x == -1)
                {
                    LabelName.transform.localScale =
                        new Vector3(-1, LabelName.transform.localScale.y);
                }
                else
                {
                    LabelName.transform.localScale =
                        new Vector3(1, LabelName.transform.localScale.y);
                }
            }
        }
    }
}
