using System.Collections.Generic;

/// <summary>
/// The local player's quick bar: skill id to slot.
/// </summary>
public class CharacterPlayMgr
{
    private static CharacterPlayMgr m_instance;

    public static CharacterPlayMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CharacterPlayMgr();
            }
            return m_instance;
        }
    }

    public Dictionary<int, int> SkillQuickBar = new Dictionary<int, int>();
}
