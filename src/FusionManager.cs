using UnityEngine;

/// <summary>
/// The fusion panel.
/// </summary>
public class FusionManager : MonoBehaviour
{
    private static FusionManager m_instance;

    public static FusionManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<FusionManager>()); }
    }

    public CharItem Item;
    public CharItem Item_Remove;

    public void AddItem()
    {
    }

    public void RemoveItem()
    {
    }

    public void RemoveAllItem()
    {
    }
}
