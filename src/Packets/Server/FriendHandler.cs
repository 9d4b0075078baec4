using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The FRIEND group's replies, by their first byte. No enum names them; 2, the next free number
    /// after the requests (0 add, 1 delete), carries the friend list (JSON).
    /// </summary>
    [PacketHandler((int)ePacketType.FRIEND, "Friends")]
    public class FriendHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch (packet.ReadByte())
            {
                case 2:
                    FriendListManager.Instance.SetList(JsonConvert.DeserializeObject<List<FriendListManager.FriendInfo>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
