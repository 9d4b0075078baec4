using UnityEngine;

/// <summary>
/// The top-rank window.
/// </summary>
public class TopRankManager : MonoBehaviour
{
    private static TopRankManager m_instance;

    public static TopRankManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<TopRankManager>()); }
    }

    public class TopRankDetail
    {
    }

    public TopRankDetail RankDetail { get; set; }

    public void OpenTopRank()
    {
    }
}
