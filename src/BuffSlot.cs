/*
 * Shows how long a buff has left on a UI slot and refreshes it every frame against the character's
 * server time. Nothing is drawn until Info is set and Canshow is true.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class BuffSlot : MonoBehaviour
{
    public Image Icon;
    public TextMeshProUGUI text;
    public Char_Buffs Info;

    public bool Canshow = false;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Info == null || !Canshow) return;
        // A type 8 buff with TimeDown -1 never runs out, so it shows the infinity mark and skips
        // the countdown.
        if (Info.BuffType == 8 && Info.TimeDown == -1)
        {
            if (text != null)
            {
                text.text = "<color=#FFD700>∞</color>";
            }
            return;
        }
        // The buff ends at its creation time plus TimeDown seconds. For example, a buff created at
        // 10:00:00 with TimeDown 90 ends at 10:01:30.
        DateTime time = Info.CreatedTime.AddSeconds(Info.TimeDown);
        TimeSpan time_span = time - Character.Instance.Info.ServerTime;
        if (time_span.TotalSeconds > 0)
        {
            text.text = Utils.TimeToText(time, Character.Instance.Info.ServerTime);
        }
        else
        {
            // On expiry the id is removed from BuffManager's list before this slot object is
            // destroyed.
            BuffManager.Instance.ListId.Remove(Info.UniqID);
            Destroy(this.gameObject);
        }
    }
}
