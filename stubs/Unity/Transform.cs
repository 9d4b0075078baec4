// Stand-in for the Unity engine: the Transform hierarchy and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Vector3 m_localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            EngineLoop.RefreshActivation(gameObject);
        }

        public int GetSiblingIndex()
        {
            // A root always gets 0 here and SetAsFirstSibling leaves a root as it is, while Unity
            // orders root objects within their scene.
            return m_parent == null ? 0 : m_parent.m_children.IndexOf(this);
        }

        public void SetAsFirstSibling()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent.m_children.Insert(0, this);
            }
        }

        // Finds a child by name, or by a path of names ("A/B").
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = m_parent == null ? Vector3.one : m_parent.lossyScale;
                return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            }
        }

        // Positions combine the parents' offsets and scales; there is no rotation.
        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localPosition;
                }
                Vector3 s = m_parent.lossyScale;
                Vector3 p = m_parent.position;
                return new Vector3(p.x + m_localPosition.x * s.x, p.y + m_localPosition.y * s.y, p.z + m_localPosition.z * s.z);
            }
            set
            {
                if (m_parent == null)
                {
                    m_localPosition = value;
                    return;
                }
                Vector3 s = m_parent.lossyScale;
                Vector3 p = m_parent.position;
                m_localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1,
        }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // Same as the local position, ignoring anchors and the parent's rect, unlike Unity,
            // which measures it from the anchor reference point.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public Rect rect
        {
            // Always uses sizeDelta as the size, while Unity adds the parent's size times the
            // anchor spread.
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                // Sets sizeDelta to the size directly, while Unity first subtracts the parent's
                // size times the anchor spread.
                sizeDelta = new Vector2(size, sizeDelta.y);
            }
            else
            {
                sizeDelta = new Vector2(sizeDelta.x, size);
            }
        }
    }
}
