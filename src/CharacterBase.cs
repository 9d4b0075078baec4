/*
 * Plays a 2D character's animations and controls when it falls, driven by the H, V and HP fields
 * that other code sets. Update waits until an object tagged MapGrid exists, reports FinishLoadMap
 * once, and from then on runs SetAnimator and FlyAndGravity each frame. Moving turns gravity off;
 * hanging idle in the air counts down FlyTimeout seconds before Gravity applies. Ground triggers
 * set IsGround.
 */
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
    public Rigidbody2D rigi2D;
    public float H;
    public float V;
    public bool IsGround;
    public float _FlyTimeoutDelta;
    public Animator anim;
    public string SkillName;
    public float Speed = 1;
    public float HP;
    public bool IsFacingRight = true;
    public bool MapOk = false;
    public float Gravity=20;
    public float FlyTimeout=1;
    private void Start()
    {
        _FlyTimeoutDelta = FlyTimeout;
        anim = GetComponent<Animator>();
        // The Rigidbody2D is searched on this object and its parents, so the body can sit on a
        // parent object.
        rigi2D = GetComponentInParent<Rigidbody2D>();
        SkillName = "";
        anim.speed  = Speed;
    }

    public HeadObjectInfo HeadObject;

    private void Update()
    {
        if (MapOk)
        {
            SetAnimator();
            FlyAndGravity();
        }
        else
        {
            // Polled every frame until found; MapOk is never reset here, so FinishLoadMap is sent
            // once per instance.
            if (GameObject.FindGameObjectWithTag("MapGrid") != null)
            {
                MapOk = true;
                SenderPacket.Instance.FinishLoadMap();
            }
        }
    }
    void SetAnimator()
    {
        // SkillName is cleared after firing, so each skill trigger is sent once.
        if (SkillName != "")
        {
            anim.SetTrigger(SkillName);
            SkillName = "";
        }

        // Pressing down while grounded zeroes the timer the animator reads.
        if (IsGround && V == -1)
        {
            _FlyTimeoutDelta = 0;
        }
        // Facing flips by mirroring x scale, only on H of exactly -1 or 1.
        if (IsFacingRight && H == -1)
        {
            transform.localScale = new Vector3(-1f, 1, 1);
            IsFacingRight = false;
        }
        if (!IsFacingRight && H == 1)
        {
            transform.localScale = new Vector3(1, 1, 1);
            IsFacingRight = true;
        }
        // Moving plays at normal speed; idle uses Speed.
        if (H != 0 || V != 0)
        {
            anim.speed  = 1;
        }
        else
        {
            anim.speed = Speed;
        }
        anim.SetBool("IsGround", IsGround);
        anim.SetFloat("H", Mathf.Abs(H));
        anim.SetFloat("V", Mathf.Abs(V));

        anim.SetFloat("FlyTimeoutDelta", Mathf.Abs(_FlyTimeoutDelta));
        if (HP <= 0)
        {
            rigi2D.velocity = Vector2.zero;
            anim.SetBool("DeBuff-Die", true);
        }
        else
        {
            anim.SetBool("DeBuff-Die", false);
        }

        if(Utils.HasParameter(anim, "HP"))
        {
            anim.SetFloat("HP", HP);
        }
    }

    /// <summary>
    /// Example: FlyTimeout 1, idle in the air, the timer drops by deltaTime each frame; once below
    /// zero, gravityScale becomes Gravity (20).
    /// </summary>
    void FlyAndGravity()
    {
        if (H != 0 || V != 0)
        {
            rigi2D.gravityScale = 0;
            if (!IsGround)
            {
                _FlyTimeoutDelta = FlyTimeout;
            }
        }
        else
        {
            if (!IsGround)
            {
                if (_FlyTimeoutDelta >= 0)
                {
                    _FlyTimeoutDelta -= Time.deltaTime;
                }
                else
                {
                    // Below TileMap.minY minus 4.4, the body is moved to y 0.
                    if (rigi2D.transform.position.y < TileMap.minY - 4.4f)
                    {
                        rigi2D.transform.position = new Vector2(rigi2D.transform.position.x, 0);
                    }

                    rigi2D.gravityScale = Gravity;
                }
            }
            else
            {
                _FlyTimeoutDelta = 0;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            // Landing turns gravity off until the next idle timeout in the air.
            rigi2D.gravityScale = 0;
            IsGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            IsGround = false;
        }
    }
}
