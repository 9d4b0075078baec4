using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The active-reward rows an NPC offers: each asks for a number of an item, and can be claimed once
/// the bag holds them.
/// </summary>
public class ActiveMgr : MonoBehaviour
{
    private static ActiveMgr m_instance;

    public static ActiveMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ActiveMgr>()); }
    }

    public class ActiveRow
    {
        public int TemplateID { get; set; }
        public int Count { get; set; }
    }

    public GameObject MainWindows;
    public GameObject Area;
    public GameObject Perfab_Row;

    private List<ActiveRow> m_rows = new List<ActiveRow>();
    private List<GameObject> m_views = new List<GameObject>();

    /// <summary>
    /// The rows of the active award the server opened; claiming a row sends its index.
    /// </summary>
    public void Open(int activeId, List<ActiveRow> rows)
    {
        m_views.ForEach(Destroy);
        m_rows = rows;
        m_views = rows.Select((row, i) =>
        {
            GameObject view = Instantiate(Perfab_Row, Area.transform);
            view.GetComponentInChildren<Button>(true).onClick.AddListener(() => SenderPacket.Instance.SendActiveGetAward(activeId, i));
            return view;
        }).ToList();
        UpdateRows();
        MainWindows.SetActive(true);
    }

    // Each row shows what the bag holds of what it asks; its claim opens once the bag holds enough.
    public void UpdateRows()
    {
        for (int i = 0; i < m_views.Count; i++)
        {
            ActiveRow row = m_rows[i];
            int have = Character.Instance.MainBag_Left.GetItemByTemplateID(row.TemplateID).Sum(item => item.Count);
            m_views[i].GetComponentInChildren<TextMeshProUGUI>(true).text = ModelManager.Instance.GetTemplateById(row.TemplateID).name + " " + have + "/" + row.Count;
            m_views[i].GetComponentInChildren<Button>(true).interactable = have >= row.Count;
        }
    }
}
