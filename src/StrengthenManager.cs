using UnityEngine;

/// <summary>
/// The strengthen, hole and mosaic panels.
/// </summary>
public class StrengthenManager : MonoBehaviour
{
    private static StrengthenManager m_instance;

    public static StrengthenManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<StrengthenManager>()); }
    }

    public enum StrengThenBagOpenType
    {
    }

    public CharItem Item;
    public CharItem Item_Remove;

    public void AddItem()
    {
    }

    public void RemoveItem()
    {
    }
}
