// Stand-in for the Unity engine: logging, the application and its data folder, PlayerPrefs, Resources,
// keys, attributes, and the engine's components, which hold their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        PS4 = 25,
        XboxOne = 27,
        Switch = 32,
        GameCoreXboxSeries = 36,
        GameCoreXboxOne = 37,
        PS5 = 38,
    }

    public static class Application
    {
        // The setting that names the data folder.
        public const string DataFolderVariable = "GAME_DATA_DIR";

        /// <summary>
        /// Always Linux player in this stub, whereas Unity reports the platform the game actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// Always true here, while Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static int targetFrameRate { get; set; }

        // No browser here: the address is written to the log.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        // The host ends the player when this is raised.
        public static event Action quitting;

        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataFolderVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub; Unity reports the real window or display size.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    // Kept in one file, "prefs.txt", under the data folder: a key and its value on each line, escaped.
    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 2)
                    {
                        prefs[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
                    }
                }
            }
            return prefs;
        }

        private static void Save(Dictionary<string, string> prefs)
        {
            File.WriteAllLines(FilePath, prefs.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            Save(prefs);
        }

        public static void DeleteAll()
        {
            File.Delete(FilePath);
        }
    }

    // Missing art and sound: every path gives a blank placeholder of the asked type.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// Never null here, unlike Unity, which returns null when nothing of that type is at the
        /// path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
            return placeholder;
        }
    }

    public class Sprite : Object
    {
        public Vector4 border;

        /// <summary>
        /// The texture, rect and pivot are ignored, so the sprite has no image or size, unlike
        /// Unity's Sprite.Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    // Image bytes are not decoded; the size stays as made.
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Any non-empty array counts as loaded, whereas Unity returns false for bytes it cannot
        /// decode and resizes the texture to the image.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            return data.Length > 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    // There are no animator controllers, so an animator has no parameters of its own.
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public AnimatorControllerParameter[] parameters
        {
            get { return new AnimatorControllerParameter[0]; }
        }

        private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            m_parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            m_parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_parameters[name] = value;
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    // Moves by its velocity each fixed step; there are no collisions and no gravity.
    public class Rigidbody2D : Behaviour
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        internal void Step(float dt)
        {
            if (bodyType != RigidbodyType2D.Static && velocity != Vector2.zero)
            {
                transform.position += (Vector3)(velocity * dt);
            }
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// The mode is ignored and the force goes straight into velocity; Unity scales it by mass
        /// or by the fixed step, depending on the mode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // A box around the object's position (scale and rotation aside).
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 distance = (Vector2)(transform.position - other.transform.position) + offset - other.offset;
            return Mathf.Abs(distance.x) < (size.x + other.size.x) / 2 && Mathf.Abs(distance.y) < (size.y + other.size.y) / 2;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>(); }
        }

        // An orthographic camera looking at its own position: the view spans 2 * size high and the
        // screen's aspect wide.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            float h = orthographicSize * 2f;
            float w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / w + 0.5f, (position.y - c.y) / h + 0.5f, position.z - c.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.gameObject.GetComponent<Canvas>();
                    if (c != null)
                    {
                        root = c;
                    }
                }
                return root;
            }
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        MiddleCenter = 4,
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum EventType
    {
        KeyDown = 4,
        KeyUp = 5,
    }

    // The GUI event of the current OnGUI call: the frame loop calls OnGUI once for each key event.
    public class Event
    {
        public EventType type;
        public KeyCode keyCode;

        public static Event current { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        C = 99,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        R = 114,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        RightShift = 303,
        LeftShift = 304,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, whereas Unity keeps it in the attribute's header field;
        /// RangeAttribute below likewise drops min and max.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteAlways : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
