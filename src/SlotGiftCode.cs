using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SlotGiftCode : MonoBehaviour,IPointerClickHandler
{
    public TextMeshProUGUI Label;
    public TextMeshProUGUI Time;
    public GiftCodeInfo GiftCodeInfo;
    public GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // InactiveAll resets this label too, so Active must run after it to leave this label
        // highlighted.
        InactiveAll();
        Active();
       
        InventoryManager.Instance.OpenGiftCodeDetail(GiftCodeInfo);
    }

    public void Active()
    {
        Color newCol;
        // The literal is valid hex, so the ignored parse result always succeeds.
        ColorUtility.TryParseHtmlString("#FCFF00", out newCol);
        Label.color = newCol;
    }

    /// <summary>
    /// change label to inactive color.
    /// </summary>
    public void Inactive()
    {
        Color newCol;
        ColorUtility.TryParseHtmlString("#004421", out newCol);
        Label.color = newCol;
    }

    /// <summary>
    /// change all labels to inactive color.
    /// </summary>
    public void InactiveAll()
    {
        // Only active entries are found; hidden ones keep their last label color.
        SlotGiftCode[] AllList = GameObject.FindObjectsOfType<SlotGiftCode>();

        foreach (SlotGiftCode slotGifCode in AllList)
        {
            slotGifCode.Inactive();
        }
    }


}
