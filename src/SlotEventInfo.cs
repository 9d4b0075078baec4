/*
 * Event list entry. A click highlights its label in yellow, turns the others dark green, closes
 * the event list, and asks the server to go to event map ID.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotEventInfo : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI Label;
    public int ID;
    public GameObject obj;

    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        InactiveAll();
        this.Active();
        InventoryManager.Instance.OpenEventList(false);
        SenderPacket.Instance.SendGoToEventMap(ID);
    }

    public void Active()
    {
        ColorUtility.TryParseHtmlString("#FCFF00", out Color activeColor);
        Label.color = activeColor;
    }

    public void Inactive()
    {
        ColorUtility.TryParseHtmlString("#004421", out Color inactiveColor);
        Label.color = inactiveColor;
    }

    public void InactiveAll()
    {
        // FindObjectsOfType skips inactive objects, so only visible entries are reset to the
        // inactive colour.
        SlotEventInfo[] slots = FindObjectsOfType<SlotEventInfo>();
        foreach (var slot in slots)
        {
            slot.Inactive();
        }
    }
}
