using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float speed = 5f;
    public Transform target;

    private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Needs target to be set. At the target's exact position the direction is zero, so
        // horizontal speed becomes 0.
        var dir = (target.position - transform.position).normalized;

        // Only horizontal speed is driven; vertical velocity is kept so gravity still acts.
        rb.velocity = new Vector2(dir.x * speed, rb.velocity.y);

        // Faces the target by mirroring: x scale is -1 while the target is to the right and 1 to
        // the left. A zero x keeps the last facing.
        if(dir.x > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if(dir.x < 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
