using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;
using Server.Quest;

namespace Packets.Server
{
    /// <summary>
    /// The QUEST group's replies, by their first byte (QuestPacketType): each one carries the
    /// character's quests (JSON): INFO as they stand, ADD with the quest that 5/1 accepted, UPDATE after
    /// progress, FINISH after one is done. The log and the hint markers follow them.
    /// </summary>
    [PacketHandler((int)ePacketType.QUEST, "Quests")]
    public class QuestHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            packet.ReadByte();
            List<BaseQuest> quests = JsonConvert.DeserializeObject<List<BaseQuest>>(packet.ReadObject());
            Character.Instance.Quest = quests.Count > 0 ? quests : null;
            if (Character.Instance.Quest != null)
            {
                QuestContentLog.Instance.SetQuestLog();
            }
            else
            {
                QuestContentLog.Instance.SetNotHaveQuest();
            }
            GameCanvasManager.Instance.CheckQuestTips();
            return 0;
        }
    }
}
