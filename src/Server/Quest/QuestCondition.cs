namespace Server.Quest
{
    /// <summary>
    /// One condition of a quest.
    /// </summary>
    public class QuestCondition
    {
        public QuestConditionInfo Info { get; set; }
    }
}
