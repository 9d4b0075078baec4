// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the components
// hold their values; clicks and selection are fed by the host through ExecuteEvents and the EventSystem.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> m_listeners = new List<Delegate>();

        // A copy whose listeners on copied objects call the copies, as a prefab's bound events do.
        internal UnityEventBase CopyWith(Func<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in m_listeners)
            {
                object target = d.Target == null ? null : map(d.Target);
                copy.m_listeners.Add(target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        private GameObject m_selected;

        public static EventSystem current
        {
            get { return FindObjectOfType<EventSystem>(); }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_selected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            // In this stub the object is only stored. Unity's EventSystem also sends a deselect
            // event to the old selection and a select event to the new one, so no selection
            // handlers ever run here.
            m_selected = selected;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);

        // Sends the event to every active handler on the object; true when one took it.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (T handler in target.GetComponents<T>())
            {
                // Only the enabled flag is checked here, so handlers on an inactive object still
                // run. Unity skips any component that is not both active and enabled.
                if (handler is Behaviour b && !b.enabled)
                {
                    continue;
                }
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                handled = true;
            }
            return handled;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3,
        }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;

        /// <summary>
        /// The body is empty in this stub, so the rect keeps its size. Unity resizes the rect to
        /// the sprite's own size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1,
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public HorizontalWrapMode horizontalOverflow;
        public bool resizeTextForBestFit;
    }

    public struct Navigation
    {
        public Selectable selectOnUp;
        public Selectable selectOnDown;
    }

    public class Selectable : UIBehaviour
    {
        private static readonly List<Selectable> s_selectables = new List<Selectable>();

        public Navigation navigation;
        public bool interactable = true;

        public static List<Selectable> allSelectables
        {
            get { return s_selectables; }
        }

        protected virtual void OnEnable()
        {
            s_selectables.Add(this);
        }

        protected virtual void OnDisable()
        {
            s_selectables.Remove(this);
        }

        public Selectable FindSelectableOnUp()
        {
            return navigation.selectOnUp ?? FindSelectable(Vector3.up);
        }

        public Selectable FindSelectableOnDown()
        {
            return navigation.selectOnDown ?? FindSelectable(Vector3.down);
        }

        // Automatic navigation: the nearest active selectable in that direction, scored as Unity does.
        private Selectable FindSelectable(Vector3 dir)
        {
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (Selectable s in s_selectables)
            {
                Vector3 d = s.transform.position - transform.position;
                float dot = Vector3.Dot(dir, d);
                if (s == this || !s.interactable || dot <= 0f)
                {
                    continue;
                }
                float score = dot / (d.magnitude * d.magnitude);
                if (score > bestScore)
                {
                    bestScore = score;
                    best = s;
                }
            }
            return best;
        }

        public virtual void Select()
        {
            EventSystem system = EventSystem.current;
            if (system != null)
            {
                system.SetSelectedGameObject(gameObject);
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled() && interactable)
            {
                onClick.Invoke();
            }
        }

        private bool isActiveAndEnabled()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : Events.UnityEvent<bool>
        {
        }

        private bool m_isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn != value)
                {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
            {
                isOn = !isOn;
            }
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public string text = "";

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Select();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2,
        }

        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public bool inertia = true;
        public RectTransform viewport;
        public RectTransform content;
        // 1 shows the top of the content, 0 its bottom.
        public float verticalNormalizedPosition = 1f;
    }

    public class RectMask2D : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1f;
        public float flexibleWidth = -1f;
        public bool ignoreLayout;
    }

    public class VerticalLayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public float spacing;
        public TextAnchor childAlignment;
        public bool childControlWidth;
        public bool childControlHeight;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2,
        }

        public FitMode horizontalFit;
        public FitMode verticalFit;
    }

    // No layout is computed: sizes stay as they are set.
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public static class LayoutUtility
    {
        public static float GetPreferredHeight(RectTransform rect)
        {
            // This stub returns the rect's current height. Unity computes the preferred height
            // from the layout components under the rect.
            return rect.rect.height;
        }
    }
}
