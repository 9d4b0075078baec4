/*
 * A lottery number tile that flips IsClick on each click and recolours its background. It adds or
 * removes Number in LotteryManager.Instance's NumBuySelect, so that collection mirrors the tiles
 * that are toggled on.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LotteryNum : MonoBehaviour
{
    [SerializeField] private Image bg;
    public TextMeshProUGUI Num;
    public bool IsClick;
    public int Number;

    // Start is called before the first frame update
    void Start()
    {
        // Resets only the flag here, leaving the colour and the manager's collection as they are.
        IsClick = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        IsClick = !IsClick;
        UpdateSlot();
    }

    public void UpdateSlot()
    {
        if (IsClick)
        {
            Active();
            LotteryManager.Instance.NumBuySelect.Add(Number);
        }
        else
        {
            Inactive();
            LotteryManager.Instance.NumBuySelect.Remove(Number);
        }
    }

    public void Active()
    {
        Color color;
        // The hex strings are fixed, valid colours, so the parse result is not checked.
        ColorUtility.TryParseHtmlString("#9D6363", out color);
        bg.color = color;
    }

    public void Inactive()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FFFFFF", out color);
        bg.color = color;
    }
}
