using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The player-to-player exchange window: the items the character gives (moved there from the bag
/// list), the partner's locked offer in the receive bag, and the lock, finish and cancel of the
/// exchange.
/// </summary>
public class ExChangeMgr : MonoBehaviour
{
    private static ExChangeMgr m_instance;

    public static ExChangeMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ExChangeMgr>()); }
    }

    public List<GameObject> GiveBagSlots = new List<GameObject>();
    public List<GameObject> RevBagSlots = new List<GameObject>();
    public TMP_InputField GoldInput;
    public TextMeshProUGUI RevGold;

    private CharacterBag m_giveBag;
    private readonly List<CharItem> m_giving = new List<CharItem>();

    void Start()
    {
        m_giveBag = new CharacterBag(CharacretBagType.EXCHANGE_LEFT_GIVE, InventoryManager.Instance.Panel_ExchangeRevBag);
        m_giveBag.SetupSlot(GiveBagSlots);
        Character.Instance.ExchangeRevBag.SetupSlot(RevBagSlots);
    }

    public void AddItemToExchaneGiveBag()
    {
        if (m_giving.Count < GiveBagSlots.Count)
        {
            Move(Character.Instance.ItemSelect, true);
        }
    }

    public void RemoveItemFromExchaneGiveBag()
    {
        if (m_giving.Contains(Character.Instance.ItemSelect))
        {
            Move(Character.Instance.ItemSelect, false);
        }
    }

    public void SetInactiveExchangeBagButton()
    {
        foreach (windowExchangeTabButton tab in FindObjectsOfType<windowExchangeTabButton>())
        {
            tab.Inactive();
        }
    }

    /// <summary>
    /// The exchange the server began: empty bags on both sides, beside the bag list.
    /// </summary>
    public void Begin(Guid exchangeId)
    {
        Character.Instance.CharInteract.ExchangeId = exchangeId;
        ShowOffer(0, new List<CharItem>());
        if (!Opened())
        {
            InventoryManager.Instance.OpenExchange(true);
        }
    }

    /// <summary>
    /// The partner's locked offer: its gold and its items.
    /// </summary>
    public void ShowOffer(int gold, List<CharItem> items)
    {
        RevGold.text = Utils.DocSoGold(gold);
        // A relogin's reset of the receive bag destroys these slots, which the bag is bound to; they
        // are made again in the partner's tab.
        for (int i = 0; i < RevBagSlots.Count; i++)
        {
            if (RevBagSlots[i] == null)
            {
                RevBagSlots[i] = Instantiate(GameObjectManager.Instance.PerfabMainBagSlot, RevGold.transform.parent);
                RevBagSlots[i].name = "Rev_" + i;
            }
        }
        CharItem[] offer = new CharItem[RevBagSlots.Count];
        for (int i = 0; i < items.Count && i < offer.Length; i++)
        {
            offer[i] = items[i];
            offer[i].Template = ModelManager.Instance.GetTemplateById(items[i].TemplateId);
            offer[i].Options = offer[i].Options ?? new List<ItemOptions>();
        }
        Character.Instance.ExchangeRevBag.Setup(offer);
    }

    /// <summary>
    /// Locks the character's offer with the gold typed; a gold that is not a number sends nothing.
    /// </summary>
    public void Lock()
    {
        if (int.TryParse(GoldInput.text.Trim(), out int gold))
        {
            SenderPacket.Instance.SendExchangeLock(gold, m_giving.Select(item => item.Id).ToList());
        }
    }

    public void Finish()
    {
        SenderPacket.Instance.SendExchangeFinish();
    }

    public void Cancel()
    {
        SenderPacket.Instance.SendExchangeCancel();
        End();
    }

    /// <summary>
    /// The exchange is over: the given items go back to the bag list and the window closes.
    /// </summary>
    public void End()
    {
        Character.Instance.CharInteract.ExchangeId = Guid.Empty;
        m_giving.ToList().ForEach(item => Move(item, false));
        if (Opened())
        {
            InventoryManager.Instance.OpenExchange(false);
        }
    }

    private bool Opened()
    {
        return InventoryManager.Instance.ListOpenPanel.Any(group => group.Contains(InventoryManager.Instance.Panel_ExchangeRevBag));
    }

    // Moves an item between the bag list, where it stands at its place, and the give bag.
    private void Move(CharItem item, bool give)
    {
        Character.Instance.ShowInBag(Character.Instance.ExchangeGiveBag, item, !give);
        if (give)
        {
            m_giving.Add(item);
        }
        else
        {
            m_giving.Remove(item);
        }
        CharItem[] giving = new CharItem[GiveBagSlots.Count];
        m_giving.CopyTo(giving);
        m_giveBag.Setup(giving);
    }
}
