using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The strengthen, hole and mosaic panels: the equipment, the stone and the charm moved into the open
/// panel's three slots from the right bag, and the start of the work.
/// </summary>
public class StrengthenManager : MonoBehaviour
{
    private static StrengthenManager m_instance;

    public static StrengthenManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<StrengthenManager>()); }
    }

    /// <summary>
    /// The open panel, which the start request names.
    /// </summary>
    public enum StrengThenBagOpenType
    {
        STRENGTHEN,
        HOLE,
        MOSAIC,
    }

    public CharItem Item;
    public CharItem Item_Remove;

    private readonly CharItem[] m_items = new CharItem[3];
    private CharacterBag[] m_bags;
    private StrengThenBagOpenType m_openType;

    void Start()
    {
        InventoryManager inventory = InventoryManager.Instance;
        m_bags = new[] { inventory.Panel_Strengthen, inventory.Panel_Hole, inventory.Panel_MosaicBag }
            .Select(panel => new CharacterBag(CharacretBagType.STRENGTHEN, panel)).ToArray();
        foreach (CharacterBag bag in m_bags)
        {
            bag.Setup(new CharItem[m_items.Length]);
        }
    }

    /// <summary>
    /// Opens the panel of this kind beside the right bag, its slots emptied.
    /// </summary>
    public void Open(StrengThenBagOpenType type)
    {
        for (int place = 0; place < m_items.Length; place++)
        {
            Put(place, null);
        }
        m_openType = type;
        switch (type)
        {
            case StrengThenBagOpenType.STRENGTHEN:
                InventoryManager.Instance.OpenStrengthen(true);
                break;
            case StrengThenBagOpenType.HOLE:
                InventoryManager.Instance.OpenHoleBag(true);
                break;
            case StrengThenBagOpenType.MOSAIC:
                InventoryManager.Instance.OpenMosaicBag(true);
                break;
        }
    }

    /// <summary>
    /// Equipment takes the first slot; the first other item is the stone, a second one the charm.
    /// </summary>
    public void AddItem()
    {
        Put(Item.IsEquip ? 0 : (m_items[1] == null ? 1 : 2), Item);
    }

    public void RemoveItem()
    {
        int place = Array.IndexOf(m_items, Item_Remove);
        if (place >= 0)
        {
            Put(place, null);
        }
    }

    /// <summary>
    /// Starts the work on the equipment with the stone and the charm (-1 for none); with no
    /// equipment it sends nothing.
    /// </summary>
    public void StartStrengthen()
    {
        if (m_items[0] != null)
        {
            SenderPacket.Instance.SendStrengthenItem(m_items[0].Id, m_items[1]?.Id ?? -1, m_items[2]?.Id ?? -1, m_openType);
        }
    }

    // Puts an item into a slot, out of the right bag; the one it replaces goes back there.
    private void Put(int place, CharItem item)
    {
        if (m_items[place] != null)
        {
            Character.Instance.ShowInBag(Character.Instance.MainBag_Right, m_items[place], true);
        }
        if (item != null)
        {
            Character.Instance.ShowInBag(Character.Instance.MainBag_Right, item, false);
        }
        m_items[place] = item;
        m_bags[(int)m_openType].Setup(m_items.ToArray());
    }
}
