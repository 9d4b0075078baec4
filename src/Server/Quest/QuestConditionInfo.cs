namespace Server.Quest
{
    /// <summary>
    /// What a quest condition asks: Para1 names the NPC, monster or item, Para2 the amount.
    /// </summary>
    public class QuestConditionInfo
    {
        public string Para1 { get; set; }
        public int Para2 { get; set; }
        public string CondictionTitle { get; set; }
    }
}
