using Game.Base.Packets;

namespace Packets.Server
{
    /// <summary>
    /// The CHARACTER group's replies, by their first byte. No enum names them: a reply to a request
    /// takes the request's number, and one that no request asks for the next free number after them.
    /// 0: open the inventory (the answer to 0/0).
    /// 26: another player invites the character to a PvP match (id, name), as 0/26 asks.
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
                case 26:
                    InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>()
                        .Invite(OpenAlertType.PVP, packet.ReadInt(), packet.ReadString());
                    break;
                case 40:
                    InventoryManager.Instance.OpenStogare(true);
                    break;
            }
            return 0;
        }
    }
}
