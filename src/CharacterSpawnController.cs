/*
 * Each frame after characterBase.MapOk becomes true, this copies the HP from info into
 * characterBase and moves the parent Rigidbody2D toward info.X and info.Y. It teleports the body
 * when the target is very far or very close, and otherwise steers it by velocity. The resulting
 * direction goes to characterBase.H and characterBase.V.
 */
using UnityEngine;


public class CharacterSpawnController : MonoBehaviour
{
    Rigidbody2D rigi2D;
    public Transform TagetSelected;

    public float Speed = 1.5f;
    float SpeedMove = 3.7f;
    Vector2 taget;

    float H;
    float V;

    public CharacterBase characterBase;

    public Model_CharInfo info;

    public float cx;
    public float cy;

    void Start()
    {

        characterBase = this.GetComponent<CharacterBase>();
        // The Rigidbody2D is looked up on this object or a parent, and cx and cy record where it
        // starts.
        rigi2D = GetComponentInParent<Rigidbody2D>();
        this.cx = this.rigi2D.transform.position.x;

        this.cy = this.rigi2D.transform.position.y;
    }

    void Update()
    {
        if (characterBase.MapOk)
        {
            UpdateInfo();
            Move();
        }
    }

    public void UpdateInfo()
    {
        characterBase.HP = info.HP;
    }

    void Move()
    {
        float taget_x = info.X;
        float taget_y = info.Y;

        Vector3 taget = new Vector3(taget_x, taget_y);

        var distance = taget - rigi2D.transform.position;

        // With a distance of 5, the body snaps and the "Tele" trigger fires; 0.05 snaps it without
        // the trigger; 2 steers it by velocity.
        if (distance.magnitude > 4 || distance.magnitude < 0.11f)
        {
            if (rigi2D.transform.position != taget)
            {
                rigi2D.velocity = Vector2.zero;
                if (distance.magnitude > 4)
                {
                    characterBase.anim.SetTrigger("Tele");
                }
                rigi2D.transform.position = taget;
                H = 0;
                V = 0;
            }
        }
        else if(distance.magnitude != 0)
        {
                // Here the distance lies between 0.11 and 4, so the normalized direction is well
                // defined.
                H = distance.normalized.x;
                V = distance.normalized.y;
                // The sprite faces the sign of H; when H is 0, it keeps its current facing.
                if (H < 0)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                if (H > 0)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                characterBase.Speed = this.Speed;
                // With Speed at 1.5, this gives 5.55 units per second along the unit direction.
                SpeedMove = Speed * 3.7f;
                rigi2D.velocity = new Vector2(H * SpeedMove, V * SpeedMove);
        }

        // After a snap these are 0, so characterBase sees the character as idle.
        characterBase.H = H;
        characterBase.V = V;
    }


}
