/*
 * Entry in the world chat list. A click highlights the entry, stores the sender's CharId as the
 * selected character, and opens the chat popup next to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ListChatSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image bg; 

	public Image icon;
	public TextMeshProUGUI NickName;
	public TextMeshProUGUI Text;
	public WorldChatManager.WorldChat  WorldChatInfo;

	public void OnPointerClick (PointerEventData eventData) {
		// Every slot is reset to the normal background first, so only the clicked entry stays
		// highlighted.
		SetInactiveChatSlot();
		this.Active();
		SoundManager.Instance.PlayOpen();
        Character.Instance.SelectedCharId = WorldChatInfo.CharId;

        // The popup uses a fixed x of -10 and sits 150 units above the slot's local y. For
        // example, a slot at y -300 puts the popup at y -150.
        float x = -10;
        float y = this.transform.localPosition.y + 150;

        GameObjectManager.Instance.Popup_Chat.GetComponent<ChatPopub>().Show(WorldChatInfo, GameObjectManager.Instance.Popup_Chat, x, y);
    }

    public void Active() {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild_active");
	}

	public void Inactive() {	
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild");
	}

    void Start()
    {

    }

    void Update()
    {

    }


    public void SetInactiveChatSlot() {
		ListChatSlot[] slots = FindObjectsOfType<ListChatSlot>();
        foreach (var slot in slots)
        {
            slot.Inactive();
        }
	}


}
