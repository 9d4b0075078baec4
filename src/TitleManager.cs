using UnityEngine;

/// <summary>
/// The title list.
/// </summary>
public class TitleManager : MonoBehaviour
{
    private static TitleManager m_instance;

    public static TitleManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<TitleManager>()); }
    }

    public void CreateTitleList()
    {
    }
}
