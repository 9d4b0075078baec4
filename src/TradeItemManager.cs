using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The consignment market.
/// </summary>
public class TradeItemManager : MonoBehaviour
{
    private static TradeItemManager m_instance;

    public static TradeItemManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<TradeItemManager>()); }
    }

    public int TabIndex;
    public CharItem Item;
    public CharItem ItemRemove;

    public void OpenShop(int shopId, int currencyType, List<TradeItemInfo> items)
    {
    }
}
