/*
 * Row in the mail list. A click resets all rows through MailManager, highlights this row, plays
 * the open sound and requests the details for MailId. The checkbox state is copied into IsSelected
 * when OnChangeValue is called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slot_MailList : MonoBehaviour, IPointerClickHandler
{
    public CharItem Item;
    [SerializeField] private Image bg;
    [SerializeField] private Image icon;
    public TextMeshProUGUI Title;
    public TextMeshProUGUI Sender;
    public Toggle Cb_Selected;

    public bool IsSelected;

    public int MailId;
    public MailManager.UserMail MailInfo;

    public Image Icon
    {
        get => icon;
        set => icon = value;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The rows are reset before Active so that this row keeps its highlight.
        MailManager.Instance.SetInactiveSlot();
        Active();
        SoundManager.Instance.PlayOpen();
        SenderPacket.Instance.SendGetMailDetail(MailId);
    }

    public void Active()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Mail/bg_mail_list_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Mail/bg_mail_list");
    }

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
    }

    void Update()
    {
    }


    /// <summary>
    /// Must be called when the toggle changes, because IsSelected is not updated any other way.
    /// </summary>
    public void OnChangeValue()
    {
        IsSelected = Cb_Selected.isOn;
    }
}
