using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The GUILD group's replies, by their first byte; no enum names them, so a reply takes the number
    /// of the request it answers, and the guild itself the free number 2. All carry JSON.
    /// 0: the guild list. 2: the character's guild, or null for none. 3: guild chat lines.
    /// 4: an invitation into a guild (invite id, inviter's id and name). 7: requests to join.
    /// 8: a guild's members, seen as guests. 9: the guild's members. 13: the donation log.
    /// 19: the guild maps.
    /// </summary>
    [PacketHandler((int)ePacketType.GUILD, "Guild")]
    public class GuildHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            GuildMgr guild = GuildMgr.Instance;
            switch (packet.ReadByte())
            {
                case 0:
                    guild.ShowGuilds(Read<List<GuildInfo>>(packet));
                    break;
                case 2:
                    guild.ShowGuild(Read<GuildInfo>(packet));
                    break;
                case 3:
                    guild.AddChat(Read<List<GuildMessage>>(packet));
                    break;
                case 4:
                    guild.Invite(packet.ReadInt(), packet.ReadInt(), packet.ReadString());
                    break;
                case 7:
                    guild.ShowRequests(Read<List<GuildMessage>>(packet));
                    break;
                case 8:
                    guild.ShowGuests(Read<List<ListPlayerByMember.GuildPlayerInfo>>(packet));
                    break;
                case 9:
                    guild.ShowMembers(Read<List<ListPlayerByMember.GuildPlayerInfo>>(packet));
                    break;
                case 13:
                    guild.ShowLogs(Read<List<GuildMessage>>(packet));
                    break;
                case 19:
                    guild.ShowMaps(Read<List<GuildOpenMap>>(packet));
                    break;
            }
            return 0;
        }

        private static T Read<T>(GSPacketIn packet)
        {
            return JsonConvert.DeserializeObject<T>(packet.ReadObject());
        }
    }
}
