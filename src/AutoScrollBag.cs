using UnityEngine;

/// <summary>
/// Scrolls a bag's list so that the selected slot is in view.
/// </summary>
public class AutoScrollBag : MonoBehaviour
{
    public void HandleOnSelectChange(GameObject selected)
    {
    }
}
