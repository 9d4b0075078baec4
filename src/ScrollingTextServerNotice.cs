/*
 * Scrolls notice text left by 1.8 local units per fixed step, from its starting x until x reaches
 * minus the text's preferred width, then hides the container. Call SetValue after changing the
 * text; until it first runs both bounds are zero and the container hides at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ScrollingTextServerNotice : MonoBehaviour {
	[SerializeField]
	TextMeshProUGUI currentText;
	[SerializeField]
	GameObject gObj;

	private float maxX;
	private float minX;
	private float currentX;
	// Use this for initialization
	void Start() {
		maxX = currentText.transform.localPosition.x;
	}

	// Update is called once per frame
	void Update() {
	}

	void FixedUpdate() {
		if (gObj.activeSelf) {
			if (currentX > minX) {
				currentX -= 1.8f;
				currentText.transform.localPosition = new Vector3(currentX, currentText.transform.localPosition.y, currentText.transform.localPosition.z);
			}
			else {
				gObj.SetActive(false);
			}
		}
	}

	public void SetValue() {
		minX = -currentText.preferredWidth;
		currentX = maxX;
	}
}
