using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lottery window: picked numbers, gold or gem, prices and ticket type; the drawings' results and
/// the character's tickets.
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

    // A drawing and its result.
    public class LotteryResult
    {
        public string Ky { get; set; }
        public string KetQua { get; set; }
    }

    // A ticket of the character: its drawing, its numbers, its stake and winnings, when it was bought.
    public class LotteryLog
    {
        public string Ky { get; set; }
        public string SoMua { get; set; }
        public long Cuoc { get; set; }
        public long Thang { get; set; }
        public DateTime Date { get; set; }
        public string Soxo { get; set; }
    }

    public List<int> NumBuySelect = new List<int>();
    public CheckBoxBuyLottetyEnum CheckBoxByLotteryType;
    public List<long> EVENT_LOTTERY_PRICE_GOLD = new List<long>();
    public List<long> EVENT_LOTTERY_PRICE_GEM = new List<long>();
    public int ButtonBuyIndex;
    public int NpcId;
    public GameObject MainWindows;
    public GameObject AreaResult;
    public GameObject AreaMyLog;
    public GameObject Perfab_Result;
    public GameObject Perfab_MyLog;

    public void InactiveAllButton()
    {
        foreach (LotteryTabButton tab in FindObjectsOfType<LotteryTabButton>())
        {
            tab.Inactive();
        }
    }

    /// <summary>
    /// Opens the window of the NPC that keeps the lottery, with each ticket type's price in gold and
    /// in gems.
    /// </summary>
    public void Open(int npcId, List<long> gold, List<long> gem)
    {
        NpcId = npcId;
        EVENT_LOTTERY_PRICE_GOLD = gold;
        EVENT_LOTTERY_PRICE_GEM = gem;
        MainWindows.SetActive(true);
    }

    public void ShowResults(List<LotteryResult> results)
    {
        Utils.Rows(AreaResult, Perfab_Result, results, (LotterySlot slot, LotteryResult result) =>
        {
            slot.Ky.text = result.Ky;
            slot.KetQua.text = result.KetQua;
        });
    }

    public void ShowMyLogs(List<LotteryLog> logs)
    {
        Utils.Rows(AreaMyLog, Perfab_MyLog, logs, (LotteryMyLogSlot slot, LotteryLog log) =>
        {
            slot.Ky.text = log.Ky;
            slot.SoMua.text = log.SoMua;
            slot.Cuoc.text = Utils.DocSoGold(log.Cuoc);
            slot.Thang.text = Utils.DocSoGold(log.Thang);
            slot.Date.text = log.Date.ToString("dd-MM-yyyy");
            slot.Soxo.text = log.Soxo;
        });
    }
}
