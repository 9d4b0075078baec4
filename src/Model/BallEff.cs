using UnityEngine;

namespace Model
{
    /// <summary>
    /// A projectile: it waits until its time to show (TimeShown, ms), flies to its target and plays the
    /// hit effect (ExType) there.
    /// </summary>
    public class BallEff : MonoBehaviour
    {
        // Units a second.
        private const float Speed = 10f;

        public GameObject Taget;
        public Rigidbody2D rigi2D;
        public Animator anim;
        public long TimeShown;
        public string ExType;
        public int scale;
        public int skillId;
        public int Point;

        void Update()
        {
            if (Taget == null)
            {
                Destroy(rigi2D.gameObject);
                return;
            }
            if (mSystem.currentTimeMillis() < TimeShown)
            {
                return;
            }
            Vector2 gap = (Vector2)Taget.transform.position - rigi2D.position;
            if (gap.magnitude <= Speed * Time.deltaTime)
            {
                LoadGame.Instance.CallEff(null, Taget, ExType, 1, 0, ExType, 0.15f);
                Destroy(rigi2D.gameObject);
                return;
            }
            rigi2D.velocity = gap.normalized * Speed;
        }
    }
}
