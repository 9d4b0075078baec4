// Stand-in for the Unity engine: Instantiate. A GameObject is copied with its children and components;
// references that point inside the copied tree are pointed at the copies, as Unity does for prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Object).Assembly);
                }
            }
            Transform t = root.transform;
            // The rotation argument is never applied in this stub, unlike Unity, which gives the
            // copy that rotation.
            if (position.HasValue)
            {
                t.SetParent(parent, false);
                t.position = position.Value;
            }
            else
            {
                t.SetParent(parent, worldSpace);
            }
            EngineLoop.RefreshActivation(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Only position, scale and the rect fields are copied in this stub, unlike Unity,
            // which also copies each transform's rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in source.m_components.Skip(1))
            {
                if (c.m_destroyed)
                {
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                componentCopy.m_gameObject = copy;
                if (c is Behaviour b)
                {
                    ((Behaviour)componentCopy).m_enabled = b.m_enabled;
                }
                copy.m_components.Add(componentCopy);
                map[c] = componentCopy;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies what Unity serializes: for the game's classes the public and [SerializeField] fields,
        // for the engine's own components all their state.
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool allFields)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = allFields || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !Serializable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool Serializable(Type type)
        {
            if (type.IsArray)
            {
                return Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || typeof(Events.UnityEventBase).IsAssignableFrom(type)
                || ((type.Attributes & TypeAttributes.Serializable) != 0 && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type))
                || (type.IsValueType && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Events.UnityEventBase e)
            {
                return e.CopyWith(target => target is Object to && map.TryGetValue(to, out Object mapped) ? mapped : target);
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // In this stub, a value of a [Serializable] class is the same instance in the copy and
            // the original, unlike Unity, which gives the copy its own instance.
            return value;
        }
    }
}
