using UnityEngine;

public class AIMove : MonoBehaviour
{
    public float SpeedMove = 2f;
    public Rigidbody2D rigi2D;
    public Transform TagetSelected;
    public Vector2 taget;
    bool IsGround;
    // Start is called before the first frame update
    void Start()
    {
        // The target position is captured once, so later moves of TagetSelected are not followed;
        // without a target the object idles.
        if (TagetSelected != null)
            taget = new Vector2(TagetSelected.transform.position.x,TagetSelected.transform.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (TagetSelected != null)
        {
            Vector2 targetpos = taget;
            // While touching a "Ground" trigger, the goal is 0.4 units above the current position,
            // so the object rises until it leaves that trigger.
            if (IsGround)
            {
                targetpos = new Vector2(transform.position.x,transform.position.y + 0.4f);
            }
            // Each frame moves at most SpeedMove * deltaTime. For example, 2 * 0.02 s gives 0.04
            // units.
            transform.position = Vector3.MoveTowards(transform.position, targetpos, SpeedMove * Time.deltaTime);
        }

    }
    private void OnDrawGizmos()
    {
        if(TagetSelected != null)
        {
            Gizmos.DrawLine(transform.position, TagetSelected.position);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            IsGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any one Ground collider clears the flag, even if another still overlaps.
        if (collision.tag == "Ground")
        {
            IsGround = false;
        }
    }
}
