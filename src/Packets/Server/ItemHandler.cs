using Game.Base.Packets;

namespace Packets.Server
{
    /// <summary>
    /// The CHAR_ITEM group's replies, by their first byte (ItemPacketType): CHAR_ITEM_FUSION_RESULT ends
    /// the fusion that 4/9 started, and its items leave the fusion slots; the bags that follow show
    /// what came of them.
    /// </summary>
    [PacketHandler((int)ePacketType.CHAR_ITEM, "Items")]
    public class ItemHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((ItemPacketType)packet.ReadByte())
            {
                case ItemPacketType.CHAR_ITEM_FUSION_RESULT:
                    FusionManager.Instance.RemoveAllItem();
                    break;
            }
            return 0;
        }
    }
}
