using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fusion panel: the items moved into its slots from the right bag, and the start of the fusion
/// that the server opened the panel for.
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
    public int FusionID;
    public List<GameObject> FusionSlots = new List<GameObject>();

    private CharacterBag m_bag;
    private readonly List<CharItem> m_items = new List<CharItem>();

    void Start()
    {
        m_bag = new CharacterBag(CharacretBagType.FUSION, InventoryManager.Instance.Panel_Fusion);
        m_bag.SetupSlot(FusionSlots);
    }

    public void AddItem()
    {
        if (m_items.Count < FusionSlots.Count)
        {
            Move(Item, true);
        }
    }

    public void RemoveItem()
    {
        if (m_items.Contains(Item_Remove))
        {
            Move(Item_Remove, false);
        }
    }

    public void RemoveAllItem()
    {
        m_items.ToList().ForEach(item => Move(item, false));
    }

    /// <summary>
    /// Starts the fusion with the items in the slots; with none it sends nothing.
    /// </summary>
    public void StartFusion()
    {
        if (m_items.Count > 0)
        {
            SenderPacket.Instance.SendFusionStart(FusionID, FusionSlots.Select(slot => slot.GetComponent<BaseSlot>()).ToList());
        }
    }

    // Moves an item between its place in the right bag and the next free fusion slot.
    private void Move(CharItem item, bool add)
    {
        Character.Instance.ShowInBag(Character.Instance.MainBag_Right, item, !add);
        if (add)
        {
            m_items.Add(item);
        }
        else
        {
            m_items.Remove(item);
        }
        CharItem[] items = new CharItem[FusionSlots.Count];
        m_items.CopyTo(items);
        m_bag.Setup(items);
    }
}
