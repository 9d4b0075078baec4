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

    public void CreateSingleBuff(Char_Buffs buff)
    {
    }

    public void createDiscipleBuff(int timeSkill, DateTime serverNow)
    {
    }

    public void RemoveDiscipleBuff()
    {
    }
}
