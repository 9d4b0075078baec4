using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar (HP, MP, stamina, download) that fills to current / max and shows both numbers.
/// </summary>
public class Stat : MonoBehaviour
{
    [SerializeField] private Image content;
    [SerializeField] private TextMeshProUGUI statValue;

    private float m_currentValue;

    public float MyMaxValue { get; set; }

    public float MyCurrentValue
    {
        get { return m_currentValue; }
        set
        {
            m_currentValue = Mathf.Clamp(value, 0, MyMaxValue);
            if (content != null)
            {
                content.fillAmount = MyMaxValue > 0 ? m_currentValue / MyMaxValue : 0;
            }
            if (statValue != null)
            {
                statValue.text = m_currentValue + "/" + MyMaxValue;
            }
        }
    }
}
