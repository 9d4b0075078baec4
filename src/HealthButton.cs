using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The quick-use health item button: how many health items the main bag holds, and using one.
/// </summary>
public class HealthButton : MonoBehaviour
{
    // The template type of the items this button counts and uses.
    [SerializeField] private int m_templateType;
    public TextMeshProUGUI TxtCount;

    private int m_count;

    public void UpdateCount()
    {
        m_count = Character.Instance.MainBag_Left.GetItemByType(m_templateType).Sum(item => item.Count);
        TxtCount.text = m_count.ToString();
    }

    public void UseHealth()
    {
        if (m_count > 0)
        {
            SenderPacket.Instance.SendUseItemHealth();
        }
    }
}
