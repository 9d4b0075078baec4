using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One tab button of a shop: a click shows its tab's items and makes it the tab bought from.
/// </summary>
public class ShopButton : MonoBehaviour, IPointerClickHandler
{
    public GameObject tab;
    public int tabIndex;
    public TextMeshProUGUI Label;

    public void OnPointerClick(PointerEventData eventData)
    {
        ShopManager.Instance.ListButtons.ForEach(button => button.tab.SetActive(button == this));
        ShopManager.Instance.TabIndex = tabIndex;
    }
}
