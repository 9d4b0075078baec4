/*
 * Each frame while the window is active, shows the player's DauThan state in two text lines, based
 * on server time. There are three states: upgrading, with a countdown to the end of the upgrade;
 * collecting, with count over maximum and a minutes:seconds wait; and ready to claim, with count
 * over maximum. The maximum comes from getCountDauthan. Click sends NPC talk request 5.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MagicTreeClick : MonoBehaviour
{
    public GameObject PanelHead;
    public GameObject windows; 
    public Text Line1;
    public Text Line2;
    float lastClick; float interval = .4f;  // .4 seconds
    private void Start()
    {
    }
    /// <summary>
    /// Searches the object and all its descendants, inactive ones included, and returns the first
    /// object with the given name, or null.
    /// </summary>
    public GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }

    void Update()
    {
        if(windows.activeSelf == true)
        {
            // Shows nothing until the character info has loaded.
            if (Character.Instance.Info == null) return;
            int num = 0;
            // The upgrade end time being before server time means no upgrade is running.
            if(Character.Instance.Info.DauThanGetTimeUpgrade < Character.Instance.Info.ServerTime)
            {
                num = this.getCountDauthan(Character.Instance.Info.DauThanLevel);
                if(Character.Instance.Info.DauThanCount < num)
                {
                    Line1.text = Character.Instance.Info.DauThanCount + "/" + num;
                    // The countdown shows only while the next gain time is still ahead of server
                    // time. Otherwise the claim message is shown.
                    if (Character.Instance.Info.DauThanGetTime> Character.Instance.Info.ServerTime && Character.Instance.Info.DauThanCount< num)
                    {
                        TimeSpan time = Character.Instance.Info.DauThanGetTime - Character.Instance.Info.ServerTime;
                        TimeSpan t = TimeSpan.FromSeconds(time.TotalSeconds);
                        // The mm:ss format shows only the minutes and seconds parts. A wait of
                        // 1h05m03s shows as 05:03.
                        Line2.text = t.ToString(@"mm\:ss");
                    }
                    else
                    {
                        Line1.text = "Có thể nhận";
                        Line2.text = Character.Instance.Info.DauThanCount + "/" + num;
                    }
                }
                else
                {
                    Line1.text = "Có thể nhận";
                    Line2.text = Character.Instance.Info.DauThanCount + "/" + num;
                }
                
            }
            else
            {
                Line1.text = "Đang nâng cấp";
                TimeSpan time = Character.Instance.Info.DauThanGetTimeUpgrade - Character.Instance.Info.ServerTime;
                TimeSpan t = TimeSpan.FromSeconds(time.TotalSeconds);
                // Zero leading units are then dropped. For example, 0 days 2 h 3 m 4 s ends as
                // "02h:03':04".
                Line2.text = t.ToString("dd") + "d:" + t.ToString("hh") + "h:" + t.ToString("mm") + "':" + t.ToString("ss");
                if (int.Parse(t.ToString("dd")) == 0)
                {
                    Line2.text = t.ToString("hh") + "h:" + t.ToString("mm") + "':" + t.ToString("ss");
                }
                if (int.Parse(t.ToString("dd")) == 0 && int.Parse(t.ToString("hh")) == 0)
                {
                    Line2.text = t.ToString("mm") + "':" + t.ToString("ss");
                }
            }
        }
    }

    /// <summary>
    /// Levels 1 to 10 give 2 × level + 3, so level 4 gives 11. Any other level gives 0, and with a
    /// maximum of 0 Update shows the claim state with count/0.
    /// </summary>
    public int getCountDauthan(int DauThanLevel)
    {
        /*
           Level 1: --> 5

            Level 2: --> 7

            Level 3: --> 9

            Level 4: --> 11

            Level 5: --> 13

            Level 6: --> 15

            Level 7: --> 17

            Level 8: --> 19

            Level 9: --> 21

            Level 10: --> 23
         */
        int num = 0;
        switch (DauThanLevel)
        {
            case 1:
                num = 5;
                break;
            case 2:
                num = 7;
                break;
            case 3:
                num = 9;
                break;
            case 4:
                num = 11;
                break;
            case 5:
                num = 13;
                break;
            case 6:
                num = 15;
                break;
            case 7:
                num = 17;
                break;
            case 8:
                num = 19;
                break;
            case 9:
                num = 21;
                break;
            case 10:
                num = 23;
                break;
        }
        return num;
    }

    public void Click()
    {
        SenderPacket.Instance.SendNpcTalk(5);
    }

}
