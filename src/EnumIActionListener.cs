/// <summary>
/// The action a dialog button carries; DialogPopup and DialogMsg branch on it.
/// </summary>
public enum EnumIActionListener
{
    CLOSE_MSG_BOX = 0,
    CLOSE_GAME,
    NEW_VERSION_UPDATE,
    DOWNLOAD_RESOURCE_COMFIRM,
    REGISTER_REQUEST,
    OPEN_HOME_COMFIRM,
    ITEM_USE,
    ITEM_USE_BIND,
    ITEM_DROP,
    ITEM_DROP_CONFIRM,
    ITEM_SPLIT,
    ITEM_BAG_TO_STORAGE,
    ITEM_STORAGE_TO_BAG,
    DISCIPLE_ADD_ITEM,
    DISCIPLE_REMOVE_ITEM,
    EXCHANGE_GIVE_ITEM,
    EXCHANGE_REMOVE_ITEM,
    SHOP_BUY_ITEM,
    SHOP_BUY_ITEM_GOLD,
    SHOP_BUY_ITEM_GEM_LOCK,
    SHOP_SELL_ITEM,
    SHOP_SELL_ITEM_CONFIRM,
    TRADE_ADD_ITEM,
    TRADE_REMOVE_ITEM,
    STRENGTHEN_ADD_ITEM,
    STRENGTHEN_REMOVE_ITEM,
    FUSION_ADD_ITEM,
    FUSION_REMOVE_ITEM,
    GUILD_REQUEST_JOIN,
    GUILD_UPGRADE,
    GUILD_KICK,
    CHAT_PRIVATE,
    FRIEND_DELETE,
    SKILL_UPGRADE,
    SKILL_SPECIAL_LIST,
    SKILL_SPECIAL_LEARN,
    SKILL_SPECIAL_LEARN_CONFIRM,
    SKILL_SHORTCUT,
    SKILL_SHORTCUT_SET,
    GIFTCODE_INPUT,
    GIFTCODE_SEND,
    EVENT_LOTTERY_BUY_COMFIRM,
    // Accepts another player's invitation; its param is the OpenAlertType.
    ALERT_ACCEPT,
    // The revive choice after death.
    LEAVE_FROM_DEAD,
    // A wish of the wish list and a blind bag of the blind bag list; the param is its id or level.
    WISH_GOTO,
    BLIND_BAG_SELECT,
    // A button of an NPC's menu; its param is the request it stands for and its label.
    NPC_BUTTON
}
