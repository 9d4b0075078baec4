/*
 * Plain data for one quest: its id and giving NPC, title and message texts, money and experience
 * rewards, and the ids of the previous and next quests.
 */
using UnityEngine;

public class QuestInfo
{
    public int ID { get; set; }
    public int NpcId { get ; set ; }
    public string Title { get ; set ; }
    public string Detail { get; set; }
    public string ReceiveMes { get ; set ; }
    public string ReTalkMes { get ; set ; }
    public string FinishMes { get ; set ; }
    public string Tips { get ; set ; }
    public int Money { get ; set ; }
    public int Exp { get ; set ; }
    public int PreQuestID { get ; set ; }
    public int NextQuestID { get ; set ; }
}
