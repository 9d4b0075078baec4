/*
 * Tab buttons that act as a radio group over every Disciple_ButtonTab in the scene. A click puts
 * every tab into the inactive look, with the grey label, the _image_tat sprite and both windows
 * hidden. The clicked tab then shows the active look and its own two windows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class Disciple_ButtonTab : MonoBehaviour, IPointerClickHandler
{
	[SerializeField] private Image _image;
	[SerializeField] private TextMeshProUGUI _text;
	[SerializeField] private GameObject _window;
	[SerializeField] private GameObject _windowsInfo;
	[SerializeField] private Sprite _image_bat;
	[SerializeField] private Sprite _image_tat;
	
	public void OnPointerClick (PointerEventData eventData) {
		// Clearing all tabs also clears this one, so SetActive has to run afterwards or its
		// changes would be undone.
		SetInactiveAllButton();
		SetActive();
	}

    void Start()
    {
        
    }
    void Update()
    {
        
    }
    public void SetActive() {
		ColorUtility.TryParseHtmlString("#005325", out Color activeColor); 
		_image.sprite = _image_bat;
		_text.color = activeColor;
		_window.SetActive(true);
		_windowsInfo.SetActive(true);
	}

	public void SetInactiveButton() {
		ColorUtility.TryParseHtmlString("#555555", out Color inactiveColor); 
		_image.sprite = _image_tat;
		_text.color = inactiveColor;
		_window.SetActive(false);
		_windowsInfo.SetActive(false);
	}

	public void SetInactiveAllButton() {
		// FindObjectsOfType leaves out inactive objects by default, so a tab on a disabled
		// GameObject is not reset here.
		Disciple_ButtonTab[] arrButtonTabObj = FindObjectsOfType<Disciple_ButtonTab>();
        foreach (var buttonTabObj in arrButtonTabObj)
        {
            buttonTabObj.SetInactiveButton();
        }
	}


}
