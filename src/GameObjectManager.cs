using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives other scripts one shared access point to the scene objects, prefabs and popups wired into
/// this component, through the static Instance property.
/// </summary>
public class GameObjectManager : MonoBehaviour
{
    /// <summary>
    /// Cache behind Instance; filled either on first read of Instance or in Start, whichever
    /// happens first.
    /// </summary>
    static GameObjectManager m_instance;
    public static GameObjectManager Instance
    {
        get
        {
            // The first read searches the scene and stores the result, so later reads skip the
            // search; if no GameObjectManager exists, null is returned and the search runs again
            // on the next read.
            return m_instance ?? (m_instance = Object.FindObjectOfType<GameObjectManager>());
        }
    }

    /// <summary>
    /// Public fields on a MonoBehaviour are serialized, so these references are expected to be
    /// assigned in the Inspector; an unassigned one stays null at runtime.
    /// </summary>
    public GameObject MainBagLeft;
    public GameObject MainBagRight;
    public GameObject StorageBag;
    public GameObject ChatList;
    public GameObject CharacterInterract;
    public GameObject ExchangeLeft;
    public GameObject ExchangeList;
    public GameObject ExchangeGive;
    public GameObject ExchangeRight;
    public GameObject PerfabPopup;
    public GameObject PerfabButton;
    public GameObject PerfabBgClick;
    public GameObject PerfabMainBagSlot;
    public GameObject Perfab_SkillSlot;
    public GameObject Perfab_SkillShortcut;
    public GameObject Perfab_ShopButton;
    public GameObject Perfab_ShopBag;
    public GameObject Perfab_ShopSlot;
    public GameObject Perfab_CapsuleSlot;
    public GameObject Perfab_GiftCodeSlot;
    public GameObject Perfab_ChangeZoneSlot;
    public GameObject Perfab_EventInfoSlot;
    public GameObject PerfabItemMap;
    public GameObject AreaSkillPanel;
    public GameObject AreaSkillShortcut;
    public GameObject AreaSkillNoiTai;
    public GameObject AreaShop_Button;
    public GameObject AreaShopBody;
    public GameObject HUDObject;
    public GameObject InventotyButton;
    public GameObject TextEffect;
    public GameObject Perfab_TradeShopButton;
    public GameObject Perfab_TradeSlot;
    public GameObject AreaTradeShop_Button;
    public GameObject AreaTradeShopBody;
    public GameObject AreaCapsule;
    public GameObject AreaChangeZone;
    public GameObject AreaEventList;
    public GameObject AreaDiscipleSkillPanel;
    public GameObject AreaGiftCodePanel;
    public GameObject AreaGiftCodeDetailPanel;
    public GameObject AreaGuildMapList;

    public Image Line;

    /// <summary>
    /// These popup references are likewise filled in the Inspector rather than found by code.
    /// </summary>
    public PopupObjectInfo Popup_Guild_CharInfo;
    public PopupObjectInfo Popup_Guild_List;
    public PopupObjectInfo Popup_Chat;
    public PopupObjectInfo Popup_ExchangeLeft_List;
    public PopupObjectInfo Popup_ExchangeRight;
    public PopupObjectInfo Popup_FriendInfo;
    public PopupObjectInfo Popup_SkillInfo;
    public PopupObjectInfo Popup_DiscipleSkillInfo;
    public PopupObjectInfo Popup_GiftCodeInfo;
    public PopupObjectInfo Popup_MailAttach;
    public PopupObjectInfo Popup_GiftCodeAttach;
    public PopupObjectInfo Popup_GuildMapList;
    public FixedJoystick Joystick;
    public SettingButton btn_RegistAccount;

    // Start is called before the first frame update
    void Start()
    {
        // Fills the cache through a scene search instead of using this; with more than one manager
        // in the scene, the one returned is whichever FindObjectOfType picks.
        m_instance = Object.FindObjectOfType<GameObjectManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
