/*
 * Zone picker entry. A click highlights its label, closes the capsule and inventory windows, and
 * shows the loading overlay. It then sends a zone change request for ID and closes the zone list.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class SlotChangeZone : MonoBehaviour, IPointerClickHandler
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
        InventoryManager.Instance.CloseCapsule();
        InventoryManager.Instance.OpenInventory(false);
        // The loading overlay is shown before the request is sent, and nothing in this class hides
        // it again.
        GameCanvasManager.Instance.ShowLoading();
        SenderPacket.Instance.SendGotoZone(ID);
        InventoryManager.Instance.OpenChangeZone(false);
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
        // Only active SlotChangeZone objects are found, so entries on disabled objects keep their
        // old colour.
        SlotChangeZone[] slots = FindObjectsOfType<SlotChangeZone>();
        foreach (var slot in slots)
        {
            slot.Inactive();
        }
    }
}
