/*
 * OpenTopRank rebuilds the window from RankDetail, which must already be set, since a null
 * RankDetail throws. Utils.Rows destroys the old rows and adds one slot per entry. Then the panel
 * opens, plays its sound and is registered as open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top-rank window: one row for each ranked character, from RANK_INFO.
/// </summary>
public class TopRankManager : MonoBehaviour
{
    private static TopRankManager m_instance;

    public static TopRankManager Instance
    {
        // On first use it finds the scene's instance and keeps it.
        get { return m_instance ?? (m_instance = FindObjectOfType<TopRankManager>()); }
    }

    public class TopRankDetail
    {
        public List<TopRankRow> Ranks { get; set; } = new List<TopRankRow>();
    }

    // A ranked character: its place, name, level and what it is ranked by.
    public class TopRankRow
    {
        public int Place { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public string Info { get; set; }
    }

    public TopRankDetail RankDetail { get; set; }
    public PanelInfo Panel;
    public GameObject Area;
    public GameObject Perfab_Slot;

    public void OpenTopRank()
    {
        Utils.Rows(Area, Perfab_Slot, RankDetail.Ranks, (TopRankSlot slot, TopRankRow rank) =>
        {
            slot.Place = rank.Place;
            // For example, Place 1 and Name "Ace" give "#1 Ace", and Level 30 gives "Lv.30".
            slot.Descrtiption.text = "#" + rank.Place + " " + rank.Name;
            slot.Descrtiption2.text = rank.Info;
            slot.lv.text = "Lv." + rank.Level;
        });
        Panel.Open();
        SoundManager.Instance.PlayOpen();
        // The panel is added as its own one-element group of open panels.
        InventoryManager.Instance.ListOpenPanel.Add(new List<PanelInfo> { Panel });
    }
}
