/*
 * A ticket-type button that, when clicked, checks that numbers are selected, builds a confirmation
 * message priced in gold or gems, records its index on the lottery manager, and opens a yes/no
 * dialog whose yes action confirms the purchase.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LotteryBuy : MonoBehaviour
{
    [SerializeField]
    private Image bg;
    public TextMeshProUGUI Label;
    public int Index;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        string content = "";
        // With no numbers chosen, a message box is shown and the manager's button index is left
        // unchanged.
        if (LotteryManager.Instance.NumBuySelect.Count == 0)
        {
            DialogMsg.Instance.ShowMessageBox("Bạn chưa chọn số để mua", true, TextAlignmentOptions.Center);
            return;
        }

        // If the checkbox type matches neither case, content stays empty and the dialog opens with
        // no text.
        switch (LotteryManager.Instance.CheckBoxByLotteryType)
        {
            // Giá mua vàng
            case LotteryManager.CheckBoxBuyLottetyEnum.Gold: 
                // The total is the per-ticket price at this button's Index times the count of
                // selected numbers; a price of 1000 with 3 numbers gives 3000, passed to
                // Utils.DocSo for display.
                content = "Bạn có chắc chắn muốn mua vé số " + string.Join(",", LotteryManager.Instance.NumBuySelect) + "\nGiá " + Utils.DocSo(LotteryManager.Instance.EVENT_LOTTERY_PRICE_GOLD[Index] * LotteryManager.Instance.NumBuySelect.Count) + " vàng?";
                break;
            // Giá mua Ngọc
            case LotteryManager.CheckBoxBuyLottetyEnum.Gem:
                content = "Bạn có chắc chắn muốn mua vé số " + string.Join(",", LotteryManager.Instance.NumBuySelect) + "\nGiá " + Utils.DocSo(LotteryManager.Instance.EVENT_LOTTERY_PRICE_GEM[Index] * LotteryManager.Instance.NumBuySelect.Count) + " ngọc?";
                break;
        }

        // Index của nút loại vé số
        LotteryManager.Instance.ButtonBuyIndex = Index;

        DialogMsg.Instance.ShowMessageBox(content, new System.Collections.Generic.List<ActionListenerInfo>()
                                                {
                                                new ActionListenerInfo{label = "Có", action = EnumIActionListener.EVENT_LOTTERY_BUY_COMFIRM},
                                                new ActionListenerInfo{label = "Không", action = EnumIActionListener.CLOSE_MSG_BOX}
                                                }, true, true, TextAlignmentOptions.Center);
    }
}
