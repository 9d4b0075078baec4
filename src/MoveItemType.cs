/// <summary>
/// Destination codes of an item move (SenderPacket.ItemMove).
/// </summary>
public static class MoveItemType
{
    public const int BAG_TO_STORAGE = 0;
    public const int STORAGE_TO_BAG = 1;
    public const int ITEM_TO_SERVANT = 2;
}
