using Game.Base.Packets;

namespace Packets.Server
{
    /// <summary>
    /// The CHARACTER group's replies, by their first byte. No enum names them: a reply to a request
    /// takes the request's number, and one that no request asks for the next free number after them.
    /// 0: open the inventory (the answer to 0/0).
    /// 40: open the storage beside the bag.
    /// </summary>
    [PacketHandler((int)ePacketType.CHARACTER, "Character")]
    public class CharacterHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch (packet.ReadByte())
            {
                case 0:
                    InventoryManager.Instance.OpenInventory(true);
                    break;
                case 40:
                    InventoryManager.Instance.OpenStogare(true);
                    break;
            }
            return 0;
        }
    }
}
