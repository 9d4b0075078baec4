using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The TRADE_ITEM group's replies, by their first byte (TradeItemPacketType): TAB_NAME carries the
    /// market's tab names (JSON); the market's items come with TRADE_OPEN.
    /// </summary>
    [PacketHandler((int)ePacketType.TRADE_ITEM, "Consignment market")]
    public class TradeItemHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((TradeItemPacketType)packet.ReadByte())
            {
                case TradeItemPacketType.TAB_NAME:
                    TradeItemManager.Instance.SetTabs(JsonConvert.DeserializeObject<List<string>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
