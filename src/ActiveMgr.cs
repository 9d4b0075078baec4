using UnityEngine;

/// <summary>
/// The active-reward rows.
/// </summary>
public class ActiveMgr : MonoBehaviour
{
    private static ActiveMgr m_instance;

    public static ActiveMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ActiveMgr>()); }
    }

    public void UpdateRows()
    {
    }
}
