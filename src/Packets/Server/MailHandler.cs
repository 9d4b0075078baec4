using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The MAIL group's replies, by their first byte (MailPacketType): LIST (page, page count, mails as
    /// JSON), DETAIL (a mail as JSON), UPDATE_SLOT (a mail whose row changed, as JSON).
    /// </summary>
    [PacketHandler((int)ePacketType.MAIL, "Mail")]
    public class MailHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((MailPacketType)packet.ReadByte())
            {
                case MailPacketType.LIST:
                    MailManager.Instance.ShowList(packet.ReadInt(), packet.ReadInt(), JsonConvert.DeserializeObject<List<MailManager.UserMail>>(packet.ReadObject()));
                    break;
                case MailPacketType.DETAIL:
                    MailManager.Instance.ShowDetail(JsonConvert.DeserializeObject<MailManager.UserMail>(packet.ReadObject()));
                    break;
                case MailPacketType.UPDATE_SLOT:
                    MailManager.Instance.UpdateSlot(JsonConvert.DeserializeObject<MailManager.UserMail>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
