using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player-to-player exchange window.
/// </summary>
public class ExChangeMgr : MonoBehaviour
{
    private static ExChangeMgr m_instance;

    public static ExChangeMgr Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<ExChangeMgr>()); }
    }

    public List<GameObject> RevBagSlots = new List<GameObject>();

    public void AddItemToExchaneGiveBag()
    {
    }

    public void RemoveItemFromExchaneGiveBag()
    {
    }

    public void SetInactiveExchangeBagButton()
    {
    }

    public void Cancel()
    {
    }
}
