// command에 따른 패킷타입 정의
public enum ePacketType
{
    /// <summary>
    /// Members have no explicit values, so each takes its position starting at 0 and TRADE_ITEM is
    /// 15; inserting or reordering a member renumbers every member after it.
    /// </summary>
    CHARACTER,
    MESSAGE,
    LOGIN,
    CLIENT_READY,
    CHAR_ITEM,
    QUEST,
    GUILD,
    MAP,
    NEXT_MAP,
    NPC_INTERACT,
    EXCHANGE,
    FRIEND,
    MAIL,
    SKILL,
    BUFF,
    TRADE_ITEM
}

public enum eMessageType
{
    NORMAL = 0,
    ALERT = 1,
    NPC_TALK = 2,
};

// 아이템
public enum ItemPacketType
{
    CHAR_ITEM_USE = 0,
    CHAR_ITEM_DROP = 1,
    CHAR_ITEM_MOVE = 2,
    CHAR_ITEM_HEALTH_USE = 3,
    CHAR_ITEM_STRENGTHEN = 4,
    CHAR_ITEM_AWARD_REQUEST_OPEN = 5,
    CHAR_ITEM_AWARD_GET_ITEM = 6,
    CHAR_ITEM_AWARD_LIMIT = 7,
    CHAR_ITEM_SPLIT = 8,
    CHAR_ITEM_FUSION_START = 9,
    CHAR_ITEM_FUSION_RESULT = 10,
}

public enum eBagType
{
    MAIN = 0,
    STORAGE = 1,
    MAIL = 2,
    TRADE = 3,
    DISCIPLE = 4
}

public enum QuestPacketType
{
    INFO = 0,
    ADD = 1,
    UPDATE = 2,
    FINISH = 3,
}

public enum MapPacketType
{
    NEXT_MAP = 0,
    /// <summary>
    /// Only NEXT_MAP is set explicitly; the rest count on from it, so NEXT_MAP_WP is 1 and
    /// FINISH_LOADMAP is 10.
    /// </summary>
    NEXT_MAP_WP,
    CHARACTER_MOVE,
    SYNCPOS,
    ATTACK_MOB,
    ATTACK_PLAYER,
    SKILL_NOT_FOCUS,
    GOTO_MAP,
    GOTO_MAPEVENT,
    SELECT_SKILL,
    FINISH_LOADMAP
}

public enum NpcInteractPacketType
{
    TALK = 0,
    CALL_BUTTON = 1,
    SHOP_REQUEST_OPEN = 2,
    SHOP_BUY_ITEM = 3,
    Shop_SELL_ITEM = 4,
    TRADE_REQUEST_OPEN = 5,
    MAGIC_TREE_GET = 6,
    MAGIC_TREE_FAST = 7,
    MAGIC_TREE_UPGRADE = 8,
    MAGIC_TREE_UPGRADE_FAST = 9,
    MAGIC_TREE_UPGRADE_CANCEL = 10,
    EVENT_REQUEST_OPEN = 11,
    EVENT_LIST = 12,
    GACHA_REQUEST_OPEN = 13,
    GACHA_REQUEST_OPEN_COMFIRM = 14,
    LIMIT_REQUEST_OPEN = 15,
    LIMIT_REQUEST_OPEN_COMFIRM = 16,
    EVENT_LOTTERY_REQUEST_OPEN = 17,
    EVENT_LOTTERY_LIST = 18,
    EVENT_LOTTERY_MYLOGS = 19,
    EVENT_LOTTERY_BUY = 20,
    AWARD_GET_REQUEST_OPEN = 21,
    AWARD_GET_OPEN = 22,
};

public enum NpcInteracButtonPacketType
{
    /// <summary>
    /// This enum numbers MAGIC_TREE_GET as 0 while NpcInteractPacketType gives the same name 6, so
    /// casting a value between the two types does not keep the name.
    /// </summary>
    MAGIC_TREE_GET = 0,
    MAGIC_TREE_UPGRADE = 1,
};

public enum MailPacketType
{
    LIST = 0,
    DETAIL = 1,
    GET_GOLD_GEM = 2,
    GET_ATTACH = 3,
    GET_ALL_ATTACH = 4,
    UPDATE_SLOT = 5,
    DELETE = 6,
    LIST_GET_ALL_ATTACH = 7,
    LIST_DELETE = 8,
    PAGGING = 9,
}

public enum SettingButtonType
{
    /// <summary>
    /// Only CHANGE_ZONE is set; the others follow in order, giving ONOFF_ATTACK_EFFECT the value
    /// 11.
    /// </summary>
    CHANGE_ZONE = 0,
    REGISTER,
    CHANGE_FLAG,
    WORLD_CHAT,
    ACCOUNT,
    SETTING,
    VIRTUALBOARD,
    ONOFF_AUDIO,
    ONOFF_AUTO,
    DISCIPLE,
    RELOGIN,
    ONOFF_ATTACK_EFFECT,
}

// =========================================================
// Trade 내역 관리
public enum TradeItemStateType
{
    /// <summary>
    /// Unnumbered, so ADD is 0 and DONE is 2; a field of this type that is never assigned reads as
    /// ADD.
    /// </summary>
    ADD,
    REMOVE,
    DONE
}

// ========================================================
// 교환
public enum TradeItemPacketType
{
    LIST = 0,        // 아이템 리스트
    TAB_NAME = 1,    // 탭에 이름 수정
    ADD_ITEM = 2,    // 아이템 추가 
    REMOVE_ITEM = 3, // 아이템 제거
}

public enum SkillPacketType
{
    SHORTCUT = 0,
    UPGRADE = 1,
    SKILL_SPECIAL_LEARN = 2,
}

public enum OpenAlertType
{
    /// <summary>
    /// NONE is 0, which is also the value of an unassigned OpenAlertType field.
    /// </summary>
    NONE = 0,
    EXCHANGE = 1,
    GUILD_INVITE = 2,
    PVP = 3,
}

public enum JoystickType
{
    Fixed = 0,
    Floating = 1,
    Dynamic = 2
}

public enum AxisOptions
{
    Both = 0,
    Horizontal = 1,
    Vertical = 2
}

public enum OpenTypeEnum
{
    HORIZONTAL = 0, // 가로 길이 조절
    VERTICAL = 1    // 세로 길이 조절
}

public enum OpenStageEnum
{
    /// <summary>
    /// An unassigned field of this type holds 0, which reads as OPEN rather than CLOSE.
    /// </summary>
    OPEN = 0,    // 열린 상태
    CLOSE = 1,   // 닫힌 상태
    OPENING = 2, // 여는 중
    CLOSING = 3  // 닫는 중
}

public enum PanelType
{
    LEFT = 0,   // 왼쪽 패널
    RIGHT = 1   // 오른쪽 패널
}

public enum SequeueType
{
    /// <summary>
    /// Append is 0, so it is the default for an unassigned field of this type.
    /// </summary>
    Append = 0,
    Insert = 1
}

public enum InventoryTabEnum
{
    /// <summary>
    /// QUEST is 0, so an unassigned field of this type refers to the quest tab.
    /// </summary>
    QUEST = 0, // 퀘스트
    BAG = 1,   // 가방
    SKILL = 2, // 스킬
    GUILD = 3, // 길드
    SETTING = 4 // 설정
}
