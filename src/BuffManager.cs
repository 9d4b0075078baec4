using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the buff icons with their countdown.
/// </summary>
public class BuffManager : MonoBehaviour
{
    private static BuffManager m_instance;

    public static BuffManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<BuffManager>()); }
    }

    public List<Guid> ListId = new List<Guid>();
    public GameObject Perfab_BuffSlot;
    public GameObject Area;

    private Char_Buffs m_discipleBuff;

    /// <summary>
    /// A buff's icon (its Pic, a downloaded file) with the countdown, until the buff runs out.
    /// </summary>
    public void CreateSingleBuff(Char_Buffs buff)
    {
        BuffSlot slot = Instantiate(Perfab_BuffSlot, Area.transform).GetComponent<BuffSlot>();
        slot.Info = buff;
        slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/" + buff.Pic);
        slot.Canshow = true;
        ListId.Add(buff.UniqID);
    }

    /// <summary>
    /// The fusion with the disciple, shown with the disciple's avatar from the server's now; the time
    /// is in milliseconds, as the skills' times are.
    /// </summary>
    public void createDiscipleBuff(int timeSkill, DateTime serverNow)
    {
        RemoveDiscipleBuff();
        m_discipleBuff = new Char_Buffs
        {
            CharID = Character.Instance.Info.Id,
            UniqID = Guid.NewGuid(),
            IsExist = true,
            CreatedTime = serverNow,
            TimeDown = timeSkill / 1000,
            DatetimeServer = serverNow,
            Pic = "D_" + Character.Instance.DiscipleInfo.Gender
        };
        CreateSingleBuff(m_discipleBuff);
    }

    public void RemoveDiscipleBuff()
    {
        if (m_discipleBuff == null)
        {
            return;
        }
        foreach (BuffSlot slot in Area.GetComponentsInChildren<BuffSlot>())
        {
            if (slot.Info == m_discipleBuff)
            {
                Destroy(slot.gameObject);
            }
        }
        ListId.Remove(m_discipleBuff.UniqID);
        m_discipleBuff = null;
    }
}
