using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Number and time formatting, versions, and sprites from downloaded files.
/// </summary>
public static class Utils
{
    /// <summary>
    /// A short number: 1234 is "1,2K", 1234567 "1,2Tr", 1234567890 "1,2Tỷ".
    /// </summary>
    public static string DocSo(float number)
    {
        double n = number;
        if (Math.Abs(n) >= 1e9)
        {
            return (n / 1e9).ToString("0.#", Vietnamese) + "Tỷ";
        }
        if (Math.Abs(n) >= 1e6)
        {
            return (n / 1e6).ToString("0.#", Vietnamese) + "Tr";
        }
        if (Math.Abs(n) >= 1e3)
        {
            return (n / 1e3).ToString("0.#", Vietnamese) + "K";
        }
        return n.ToString("0.#", Vietnamese);
    }

    /// <summary>
    /// A whole number with its thousands marked: 1234567 is "1.234.567".
    /// </summary>
    public static string DocSoGold(this double number)
    {
        return Math.Round(number).ToString("#,0", Vietnamese);
    }

    public static string DocSoGold(this long number)
    {
        return number.ToString("#,0", Vietnamese);
    }

    private static readonly NumberFormatInfo Vietnamese = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };

    /// <summary>
    /// The time left from now to end: "1d 02:03:04", or "02:03:04" under a day.
    /// </summary>
    public static string TimeToText(DateTime end, DateTime now)
    {
        return SpanToText(end - now);
    }

    public static string MilitimeTimeToText(double milliseconds)
    {
        return SpanToText(TimeSpan.FromMilliseconds(milliseconds));
    }

    public static string secondtimeTimeToText(this int seconds)
    {
        return SpanToText(TimeSpan.FromSeconds(seconds));
    }

    private static string SpanToText(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }
        string time = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
        return span.Days > 0 ? span.Days + "d " + time : time;
    }

    // The disciple's status is the order it last took, by Disciple_ButtonAction_EnumType.
    private static readonly string[] DiscipleStatuses = { "Đi theo", "Bảo vệ", "Tấn công", "Về nhà", "Hợp thể", "", "Tách ra" };

    public static string GetStattusDisciple(int stattus)
    {
        return stattus >= 0 && stattus < DiscipleStatuses.Length ? DiscipleStatuses[stattus] : stattus.ToString();
    }

    /// <summary>
    /// Replaces the rows of an area: one from the prefab for each entry.
    /// </summary>
    public static void Rows<T, TEntry>(GameObject area, GameObject prefab, List<TEntry> entries, Action<T, TEntry> fill) where T : Component
    {
        for (int i = 0; i < area.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(area.transform.GetChild(i).gameObject);
        }
        entries.ForEach(entry => fill(UnityEngine.Object.Instantiate(prefab, area.transform).GetComponent<T>(), entry));
    }

    public static Sprite LoadImage(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprite.name = Path.GetFileName(path);
        return sprite;
    }

    public static bool HasParameter(Animator animator, string name)
    {
        return animator.parameters.Any(p => p.name == name);
    }

    /// <summary>
    /// False when the client's version is older than the newest one: "1.2.9" against "1.3" is false.
    /// </summary>
    public static bool Checkversion(string current, string max)
    {
        int[] a = current.Split('.').Select(int.Parse).ToArray();
        int[] b = max.Split('.').Select(int.Parse).ToArray();
        for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
        {
            int x = i < a.Length ? a[i] : 0;
            int y = i < b.Length ? b[i] : 0;
            if (x != y)
            {
                return x > y;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps the server's file list as the local one, so the next start downloads only what changed.
    /// </summary>
    public static void CreateFileVersion()
    {
        LoadSceneManager.Instance.FileList_Local = LoadSceneManager.Instance.FileList_Server;
        Rms.saveRMSString(LoadSceneManager.FileVersionKey, JsonConvert.SerializeObject(LoadSceneManager.Instance.FileList_Local));
    }

    /// <summary>
    /// How a skill looks at a level, from the skill's template.
    /// </summary>
    public static SkillAnimation GetSkill(int skillId, int point)
    {
        SkillTemplateFull skill = ModelManager.Instance.AllItemTemplate.Skills.FirstOrDefault(s => s.Template.id == skillId);
        return skill == null ? null : skill.Animations.FirstOrDefault(a => a.Point == point);
    }
}
