using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a bag's list so that the selected slot is in view.
/// </summary>
public class AutoScrollBag : MonoBehaviour
{
    public void HandleOnSelectChange(GameObject selected)
    {
        Transform content = selected.transform.parent;
        if (content.childCount > 1)
        {
            // The first slot is at the top (1), the last at the bottom (0).
            GetComponent<ScrollRect>().verticalNormalizedPosition = 1 - (float)selected.transform.GetSiblingIndex() / (content.childCount - 1);
        }
    }
}
