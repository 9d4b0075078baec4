using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lottery window: picked numbers, gold or gem, prices and ticket type.
/// </summary>
public class LotteryManager : MonoBehaviour
{
    private static LotteryManager m_instance;

    public static LotteryManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<LotteryManager>()); }
    }

    public enum CheckBoxBuyLottetyEnum
    {
        Gold = 0,
        Gem = 1
    }

    public List<int> NumBuySelect = new List<int>();
    public CheckBoxBuyLottetyEnum CheckBoxByLotteryType;
    public List<long> EVENT_LOTTERY_PRICE_GOLD = new List<long>();
    public List<long> EVENT_LOTTERY_PRICE_GEM = new List<long>();
    public int ButtonBuyIndex;
    public int NpcId;

    public void InactiveAllButton()
    {
    }
}
