using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Links a button to its action: a click hands the action and its param to the listener.
/// </summary>
public class ActionListenerCMD : MonoBehaviour, IPointerClickHandler
{
    public EnumIActionListener ActionListenerType;
    public IActionListener ActionListener;
    public object Param;

    public void OnPointerClick(PointerEventData eventData)
    {
        ActionListener.doAction(ActionListenerType, Param);
    }
}
