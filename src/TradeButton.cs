/*
 * Tab buttons for the trade screen: a click clears every TradeButton's label colour, turns this
 * one yellow, stores its tab index on TradeItemManager and sends a tab-open packet.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class TradeButton : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI Label;
    public int tabIndex;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clearing all, this one included, before Active leaves only this label yellow.
        InactiveAll();
        Active();
        TradeItemManager.Instance.TabIndex = tabIndex;

        SenderPacket.Instance.SendTradeTabOpen();
    }

    public void Active()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FCFF00", out color);

        Label.color = color;
    }

    public void Inactive()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FFFFFF", out color);

        Label.color = color;
    }

    public void InactiveAll()
    {
        // Buttons on inactive objects are not returned here, so they keep their colour.
        foreach(TradeButton b in FindObjectsOfType<TradeButton>())
        {
            b.Inactive();
        }
    }
}
