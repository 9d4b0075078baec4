using TMPro;
using UnityEngine;

/// <summary>
/// Pops a floating text (damage, heal, exp) over its object for one second.
/// </summary>
public class TextEffect : MonoBehaviour
{
    public enum TextEfectType
    {
        ADD,
        REDUCE,
        CRIT
    }

    public void ShowText(string text, TextEfectType type)
    {
        GameObject obj = Instantiate(GameObjectManager.Instance.TextEffect, transform);
        TextMeshProUGUI label = obj.GetComponentInChildren<TextMeshProUGUI>();
        label.text = text;
        ColorUtility.TryParseHtmlString(type == TextEfectType.ADD ? "#4CFF4C" : type == TextEfectType.CRIT ? "#FFD700" : "#FF4C4C", out Color color);
        label.color = color;
        Destroy(obj, 1f);
    }
}
