using UnityEngine;
using Cinemachine.Utility;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Set of Quaternion extensions that fill in some gaps in the
    /// Unity API's coverage of quaternion operations. Cinemachine
    /// uses these for its own purposes.
    /// </summary>
    public static class UnityQuaternionExtensions
    {
        /// <summary>Spherically interpolates between qA and qB by t, which is clamped to the range (0,1).</summary>
        /// <param name="qA">The quaternion to interpolate from</param>
        /// <param name="qB">The quaternion to interpolate to</param>
        /// <param name="t">The amount to interpolate</param>
        /// <param name="up">The plane to interpolate in</param>
        /// <returns>The interpolated quaternion</returns>        
        public static Quaternion SlerpWithReferenceUp(Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            Vector3 vA = qA * Vector3.forward;
            Vector3 vB = qB * Vector3.forward;

            // Both headings are flattened onto the plane whose normal is up.
            var pA = vA.ProjectOntoPlane(up);
            var pB = vB.ProjectOntoPlane(up);

            // both vectors are parallel to the reference up
            if (pA.AlmostZero() || pB.AlmostZero())
                return Quaternion.Slerp(qA, qB, t);

            // Move the vectors so that they're parallel to the plane, 
            // and calculate the projected lookRotations from that
            Quaternion qBase = Quaternion.LookRotation(pA, up);
            // Both rotations are expressed relative to A's flattened heading, so the euler angles
            // measure turns about up.
            Quaternion qLookA = Quaternion.Inverse(qBase) * qA;
            Quaternion qLookB = Quaternion.Inverse(qBase) * qB;

            // interpolate each euler angle in the plane,
            // then move the quaternions back to world coordinates
            var eulerA = qLookA.eulerAngles;
            var eulerB = qLookB.eulerAngles;
            // LerpAngle goes the short way round and clamps t, so 350 to 10 at t = 0.5 gives 360,
            // not 180.
            return qBase * Quaternion.Euler(
                Mathf.LerpAngle(eulerA.x, eulerB.x, t), 
                Mathf.LerpAngle(eulerA.y, eulerB.y, t), 
                Mathf.LerpAngle(eulerA.z, eulerB.z, t));
        }

        /// <summary>Normalize a quaternion</summary>
        /// <param name="q">The quaternion to normalize</param>
        /// <returns>The normalized quaternion</returns>
        public static Quaternion Normalized(this Quaternion q)
        {
            // A near-zero quaternion comes back as all zeros, not as identity.
            var v = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        /// <summary>
        /// Get the rotations, first about the up axis and then about the rotated
        /// right axis, that bring the forward direction of an orientation
        /// onto a target direction.
        /// </summary>
        /// <param name="orient">Starting orientation</param>
        /// <param name="lookAtDir">Desired look direction</param>
        /// <param name="worldUp">The world up direction against which the look direction is
        /// measured.</param>
        /// <returns>X and Y angular offsets describing the rotation of the
        /// camera towards the look-at target</returns>
        public static Vector2 GetCameraRotationToTarget(
            this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // A zero direction defines no rotation.
            if (lookAtDir.AlmostZero())
                return Vector2.zero;

            // work starts in local space where the camera is at the origin
            Quaternion localToWorld = Quaternion.Inverse(orient);

            // world up in camera-local coordinates
            Vector3 up = localToWorld * worldUp;

            // transform the look at dir to camera-local coordinates
            lookAtDir = localToWorld * lookAtDir;

            // Calculate x angle as rotation of lookAt vector projected on the local X plane.
            // The local X plane has "up" as its normal.  We use the forward axis as
            // a zero-point reference.
            float angleX = 0;
            // A target straight along up has no heading, so angleX stays 0.
            Vector3 vA = lookAtDir.ProjectOntoPlane(up);
            if (!vA.AlmostZero())
            {
                Vector3 vB = Vector3.forward.ProjectOntoPlane(up);
                if (vB.AlmostZero())
                {
                    // Forward is parallel to camera up: use world up as reference
                    if (Vector3.Dot(vB, up) > 0)
                        vB = Vector3.down.ProjectOntoPlane(up);
                    else
                        vB = Vector3.up.ProjectOntoPlane(up);
                }
                // The return value puts this heading angle in y and the pitch in x, the same order
                // ApplyCameraRotation reads.
                angleX = vB.SignedAngle(vA, up);
            }

            // Rotate the camera around the up axis by the x angle calculated above
            Quaternion qOut = Quaternion.AngleAxis(angleX, up);

            // Calculate Y angle as rotation from the rotated forward axis to the lookAt
            // vector, about the rotated right axis.
            return new Vector2((qOut * Vector3.forward).SignedAngle(lookAtDir, qOut * Vector3.right), angleX);
        }

        /// <summary>
        /// Apply a rotation to an orientation: the X value about the local right axis,
        /// then the Y value about the world up direction.
        /// </summary>
        /// <param name="orient">Starting orientation</param>
        /// <param name="rot">X and Y axis rotation values</param>
        /// <param name="worldUp">The world up direction against which the rotation 
        /// values are specified.</param>
        /// <returns>The rotated quaternion</returns>
        public static Quaternion ApplyCameraRotation(
            this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            // rot.x is applied on the right of orient, so it pitches about the camera's own right
            // axis.
            var localToWorld = Quaternion.AngleAxis(rot.x, Vector3.right);
            // rot.y is applied on the left, so it turns about worldUp in world space after the
            // pitch.
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * localToWorld;
        }
    }
}
