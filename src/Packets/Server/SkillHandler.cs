using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The SKILL group's replies, by their first byte (SkillPacketType): SHORTCUT carries the skill ids
    /// of the shortcut bar's slots (JSON, -1 for an empty one), which the bar is built from again.
    /// </summary>
    [PacketHandler((int)ePacketType.SKILL, "Skills")]
    public class SkillHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((SkillPacketType)packet.ReadByte())
            {
                case SkillPacketType.SHORTCUT:
                    Character.Instance.ListSkillShortcut = JsonConvert.DeserializeObject<List<int>>(packet.ReadObject());
                    GameCanvasManager.Instance.CreateSkillShortCut();
                    break;
            }
            return 0;
        }
    }
}
