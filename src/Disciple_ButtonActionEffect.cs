using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Disciple_ButtonActionEffect : MonoBehaviour {
	[SerializeField]
	private GameObject m_obj;
	[SerializeField]
	private Animator m_animator;

	// Start is called before the first frame update
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public void Open() {
		// "IsOpen" must match a bool parameter in the animator controller.
		m_animator.SetBool("IsOpen", true);
	}

	public void Close() {
		m_animator.SetBool("IsOpen", false);
		StartCoroutine(HideObj());
	}

	IEnumerator HideObj() {
		yield return new WaitForSeconds(0.2f);
	}
}
