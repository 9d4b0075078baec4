/*
 * Opens either the normal chat box or the world chat on click, chosen by openType, which is set
 * per button in the inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StartChatButton : MonoBehaviour , IPointerClickHandler
{
    [SerializeField] OpenChatButton_Enum openType;

    void Start()
    {
    }
    void Update()
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        switch (openType)
        {
            case OpenChatButton_Enum.NomalChat:
                ChatBoxManager.Instance.Open();
                break;
            case OpenChatButton_Enum.WorldChat:
                ChatBoxManager.Instance.OpenWorldChat();
                break;
            // Any other value does nothing.
            default:
                break;
        }
    }

    public enum OpenChatButton_Enum
    {
        NomalChat,
        WorldChat
    }
}
