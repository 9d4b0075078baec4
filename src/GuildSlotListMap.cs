/*
 * Shows one guild map entry in a list. Clicking it opens the shared guild map popup for its Item
 * at the slot's screen position, and passes ShowNeedInfo to that popup. Reset blanks the three
 * texts, hides the action button and clears ShowNeedInfo.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class GuildSlotListMap : MonoBehaviour,IPointerClickHandler
{
    [SerializeField] private Button btn_Action;
    public Button Btn_Action { get => btn_Action; set => btn_Action= value; }
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Name_UnLock;
    public TextMeshProUGUI Msg;
    public TextMeshProUGUI btn_Text;
    public GuildOpenMap Item;
    public bool ShowNeedInfo = false;


    // Start is called before the first frame update
    void Start()
    {

    }

    public void Reset()
    {
        Name.text = "";
        Name_UnLock.text = "";
        Msg.text = "";
        btn_Action.gameObject.SetActive(false);
        ShowNeedInfo = false;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        float x = this.transform.position.x;
        float y = this.transform.position.y;
        // Positions below 166 are raised to 166 before the popup is shown. For example, a slot at
        // y 120 opens the popup at y 166, while a slot at y 300 keeps y 300.
        if (y < 166)
        {
            y = 166f;
        }
        GameObjectManager.Instance.Popup_GuildMapList.GetComponent<GuildMapListPopub>().Show(Item, GameObjectManager.Instance.Popup_GuildMapList,x,y,ShowNeedInfo);

    }


    public void Accept()
    {
    }

    public void Reject()
    {
    }

 
}
