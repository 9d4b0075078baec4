// Stand-in for the Unity packages the game uses (Spine, Cinemachine, Easy Text Effects, Anti-Cheat Toolkit)
// and for Unity's Tilemaps and SceneManagement. They hold their values; nothing is animated or drawn, and
// the virtual camera follows its target.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    // Holds the skeleton data it was given; nothing is drawn.
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public void Initialize(bool overwrite)
        {
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
    }

    public class SkeletonMecanim : SkeletonRenderer
    {
    }
}

namespace Cinemachine
{
    // Stands on the target it follows, at its own depth; the camera on the same object looks from there.
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        void LateUpdate()
        {
            if (Follow != null)
            {
                transform.position = new Vector3(Follow.position.x, Follow.position.y, transform.position.z);
            }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class DocumentationSortingAttribute : System.Attribute
    {
        public enum Level
        {
            Undoc = 0,
            API = 1,
            UserRef = 2,
        }

        public DocumentationSortingAttribute(float sortOrder, Level category)
        {
        }
    }
}

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        public const float Epsilon = 0.0001f;

        public static bool AlmostZero(this Vector3 v)
        {
            return v.magnitude * v.magnitude < Epsilon * Epsilon;
        }

        // The part of vector that lies in the plane whose normal is planeNormal.
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            Vector3 n = planeNormal.normalized;
            return vector - n * Vector3.Dot(vector, n);
        }

        // The angle in degrees from v1 to v2, signed by the side of the plane whose normal is up.
        public static float SignedAngle(this Vector3 v1, Vector3 v2, Vector3 up)
        {
            Vector3 a = v1.normalized, b = v2.normalized;
            float angle = (float)System.Math.Acos(Mathf.Clamp(Vector3.Dot(a, b), -1f, 1f)) * Mathf.Rad2Deg;
            return Vector3.Dot(Vector3.Cross(a, b), up) < 0f ? -angle : angle;
        }
    }
}

namespace EasyTextEffects
{
    public class TextEffectEntry
    {
        public enum TriggerWhen
        {
            OnStart = 0,
            Manual = 1,
        }
    }

    public class GlobalTextEffectEntry : TextEffectEntry
    {
        public Effects.Effect_Color effect;
        public TriggerWhen triggerWhen;
    }

    public class TextEffect : MonoBehaviour
    {
        public List<GlobalTextEffectEntry> globalEffects = new List<GlobalTextEffectEntry>();

        public void Refresh()
        {
        }

        public void StartManualEffects()
        {
        }
    }
}

namespace EasyTextEffects.Effects
{
    public class Effect_Color : ScriptableObject
    {
        public Gradient gradient;
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return EngineLoop.SceneObjects().Where(go => go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
    }

    // A grid of one-unit cells; no tiles are painted in the stand-in.
    public class Tilemap : Behaviour
    {
        public BoundsInt cellBounds;

        public TileBase GetTile(Vector3Int position)
        {
            return null;
        }

        public Vector3 CellToWorld(Vector3Int position)
        {
            return transform.position + new Vector3(position.x, position.y, position.z);
        }
    }

    public class TilemapCollider2D : Collider2D
    {
    }
}
