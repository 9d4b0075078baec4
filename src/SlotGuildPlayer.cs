/*
 * A clickable guild member row: a click resets every row's background, highlights this one, stores
 * the member's id in Character and GuildMgr, and opens the member popup just above the row. Start
 * moves the row to the top of its parent's children, so rows created later are listed first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using System;

public class SlotGuildPlayer : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI NickName;
    public TextMeshProUGUI donate;
    public Image Icon;
    public Guid id;
    public int Lv;
    public ListPlayerByMember.GuildPlayerInfo playerInfo;

    public GameObject StatusOnline;
    public GameObject StatusOffline;

    public TextMeshProUGUI text_StatusOnline;
    public TextMeshProUGUI text_StatusOffline;

    [SerializeField] private Image bg;
    // Start is called before the first frame update
    void Start()
    {
        transform.SetAsFirstSibling();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenAction()
    {
        // InactiveAll also resets this row, so Active must come after it or the highlight would be
        // lost.
        InactiveAll();
        Active();
        Character.Instance.Guild_IdGuild = playerInfo.Id;
        float x = transform.position.x;
        // The popup is placed 20 units above the row; a row at y = 300 gives y = 320.
        float y = transform.position.y + 20;
        GameObjectManager.Instance.Popup_Guild_CharInfo
                                    .GetComponent<Guild_MemberPopup>().Show(playerInfo, GameObjectManager.Instance.Popup_Guild_CharInfo,x,y);

        GuildMgr.Instance.currentClickGuildPlayerID = playerInfo.Id;
        GuildMgr.Instance.currentClickGuildPlayerLv = playerInfo.lv;
    }

    public void RequestJoin()
    {
    }

    public void CloseAction()
    {
        ListPlayerByMember.Instance.ClosewinPopub();
    }

    /// <summary>
    /// change to background active
    /// </summary>
    public void Active()
    {
        // The sprite is loaded by path from a Resources folder on every call.
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild_active");
    }

    /// <summary>
    /// change to background deactive.
    /// </summary>
    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("Images/Inventory/bg_ListGuild");
    }

    /// <summary>
    /// change to background deactive.
    /// </summary>
    public void InactiveAll()
    {
        // This searches every active SlotGuildPlayer in the loaded scenes, not only this row's
        // siblings.
        SlotGuildPlayer[] playerList = GameObject.FindObjectsOfType<SlotGuildPlayer>();

        foreach (SlotGuildPlayer player in playerList)
        {
            player.Inactive();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OpenAction();
    }

    
}
