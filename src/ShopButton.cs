using TMPro;
using UnityEngine;

/// <summary>
/// One tab button of a shop.
/// </summary>
public class ShopButton : MonoBehaviour
{
    public GameObject tab;
    public int tabIndex;
    public TextMeshProUGUI Label;
}
