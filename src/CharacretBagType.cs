/// <summary>
/// The bag or list a CharItem is shown in; the item popup picks its buttons from it.
/// </summary>
public enum CharacretBagType
{
    MAINBAG = 0,
    MAINBAG_LEFT,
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
