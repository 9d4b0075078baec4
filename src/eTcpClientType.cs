/// <summary>
/// Cac type cho chuc nang cac GC trong luc pk, monster danh nhau. (ko phai cac tcp lien quan den server)
/// </summary>
public enum eTcpClientType
{
    /// <summary>
    /// Each value is a fixed numeric message code, so keep every number as it is, because
    /// renumbering changes which message a code stands for. Gaps such as 17-19, 39 and 51-59 are
    /// unassigned.
    /// </summary>
    MAP_CLEAR = 0,
    CHAR_OUT_ZONE = 1, // Nhan Vat Rời Đi Khu Vực
    CHARACTER_MOVE = 2, // DI CHUYEN
    MOB_POS = 3,
    PLAYER_ATTACK_MOB = 4,
    MONSTER_HP = 5,
    MONSTER_DIE = 6,
    MONSTER_HP_DAMAGE = 7,  // them effect do mau
    MONSTER_LIVE = 8,
    ITEM_MAP_ADD = 9,
    ITEM_MAP_PICKUP = 10,
    ITEM_MAP_REMOVE = 11,
    MONSTER_ATTACK_PLAYER = 12,
    MONSTER_ATTACK_ME = 13,
    SEND_POS = 14,
    PLAYER_ATTACK_PLAYER = 15,
    HAVE_ATTACK_PLAYER = 16,
    SEND_HP = 20,       //20
    SEND_MP = 21,           //21
    PLAYER_LEVEL = 22,  //22
    PLAYER_LOAD_SPEED = 23,  // chi so toc do 23
    MAP_INFO = 24,  // load info map
    SEND_FOCUS = 25,  // gui khi focus
    CLEAR_FOCUS = 26, // xoa focus
    UPDATE_COOLDOWN = 27,
    SEND_BODY = 28,
    UPDATE_BODY = 29,
    MELOAD_INFO = 30,
    /// <summary>
    /// Skill slots 1 to 8 take codes 31 to 38, so slot n is 30 + n, making slot 5 code 35.
    /// </summary>
    SKILL_NOT_FOCUS_1 = 31, // ko focus target 31
    SKILL_NOT_FOCUS_2 = 32, // ko focus target  32
    SKILL_NOT_FOCUS_3 = 33, // ko focus target  33
    SKILL_NOT_FOCUS_4 = 34, // ko focus target  34
    SKILL_NOT_FOCUS_5 = 35, // ko focus target  35
    SKILL_NOT_FOCUS_6 = 36, // ko focus target  36
    SKILL_NOT_FOCUS_7 = 37, // ko focus target  37
    SKILL_NOT_FOCUS_8 = 38, // ko focus target  38
    SKILL_EFFECT_MONSTER = 40, // khi dung skill hien thi ra man hinh monster
    CHANGE_MONSTER_BODY = 41, // doi mau monster
    UPDATE_EXP = 42, // update exp
    UPDATE_STATTUS_DISCIPLE = 43, // Cap nhat tuan luyen do de
    MONSTER_DONT_MOVE = 44,
    FUSION = 45,  //THAU THEN
    AUTO_PLAY = 46, // dinh vi nhan vat
    CALL_PLAYER = 47,
    UPDATE_NPC = 50,

    /// <summary>
    /// Indexes 0 to 7 are contiguous, so index n is 60 + n, making index 3 code 63.
    /// </summary>
    UPDATE_MONSTER_ME0 = 60,
    UPDATE_MONSTER_ME1 = 61,
    UPDATE_MONSTER_ME2 = 62,
    UPDATE_MONSTER_ME3 = 63,
    UPDATE_MONSTER_ME4 = 64,
    UPDATE_MONSTER_ME5 = 65,
    UPDATE_MONSTER_ME6 = 66,
    UPDATE_MONSTER_ME7 = 67,
    
    CALL_DRAGON_EFF = 80,
    CALL_EFF = 81, // goi skill vua chieu o monster
    /// <summary>
    /// Codes from 101 upward form a separate block after the lower codes.
    /// </summary>
    GET_ALLTEMPLATE = 101,
    GET_CHARINFO = 102,
    GET_MAPINFO = 103, // lay danh sach nhan vat trong map
    GET_SPAWN_CHARINFO = 104, // 3 103 va 104 phuc vu chime pk 1vs1
    CHAR_ITEM = 105, // tin cap nhat item
    UPDATE_CHARINFO = 106,
    GET_CHARINFO_SPAWN = 107,
    SHOP_OPEN = 108,
    TRADE_OPEN = 109,
    RANK_INFO = 110,
    GET_CHARINFO_BOSS = 111,
    GET_CHARINFO_DISCIPLE = 112,
    GET_CHARINFO_PET = 113,
    GET_CHARINFO_DISCIPLE_SKILL = 114,
    GET_CHARINFO_DISCIPLE_INFO = 115,    
    UPDATE_CHECKCHANGMAP = 116,
    GET_FILE_LIST = 117,
    LIST_FILE_NEED_DOWNLOAD = 118,
    GIFTS_OF_ENCOUNTER = 119,
    CLEAR_BUTTON = 120 //slot clear
}
