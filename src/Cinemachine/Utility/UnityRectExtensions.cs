using UnityEngine;
using Cinemachine.Utility;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Unity's Rect class is missing a few fairly obvious extensions
    /// </summary>
    public static class UnityRectExtensions
    {
        /// <summary>Create a replica of Rect that is inflated by the specified delta</summary>
        /// <param name="r">The Rect to inflate</param>
        /// <param name="delta">The amount by which to inflate each of the Vector2's components</param>
        /// <returns>A Rect that is delta larger than the input Rect</returns>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // Delta is added on every side, so a 10 x 4 rect with delta (1, 1) becomes 12 x 6
            // around the same centre. A negative delta shrinks it.
            return new Rect(
                    r.xMin - delta.x, r.yMin - delta.y, 
                    r.width + delta.x * 2,  r.height + delta.y * 2);
        }
    }
}
