using UnityEngine;

namespace Model
{
    /// <summary>
    /// A beam between two points until its time is up.
    /// </summary>
    public class DrawLine : MonoBehaviour
    {
        public CharacterBase characterBase;
        public Transform pointA;
        public Transform pointB;
        public long Time;
    }
}
