/*
 * Handles one account function button. A click highlights it alone among all such buttons in the
 * scene and plays the click sound. It then opens the chat list or the friend list, or shows a
 * message box, depending on ButtonType.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotAccountInfo : MonoBehaviour, IPointerClickHandler 
{
    [SerializeField] private Image bg;
    public SlotSystemFunctionButtonType ButtonType;
   
    [System.Obsolete]
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clearing every button before highlighting this one leaves only this one active.
        InactiveAll();
        Active();
        SoundManager.Instance.PlayClick();

        switch (ButtonType)
        {
            case SlotSystemFunctionButtonType.MESSAGE:
                InventoryManager.Instance.OpenChatList(true);
                break;
            case SlotSystemFunctionButtonType.FRIEND:
                InventoryManager.Instance.OpenFriendList(true);
                break;
            case SlotSystemFunctionButtonType.CHANGE_PASSWORD:
                // This case only shows a message box; no password request is sent from here.
                DialogMsg.Instance.ShowMessageBox("Vui lòng truy cập trang chủ để đổi mật khẩu", true);
                break;
        }
    }
   
    void Start()
    {
    }

    void Awake()
    {
    }

    void Update()
    {

    }

    public void Active()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_function_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_function");
    }

    public void InactiveAll()
    {
        // The search covers every instance in the scene, including this one.
        SlotAccountInfo[] accountInfos = GameObject.FindObjectsOfType<SlotAccountInfo>();
        foreach (var item in accountInfos)
        {
            item.Inactive();
        }
    }

    [System.Obsolete]
    public void AcceptChangePassword()
    {
    }

    public enum SlotSystemFunctionButtonType
    {
        MESSAGE,
        FRIEND,
        CHANGE_PASSWORD
    }
}
