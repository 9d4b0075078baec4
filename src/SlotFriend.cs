/*
 * Shows one friend in the friend list. Clicking it highlights the slot, stores its id as
 * Character.Instance.SelectedCharId and opens the shared friend info popup with playerInfo. Start
 * moves the slot to the top of its parent's children, so slots that start later are listed above
 * earlier ones.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using static DataManager;
using static Character;
using static ItemManager;
public class SlotFriend : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI NickName;
    public TextMeshProUGUI FightPower;
    public Image Icon;
    public int id;
    public FriendListManager.FriendInfo playerInfo;

    public GameObject StatusOnline;
    public GameObject StatusOffline;

    public TextMeshProUGUI text_StatusOnline;
    public TextMeshProUGUI text_StatusOffline;
    [SerializeField] private Image bg;
    void Start()
    {
        this.transform.SetAsFirstSibling();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenAction()
    {
        InactiveAll();
        Active();
        Character.Instance.SelectedCharId = id;
        float x = -8f;
        // The popup uses a fixed x of -8 and sits 100 units above the slot's local y. For example,
        // a slot at local y -250 places it at y -150.
        float y = this.transform.localPosition.y + 100f;
        GameObjectManager.Instance.Popup_FriendInfo.GetComponent<FriendPopub>().Show(playerInfo, GameObjectManager.Instance.Popup_FriendInfo, x, y);

    }
    public void CloseAction()
    {
      
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        OpenAction();
    }

    public void InactiveAll()
    {
        // Every SlotFriend in the scene gets the plain background before this one is highlighted.
        foreach (var item in FindObjectsOfType<SlotFriend>())
        {
            item.Inactive();
        }
    }

    public void Active()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild");
    }
}
