using UnityEngine;

/// <summary>
/// The quick-use health item button: how many are left, and using one.
/// </summary>
public class HealthButton : MonoBehaviour
{
    public void UpdateCount()
    {
    }

    public void UseHealth()
    {
    }
}
