using System.Collections.Generic;

namespace Server.Quest
{
    /// <summary>
    /// An accepted quest: its info, its conditions and the player's counters.
    /// </summary>
    public class BaseQuest
    {
        public QuestInfo Info { get; set; }
        public QuestData Data { get; set; }
        public List<QuestCondition> ListCondition { get; set; } = new List<QuestCondition>();
    }
}
