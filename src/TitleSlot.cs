/*
 * Row in the title list with a name, an action button and the Char_Titles entry it shows. Its
 * click method sends a request to use that title.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TitleSlot : MonoBehaviour
{
    [SerializeField] private Button btn_Action;

    public TextMeshProUGUI TitleName;
    public TextMeshProUGUI btn_Text;
    public Char_Titles Info;

    public Button Btn_Action
    {
        get => btn_Action;
        set => btn_Action = value;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Does not implement IPointerClickHandler, so it runs only when hooked up explicitly. Info
    /// must be set first.
    /// </summary>
    public void OnPointerClick()
    {
        SenderPacket.Instance.SendTitleUse(Info.TitleID);
    }
}
