using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The NPC_INTERACT group's replies, by their first byte (NpcInteractPacketType): AWARD_GET_OPEN
    /// opens an active award (its id, its rows as JSON).
    /// </summary>
    [PacketHandler((int)ePacketType.NPC_INTERACT, "NPC interaction")]
    public class NpcInteractHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((NpcInteractPacketType)packet.ReadByte())
            {
                case NpcInteractPacketType.AWARD_GET_OPEN:
                    ActiveMgr.Instance.Open(packet.ReadInt(), JsonConvert.DeserializeObject<List<ActiveMgr.ActiveRow>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
