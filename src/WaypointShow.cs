/*
 * Shows a child UI element and registers this object's GateClick on the Character singleton while
 * a Player-tagged collider is inside the trigger, undoing both on exit.
 */
using UnityEngine;

public class WaypointShow : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            transform.GetComponentsInChildren<RectTransform>()[1].localScale = new Vector3(1, 1, 0);
            Character.Instance.GateClick = GetComponentInChildren<GateClick>();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            transform.GetComponentsInChildren<RectTransform>()[1].localScale = new Vector3(0, 0, 0);
            Character.Instance.GateClick = null;
        }
    }
}
