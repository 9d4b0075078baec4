/// <summary>
/// The bag or list a CharItem is shown in; the item popup picks its buttons from it.
/// </summary>
public enum CharacretBagType
{
    MAINBAG = 0,
    // The main bag as the inventory's left panel shows it.
    MAINBAG_LEFT = MAINBAG,
    MAINBAG_RIGHT,
    STORAGEBAG,
    EXCHANGE_LEFT_LIST,
    EXCHANGE_LEFT_GIVE,
    EXCHANGE_RIGHT,
    GUILD_AWARD,
    DISCIPLE,
    SHOP,
    TRADE_ABORT,
    STRENGTHEN,
    FUSION,
    CHAT_LIST,
    CHARACTER_INTERRACT,
    VIEW
}
