namespace Server.Quest
{
    /// <summary>
    /// The player's progress in a quest; each counter counts down to 0.
    /// </summary>
    public class QuestData
    {
        public int CurrentCondiction { get; set; }
        public int Condition1 { get; set; }
        public int Condition2 { get; set; }
        public int Condition3 { get; set; }
        public int Condition4 { get; set; }
        public bool IsComplete { get; set; }
        public string StrIsAllCondictionFinish { get; set; }
    }
}
