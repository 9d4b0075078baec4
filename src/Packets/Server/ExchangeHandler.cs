using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The EXCHANGE group's replies, by their first byte; no enum names them, so each takes the number
    /// of the request it answers. 0: another player asks to exchange (id, name); 1: the exchange
    /// begins (its id); 2: the partner cancelled; 3: the partner locked its offer (gold, items as
    /// JSON); 4: the exchange is done.
    /// </summary>
    [PacketHandler((int)ePacketType.EXCHANGE, "Exchange")]
    public class ExchangeHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch (packet.ReadByte())
            {
                case 0:
                    InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>()
                        .Invite(OpenAlertType.EXCHANGE, packet.ReadInt(), packet.ReadString());
                    break;
                case 1:
                    ExChangeMgr.Instance.Begin(packet.ReadGuid());
                    break;
                case 2:
                case 4:
                    ExChangeMgr.Instance.End();
                    break;
                case 3:
                    ExChangeMgr.Instance.ShowOffer(packet.ReadInt(), JsonConvert.DeserializeObject<List<CharItem>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
