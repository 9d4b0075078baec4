using UnityEngine;

/// <summary>
/// One row of the settings tab.
/// </summary>
public class SettingButton : MonoBehaviour
{
    public SettingButtonType Type;

    public void Active()
    {
    }

    public void Click()
    {
    }
}
