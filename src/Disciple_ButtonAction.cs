/*
 * Handles a click on a disciple command button: it sets every button in the scene back to the
 * inactive background, highlights the clicked one, and plays the click sound. Unless the button is
 * the menu button, it then closes the disciple panel and sends the enum value's name through
 * SenderPacket.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Disciple_ButtonAction : MonoBehaviour, IPointerClickHandler {
	public enum Disciple_ButtonAction_EnumType {

		Fowlow,
		Protect,
		Attack,
		GoHome,
		Join,
		Menu,
		detached,
	}

	public Disciple_ButtonAction_EnumType ButtonType;

	[SerializeField]
	private Image bg;

	// Start is called before the first frame update
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public void Active() {
		if (bg != null) {
			bg.sprite = Resources.Load<Sprite>("UI/nro/Bag/bg_function_active");
		}
	}
	public void Inactive() {
		if (bg != null) {
			bg.sprite = Resources.Load<Sprite>("UI/nro/Bag/bg_function");
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		SetInactiveDiscipleButton();
		this.Active();
		SoundManager.Instance.PlayClick();
		// Menu only changes the highlight; every other value also sends its name, such as
		// "Attack".
		if (ButtonType != Disciple_ButtonAction_EnumType.Menu) {
			InventoryManager.Instance.OpenDisciplePanel(false);
			SenderPacket.Instance.CallDisciple(ButtonType.ToString());
		}
	}

	public void SetInactiveDiscipleButton() {
		var allButton = GameObject.FindObjectsOfType<Disciple_ButtonAction>();
		foreach (var item in allButton) {
			item.Inactive();
		}

	}
}
