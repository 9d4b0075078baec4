using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Event list entry; clicking it highlights the entry, closes the event list and asks to enter the
/// event map with ID.
/// </summary>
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
        ColorUtility.TryParseHtmlString("#FCFF00", out Color M41_bat);
        Label.color = M41_bat;
    }

    public void Inactive()
    {
        ColorUtility.TryParseHtmlString("#004421", out Color M41_tat);
        Label.color = M41_tat;
    }

    public void InactiveAll()
    {
        // Only active entries are found, so rows not currently shown keep their color.
        SlotEventInfo[] arrButtonTabObj = FindObjectsOfType<SlotEventInfo>();
        foreach (var buttonTabObj in arrButtonTabObj)
        {
            buttonTabObj.Inactive();
        }
    }
}
