using UnityEngine;

/// <summary>
/// The daily sign-in (encounter gift) window.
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

    public void Show(bool isShow)
    {
    }

    public void CreateList()
    {
    }
}
