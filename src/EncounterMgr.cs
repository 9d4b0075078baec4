using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The daily sign-in (encounter gift) window: one EncounterItemRow a day with its rewards, and how
/// many days the player has signed in.
/// </summary>
public class EncounterMgr : MonoBehaviour
{
    private static EncounterMgr m_instance;

    public static EncounterMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<EncounterMgr>()); }
    }

    public GameObject MainWindows;
    public int Sign_num;
    public GameObject Area;
    public GameObject Perfab_Row;
    public TextMeshProUGUI TxtSigned;

    private List<EncounterItemRow> m_rows = new List<EncounterItemRow>();

    public void Show(bool isShow)
    {
        MainWindows.SetActive(isShow);
    }

    // The sign-in shows when its days come, so a new day's claim is seen.
    public void CreateList()
    {
        Show(true);
        m_rows.ForEach(row => Destroy(row.gameObject));
        m_rows = ModelManager.Instance.AllItemTemplate.GiftEncounterList.Select((encounter, i) =>
        {
            EncounterItemRow row = Instantiate(Perfab_Row, Area.transform).GetComponent<EncounterItemRow>();
            row.Encounter = encounter;
            row.RownIndex = i;
            row.CreateSlot(i);
            row.Items.ForEach(slot => slot.UpdateCount(ref row.CanGetAward));
            return row;
        }).ToList();
        TxtSigned.text = "Đã điểm danh: " + Sign_num + " ngày";
    }
}
