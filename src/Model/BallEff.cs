using UnityEngine;

namespace Model
{
    /// <summary>
    /// A projectile that flies to its target and plays the hit effect.
    /// </summary>
    public class BallEff : MonoBehaviour
    {
        public GameObject Taget;
        public Rigidbody2D rigi2D;
        public Animator anim;
        public long TimeShown;
        public string ExType;
        public int scale;
        public int skillId;
        public int Point;
    }
}
