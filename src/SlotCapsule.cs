/*
 * Destination entry in the capsule list. A click turns its label yellow and every other entry's
 * label dark green. It then closes the capsule and inventory windows and asks the server to move
 * to the map held in action.param.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class SlotCapsule : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI Label;
    public ActionListenerInfo action;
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
        // The param is turned into a string and parsed with int.Parse, which throws on a
        // non-numeric value. By then the windows have already been closed.
        SenderPacket.Instance.SendMapGoto(int.Parse(action.param.ToString()), false);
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
        SlotCapsule[] slots = FindObjectsOfType<SlotCapsule>();
        foreach (var slot in slots)
        {
            slot.Inactive();
        }
    }

}
