using System.Collections.Generic;
using System.Linq;
using Server.Quest;
using UnityEngine;

/// <summary>
/// The logged-in player's state: info, skills, bags, quests, guild, and the current selections.
/// </summary>
public class Character
{
    private static Character m_instance;

    public static Character Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Character();
            }
            return m_instance;
        }
    }

    public Model_CharInfo Info { get; set; }
    public List<SkillCharacter> Skills { get; set; } = new List<SkillCharacter>();
    public Model_CharInfo DiscipleInfo { get; set; }
    public List<SkillCharacter> DiscipleSKill { get; set; }
    public CharacterController Controller { get; set; }
    public List<BaseQuest> Quest { get; set; }
    public List<int> ListSkillShortcut { get; set; } = new List<int>();

    public GuildInfo GuildInfo { get; set; }
    public GuildUser GuildUser { get; set; }
    public int Guild_IdGuild { get; set; }
    public CharInteractInfo CharInteract { get; set; }
    public GateClick GateClick { get; set; }

    public CharItem ItemSelect { get; set; }
    public int SelectedCharId { get; set; } = -1;
    public int SelectedNpcId { get; set; } = -1;
    public int SelectedGiftcodeId { get; set; }
    public HeadObjectInfo SelectedTargetHeadObject { get; set; }
    public HeadObjectInfo SelectedTargetHeadObject_Temp { get; set; }
    public int SelectedTargetIndex { get; set; }

    public CharacterBag MainBag_Left;
    public CharacterBag MainBag_Right;
    public CharacterBag StorageBag;
    public CharacterBag ExchangeGiveBag;
    public CharacterBag ExchangeRevBag;
    public CharacterBag GuildAwardBag;
    public CharacterBag DiscipleBag;

    private Character()
    {
        ExchangeRevBag = new CharacterBag(CharacretBagType.EXCHANGE_RIGHT, InventoryManager.Instance.Panel_ExchangeRevBag);
        NewBags();
    }

    // The bags as at the first login, with no slots yet; the exchange's receive bag keeps the slots
    // it is bound to.
    private void NewBags()
    {
        InventoryManager inventory = InventoryManager.Instance;
        MainBag_Left = new CharacterBag(CharacretBagType.MAINBAG_LEFT, inventory.Panel_MainBag_Left);
        MainBag_Right = new CharacterBag(CharacretBagType.MAINBAG_RIGHT, inventory.Panel_MainBag_Right);
        StorageBag = new CharacterBag(CharacretBagType.STORAGEBAG, inventory.Panel_StorageBag);
        ExchangeGiveBag = new CharacterBag(CharacretBagType.EXCHANGE_LEFT_LIST, inventory.Panel_ExchangeGiveBag);
        GuildAwardBag = new CharacterBag(CharacretBagType.GUILD_AWARD, inventory.Panel_GuildAward);
        DiscipleBag = new CharacterBag(CharacretBagType.DISCIPLE, inventory.Panel_Disciple);
    }

    /// <summary>
    /// A copy of a bag's items, so that a second view of the bag holds its own item objects.
    /// </summary>
    public CharItem[] CloneBag(CharItem[] items, int maxSize)
    {
        CharItem[] copy = new CharItem[maxSize];
        for (int i = 0; i < maxSize && i < items.Length; i++)
        {
            copy[i] = items[i] == null ? null : items[i].Clone();
        }
        return copy;
    }

    /// <summary>
    /// Shows an item at its place in a bag's view again, or takes it out of the view while it stands
    /// in another list (the exchange, the fusion or the strengthen slots).
    /// </summary>
    public void ShowInBag(CharacterBag bag, CharItem item, bool show)
    {
        CharItem[] items = Enumerable.Range(0, bag.ItemCount).Select(i => bag.GetSlot(i).CharItem).ToArray();
        items[item.Place] = show ? item : null;
        bag.Setup(items);
    }

    public void ChangeSeledted(GameObject target)
    {
        SelectedTargetHeadObject = target.GetComponentInChildren<HeadObjectInfo>();
        GameCanvasManager.Instance.UpdateNamePanel(SelectedTargetHeadObject);
    }

    /// <summary>
    /// Forgets the logged-in character, as on relogin: it starts again as at its first login.
    /// </summary>
    public void Reset()
    {
        NewBags();
        Info = null;
        Skills = new List<SkillCharacter>();
        DiscipleInfo = null;
        DiscipleSKill = null;
        Controller = null;
        Quest = null;
        ListSkillShortcut = new List<int>();
        GuildInfo = null;
        GuildUser = null;
        CharInteract = null;
        GateClick = null;
        ItemSelect = null;
        SelectedCharId = -1;
        SelectedNpcId = -1;
        SelectedTargetHeadObject = null;
        SelectedTargetHeadObject_Temp = null;
        SelectedTargetIndex = 0;
    }
}
