// Stand-in for the Unity engine: keyboard input, fed by the host. A pressed key is down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        // Presses a key for the next frame.
        public static void PressKey(KeyCode key)
        {
            s_down.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return s_down.Count > 0; }
        }

        // The key events of this frame: keys pressed now go down, keys pressed last frame come up.
        internal static IEnumerable<Event> Events()
        {
            List<Event> events = new List<Event>();
            foreach (KeyCode key in s_down)
            {
                events.Add(new Event { type = EventType.KeyDown, keyCode = key });
            }
            foreach (KeyCode key in s_up)
            {
                events.Add(new Event { type = EventType.KeyUp, keyCode = key });
            }
            return events;
        }

        internal static void EndFrame()
        {
            s_up.Clear();
            s_up.UnionWith(s_down);
            s_down.Clear();
        }
    }
}
