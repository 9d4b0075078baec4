// Stand-in for the Joystick Pack asset: the Joystick and VariableJoystick base classes. Pointer events on
// the background turn into an input vector of length at most 1.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField] protected RectTransform background = null;

    private Vector2 input = Vector2.zero;

    public float Horizontal
    {
        get { return input.x; }
    }

    public float Vertical
    {
        get { return input.y; }
    }

    protected virtual void Start()
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - (Vector2)background.position) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
    }

    /// <summary>
    /// Small inputs are kept here, unlike the Joystick Pack handler, which sets the input to zero
    /// below its dead zone.
    /// </summary>
    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }

    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        Vector2 parentPosition = background.parent == null ? Vector2.zero : (Vector2)background.parent.position;
        return screenPosition - parentPosition;
    }
}

public class VariableJoystick : Joystick
{
}
