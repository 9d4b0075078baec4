/*
 * Shows one guild in the guild list and toggles its info popup when clicked. Opening highlights
 * only this slot, shows the shared guild list popup at the slot's position and stores the guild id
 * on Character. Closing tells GuildMgr, starts the close animation and hides the window later. A
 * worker thread waits, then sets IsClosingwindows, and Update does the SetActive call, because
 * Unity's scene API must be used from the main thread.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Threading;
using static DataManager;
using static Character;
using UnityEngine.EventSystems;
using TMPro;


public class ListGuildSlot : MonoBehaviour, IPointerClickHandler
{
    public Text Status;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI ChairmanName;
    public Image Icon;
    public int id;
    public GuildInfo Guildinfo;

    [SerializeField] private GameObject windows;
    [SerializeField] private Animator animator;
    [SerializeField] private Image bg;

    private bool IsClosingwindows = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if(IsClosingwindows)
        {
            IsClosingwindows = false;
            windows.SetActive(false);
        }
    }


    public void OpenAction()
    {
        // Every ListGuildSlot in the scene gets the plain background first, so only this one stays
        // highlighted.
        SetInactiveGuildSlot();
        Active();

        float x = this.transform.position.x;
        float y = this.transform.position.y;
        if (y < 166)
        {
            y = 166f;
        }
        GameObjectManager.Instance.Popup_Guild_List.GetComponent<Guild_ListPopup>().Show(Guildinfo, GameObjectManager.Instance.Popup_Guild_List, x, y);

        SoundManager.Instance.PlayClick();
        Character.Instance.Guild_IdGuild = Guildinfo.GuildId;
    }

    public void CloseAction()
    {
        GuildMgr.Instance.OpenInfoGuildWinwdows(this, false);
        EffectClose();
    }


    void EffectClose()
    {
        animator.SetBool("IsOpen", false);
        new Thread(Hidewindow).Start();
    }

    void Hidewindow()
    {
        // The 600 ms wait gives the close animation time to play. The window is hidden on the
        // first Update after the flag is set.
        System.Threading.Thread.Sleep(600);
        IsClosingwindows = true;
       
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The active state of windows picks the branch: an inactive window opens and an active one
        // closes.
        if (!windows.activeSelf)
        {
            OpenAction();
        }
        else
        {
            CloseAction();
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

    public void SetInactiveGuildSlot()
    {
        foreach(var item in FindObjectsOfType<ListGuildSlot>())
        {
            item.Inactive();
        }
    }
}
