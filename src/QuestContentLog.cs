/*
 * Builds the rich-text quest log shown in one TextMeshPro field. SetQuestLog walks
 * Character.Instance.Quest and writes, for each quest, its title, condition progress, finish
 * message and detail, plus a completed marker when the quest data says so. SetNotHaveQuest
 * replaces the text with a fixed message. The static Instance getter finds the scene's component
 * on first use, and Start stores it as well.
 */
using System;
using Server;
using Server.Quest;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuestContentLog : MonoBehaviour
{
    private static QuestContentLog instance;
    [SerializeField]
    private TextMeshProUGUI QuestLog;

    /// <summary>
    /// Returns the cached component and searches the scene only while nothing is cached, so it can
    /// still return null when the scene has no such component.
    /// </summary>
    public static QuestContentLog Instance
    {
        get
        {
            if (instance == null)
            {
                try
                {
                    instance = FindObjectOfType<QuestContentLog>();
                }
                catch
                {
                }
            }
            return instance;
        }
    }
    void Start()
    {
        instance = FindObjectOfType<QuestContentLog>();
        QuestLog.alignment = TextAlignmentOptions.Midline;
    }

    void Update()
    {
    }
    public void SetQuestLog()
    {
        QuestLog.text = getStringQuest();
    }
    public void SetNotHaveQuest()
    {
        QuestLog.text = "Hiện tại không còn nhiệm vụ nào để giao cho bạn, hãy đi kiếm vùng đất mới theo chỉ dẫn hoặc theo dõi thường xuyên thông tin tại trochoi.example để cập nhật những thông báo mới nhất.";
    }
    string getStringQuest()
    {
        string temp = "";

        foreach (var quest in Character.Instance.Quest)
        {
            // Each quest adds its title centred in grey and bold, then its condition lines, then
            // the finish message with a newline added (empty when null), then the detail.
            temp += string.Format("<align=center><color=#555555><b>{0}</b></color></align>\n<color=#1085f8>{1}</color>\n<color=#005325>{2}</color>\n<color=#005325>{3}</color>", quest.Info.Title, GetQuestConditionString(quest), (quest.Info.FinishMes != null ? quest.Info.FinishMes : "") + "\n", quest.Info.Detail);

            if (quest.Data.IsComplete)
            {
                temp += "(Hoàn thành)";
            }
        }
        // Turns literal backslash-n pairs in the stored texts into real line breaks, in one pass
        // over the assembled string.
        temp = temp.Replace("\\n", "\n");
        return temp;
    }
    string GetQuestConditionString(BaseQuest quest)
    {
        string temp = "";

        // Shown progress is Para2 minus the quest's ConditionN counter. For example, with Para2 10
        // and Condition2 4, the second line reads (6/10). Only indexes 0 to 3 have a counter, so
        // any later condition prints an empty line unless its title is "...".
        for (int i = 0; i < quest.ListCondition.Count; i++)
        {
            string condiction = "";
            switch (i)
            {
                case 0:
                    // Strengthen conditions always show a total of 1: a zero Condition1 prints
                    // (1/1), and otherwise the line shows Para2 minus Condition1 over 1.
                    if (quest.ListCondition[i].Info.Para1 == "Strengthen")
                    {
                        if (quest.Data.Condition1 == 0)
                        {
                            condiction = quest.ListCondition[i].Info.CondictionTitle + " (1/1)";
                        }
                        else
                        {
                            condiction = quest.ListCondition[i].Info.CondictionTitle + " (" + (quest.ListCondition[i].Info.Para2 - quest.Data.Condition1).ToString() + "/1)";
                        }
                    }
                    else
                    {
                        condiction = quest.ListCondition[i].Info.CondictionTitle + " (" + (quest.ListCondition[i].Info.Para2 - quest.Data.Condition1).ToString() + "/" + quest.ListCondition[i].Info.Para2.ToString() + ")";
                    }
                    break;
                case 1:
                    condiction = quest.ListCondition[i].Info.CondictionTitle + " (" + (quest.ListCondition[i].Info.Para2 - quest.Data.Condition2).ToString() + "/" + quest.ListCondition[i].Info.Para2.ToString() + ")";
                    break;
                case 2:
                    condiction = quest.ListCondition[i].Info.CondictionTitle + " (" + (quest.ListCondition[i].Info.Para2 - quest.Data.Condition3).ToString() + "/" + quest.ListCondition[i].Info.Para2.ToString() + ")";
                    break;
                case 3:
                    condiction = quest.ListCondition[i].Info.CondictionTitle + " (" + (quest.ListCondition[i].Info.Para2 - quest.Data.Condition4).ToString() + "/" + quest.ListCondition[i].Info.Para2.ToString() + ")";
                    break;
            }

            //Xử lý check nhiệm vụ đặc biệt có condictiontitle = "..."
            if(quest.ListCondition[i].Info.CondictionTitle == "...")
            {
                // A title of "..." is printed on its own and replaces any count chosen above.
                condiction = quest.ListCondition[i].Info.CondictionTitle;
            }

            temp += "<color=#0080fe>" + " - " + condiction + "\n</color>";
        }

        // An extra line is added when the quest data has a non-empty StrIsAllCondictionFinish
        // text.
        if (!string.IsNullOrEmpty(quest.Data.StrIsAllCondictionFinish))
        {
            temp += "<color=#0080fe>" + " - " + quest.Data.StrIsAllCondictionFinish + "\n</color>";
        }
        return temp;
    }
}
