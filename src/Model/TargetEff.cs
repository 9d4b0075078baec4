using UnityEngine;

namespace Model
{
    /// <summary>
    /// An effect that stays on its target.
    /// </summary>
    public class TargetEff : MonoBehaviour
    {
        public string ExType;
        public CharacterBase characterBase;
    }
}
