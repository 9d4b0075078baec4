using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The full-screen background behind a popup: a click on it closes the popup.
/// </summary>
public class BgClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        GameCanvasManager.Instance.CloseDialogPopup();
    }
}
