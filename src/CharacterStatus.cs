/*
 * Writes the player's, guild's and disciple's stats into serialized TextMeshPro labels and avatar
 * images, reading mostly from Character.Instance and its Info, GuildInfo and DiscipleInfo members.
 * A lazily found singleton gives other code access to the one instance in the scene.
 * UpdateHeadInfo fills the main panels and asks GetResourceAvatar for a sprite. That method caches
 * the last path per class and gender pair and returns null when nothing changed, so the current
 * image stays. The tab panels in ListObjectInventoryStatus are switched by hiding all of them with
 * InActiveInventoryStatus and then enabling one by index.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterStatus : MonoBehaviour
{
    static CharacterStatus m_instance;

    public static CharacterStatus Instance
    {
        // Finds the instance in the scene on first access and keeps it; if none is found, the
        // result is null and the lookup runs again on the next access.
        get { return m_instance ?? (m_instance = FindObjectOfType<CharacterStatus>()); }
    }

    [SerializeField] TextMeshProUGUI Info1_NickName;
    [SerializeField] TextMeshProUGUI Info1_TheLuc;
    [SerializeField] TextMeshProUGUI Info1_Cong;
    [SerializeField] TextMeshProUGUI Info1_SucManh;

    [SerializeField] TextMeshProUGUI Info2_HP;
    [SerializeField] TextMeshProUGUI Info2_KI;
    [SerializeField] TextMeshProUGUI Info2_SucDanh;
    [SerializeField] TextMeshProUGUI Info2_Giap_ChiMang;

    [SerializeField] TextMeshProUGUI Info3_Top;
    [SerializeField] TextMeshProUGUI Info3_Diem;
    [SerializeField] TextMeshProUGUI Info3_NangDong;

    [SerializeField] TextMeshProUGUI Info4_GuildName;
    [SerializeField] TextMeshProUGUI Info4_GuildLv;
    [SerializeField] TextMeshProUGUI Info4_GuildRich;
    [SerializeField] TextMeshProUGUI Info4_GuildPower;


    [SerializeField] TextMeshProUGUI Info5_Version;
    [SerializeField] TextMeshProUGUI Info5_NickName;
    [SerializeField] TextMeshProUGUI Info5_Server;
    [SerializeField] TextMeshProUGUI Info5_Account;

    [SerializeField] Image Avatar;
    [SerializeField] Image AvatarRight;

    [SerializeField] TextMeshProUGUI Gold_LeftBag;
    [SerializeField] TextMeshProUGUI Gold_RightBag;

    [SerializeField] TextMeshProUGUI Gem_LeftBag;
    [SerializeField] TextMeshProUGUI Gem_RightBag;

    public List<GameObject> ListObjectInventoryStatus;

    [SerializeField] Image DiscipleAvatar;
    //đệ tử
    [SerializeField] TextMeshProUGUI Disciple_Info1_SucManh;
    [SerializeField] TextMeshProUGUI Disciple_Info1_SucDanh;
    [SerializeField] TextMeshProUGUI Disciple_Info2_HP;
    [SerializeField] TextMeshProUGUI Disciple_Info2_MP;
    [SerializeField] TextMeshProUGUI Disciple_Info2_ChiMang;
    [SerializeField] TextMeshProUGUI Disciple_Info2_Giap;
    [SerializeField] TextMeshProUGUI Disciple_Info2_TrangThai;

    [SerializeField] PlayerCurrency PlayerCurrency_MainBagLeft;
    [SerializeField] PlayerCurrency PlayerCurrency_TradeBag;

    //TỪ ĐIỂN ----
    private Dictionary<string, string> zDicLastAvatar = new Dictionary<string, string>();

    // Start is called before the first frame update
    void Start()
    {
        // Sets the cached instance again at start, so it is filled even if Instance was never read
        // before.
        m_instance = FindObjectOfType<CharacterStatus>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateHeadInfo()
    {
        Info1_NickName.text = Character.Instance.Info.Name;
        Info1_Cong.text = "Cấp:" + Character.Instance.Info.Level;
        Info1_SucManh.text = "Sức mạnh: " + Utils.DocSo(Character.Instance.Info.Exp);

        // Each stat line rebuilds its whole string from Info on every call, so calling
        // UpdateHeadInfo again after Info changes is enough to refresh the panel.
        Info2_HP.text = "HP: " + Utils.DocSoGold(Character.Instance.Info.HP) + "/" + Utils.DocSoGold(Character.Instance.Info.HPFull);
        Info2_KI.text = "MP: " + Utils.DocSoGold(Character.Instance.Info.MP) + "/" + Utils.DocSoGold(Character.Instance.Info.MpFull);
        Info2_SucDanh.text = "Sức đánh: " + Utils.DocSoGold(Character.Instance.Info.DamageFull);
        Info2_Giap_ChiMang.text = "Giáp: " + Utils.DocSoGold(Character.Instance.Info.DefendFull) + " , Chí mạng:" + Utils.DocSoGold(Character.Instance.Info.CritFull) + "%";

        // The rank and activity lines are fixed text here and are not read from the character.
        Info3_Top.text = "Hạng: ";
        Info3_Diem.text = Utils.DocSoGold(Character.Instance.Info.TiemNang);
        Info3_NangDong.text = "Năng động: 3";

        Info5_Version.text = "Cậu bé gà";
        Info5_NickName.text = "Nhân vật: " + Character.Instance.Info.Name;
        Info5_Server.text = "Máy chủ: Trái Đất";
        Info5_Account.text = "";
        // AccountInfo is a '-'-separated string. The account name shows only when the first field
        // is "1" and the second is non-empty; otherwise the line stays blank. The name runs up to the
        // last three pieces, so it may hold '-'.
        string AccountInfo = PlayerPrefs.GetString("AccountInfo");
        // For example "1-Ab-x-y-z" splits into five pieces, and the join takes one piece starting
        // at index 1, giving "Ab".
        string[] Account = AccountInfo.Split('-');

        if (Account[0] == "1")
        {
            if (!string.IsNullOrEmpty(Account[1]))
            {
                Info5_Account.text = "Tài khoản: " + string.Join("-", Account, 1, Account.Length - 4);
            }
        }



        Sprite Source = GetResourceAvatar(Character.Instance.Info.Class, Character.Instance.Info.Gender);

        // A null result means the avatar path is unchanged, so the sprite already shown is kept.
        if (Source != null)
        {
            Avatar.sprite = Source;
        }

        // The right-hand image always mirrors the left one, whether or not a new sprite was set
        // above.
        AvatarRight.sprite = Avatar.sprite;

        //Tiên + hồng ngọc
        PlayerCurrency_MainBagLeft.UpdateCurrency();
        PlayerCurrency_TradeBag.UpdateCurrency();
    }

    public void UpdateGuildStatus()
    {
        if (Character.Instance.GuildInfo != null)
        {
            // Guild levels start at 1 and the template list at 0, so level 1 reads entry 0 to get
            // the member limit MaxPlayer.
            GuildLevelList GuildStatus = ModelManager.Instance.AllItemTemplate.GuildLevelList[Character.Instance.GuildInfo.Lv-1];
            Info4_GuildName.text = "Bang: " + Character.Instance.GuildInfo.Name;
            Info4_GuildLv.text = "Cấp: " + Character.Instance.GuildInfo.Lv.ToString() + ".Thành viên: " + Character.Instance.GuildInfo.Users.Count.ToString() + "/" + GuildStatus.MaxPlayer;
            Info4_GuildRich.text = "Tài sản: " + Utils.DocSo(Character.Instance.GuildInfo.Rich);
            Info4_GuildPower.text = "Sức mạnh: " + Utils.DocSoGold(Character.Instance.GuildInfo.Power);
        }
        else
        {
            // Without a guild the other three lines are cleared, so values from an earlier guild
            // do not stay on screen.
            Info4_GuildName.text = "Bang: " + "Chưa tham gia";
            Info4_GuildLv.text = "";
            Info4_GuildRich.text = "";
            Info4_GuildPower.text = "";
        }
    }

    //Class
    //Warrior = 0 (Fighter) => 0-1-2
    //Mage = 1 (Magician) => 3-4-5
    //Archer = 2 (Shooter) => 6-7-8
    //Gender
    //Male = 0 => G-M-0
    //Female = 1 => G-F-1
    //Silver = 2 => G-S-2
    public Sprite GetResourceAvatar(int PlayerClass, int Gender)
    {
        // Class and gender pick a code from 0 to 8, equal to class times three plus gender; for
        // example class 1 with gender 1 gives "4". Any other pair leaves the code empty.
        string ClassCode = "";
        if (PlayerClass == 0)
        {
            if (Gender == 0)
                ClassCode = "0";
            else if (Gender == 1)
                ClassCode = "1";
            else if (Gender == 2)
                ClassCode = "2";
        }
        else if (PlayerClass == 1)
        {
            if (Gender == 0)
                ClassCode = "3";
            else if (Gender == 1)
                ClassCode = "4";
            else if (Gender == 2)
                ClassCode = "5";
        }
        else if (PlayerClass == 2)
        {
            if (Gender == 0)
                ClassCode = "6";
            else if (Gender == 1)
                ClassCode = "7";
            else if (Gender == 2)
                ClassCode = "8";
        }

        // Genders 9, 10 and 11 override the class mapping and use their own number as the code,
        // whatever the class.
        if (Gender == 9)
            ClassCode = "9";
        else if (Gender == 10)
            ClassCode = "10";
        else if (Gender == 11)
            ClassCode = "11";

        // Remembers the last path shown, under its class and gender pair. A sprite is loaded and
        // returned only when the path differs from the stored one; otherwise the result is null.
        var zKey = PlayerClass + "_" + Gender;
        var zLastAvatar = "";
        if (zDicLastAvatar.ContainsKey(zKey))
        {
            zLastAvatar = zDicLastAvatar[zKey];
        }
        // For example, class 1 with gender 1 gives Rms.dataPath + "/P-A-4".
        var zSourceAvatar = Rms.dataPath + "/P-A-" + ClassCode;

        if (zSourceAvatar != zLastAvatar)
        {
            // Clearing first keeps only the latest pair stored, so after another pair is shown,
            // returning to an earlier pair loads its sprite again; after the clear, the
            // ContainsKey check below always takes the Add branch.
            zDicLastAvatar.Clear();

            if (zDicLastAvatar.ContainsKey(zKey))
            {
                zDicLastAvatar[zKey] = zSourceAvatar;
            }
            else
            {
                zDicLastAvatar.Add(zKey, zSourceAvatar);
            }
            return Utils.LoadImage(zSourceAvatar);
        }

        return null;
    }

    //Thông tin chung,chi tiết,đệ tử,bang hội
    public void InActiveInventoryStatus()
    {
        // Hides every tab panel in the list; a panel is shown again through ShowInventoryStatus.
        foreach (var Go in ListObjectInventoryStatus)
        {
            Go.SetActive(false);
        }
    }

    // ______________________________________index vừa bm là 0-1-2-3__________
    public void ShowInventoryStatus(int index)
    {
        // Does not hide the other panels, so calling InActiveInventoryStatus first leaves only
        // this one visible; the index must lie within the list.
        ListObjectInventoryStatus[index].SetActive(true);
    }

    public void updateDiscipleHeadStatus()
    {
        // With no disciple the labels keep whatever they last showed.
        if (Character.Instance.DiscipleInfo != null)
        {
            Disciple_Info1_SucManh.text = "Sức mạnh: " + Utils.DocSo(Character.Instance.DiscipleInfo.Exp);
            Disciple_Info1_SucDanh.text = "Sức đánh: " + Utils.DocSo(Character.Instance.DiscipleInfo.DamageFull);
            Disciple_Info2_HP.text = "HP: " + Utils.DocSoGold(Character.Instance.DiscipleInfo.HP) + "/" + Utils.DocSoGold(Character.Instance.DiscipleInfo.HPFull);
            Disciple_Info2_MP.text = "MP: " + Utils.DocSoGold(Character.Instance.DiscipleInfo.MP) + "/" + Utils.DocSoGold(Character.Instance.DiscipleInfo.MpFull);
            Disciple_Info2_ChiMang.text = "Chí mạng: " + Utils.DocSoGold(Character.Instance.DiscipleInfo.CritFull) + "%";
            Disciple_Info2_Giap.text = "Giáp: " + Utils.DocSoGold(Character.Instance.DiscipleInfo.DefendFull);
            Disciple_Info2_TrangThai.text = "Trạng thái: " + Utils.GetStattusDisciple(Character.Instance.DiscipleInfo.Stattus);

        }
    }

    public void LoadDiscileAvatar()
    {
        // Needs Character.Instance.DiscipleInfo to be set, since its Gender is read directly.
        DiscipleAvatar.sprite = GetResourceDisipleAvatar(Character.Instance.DiscipleInfo.Gender);
    }
    //D_0 = 0
    //D_1 = 1
    public Sprite GetResourceDisipleAvatar(int Gender)
    {
        // Unlike GetResourceAvatar this loads the file on every call, with no caching; gender 0
        // gives Rms.dataPath + "/D_0".
        return Utils.LoadImage(Rms.dataPath + "/D_" + Gender.ToString());
    }

}
