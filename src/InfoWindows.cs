/*
 * Handles clicks on a guild info window tied to currentGuildSlot. When IsOpen is false, or the
 * window is already active, a click makes that slot close and hides this object. Only when IsOpen
 * is true and the object is inactive does a click show it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoWindows : MonoBehaviour,IPointerClickHandler
{
    public ListGuildSlot currentGuildSlot;
    public bool IsOpen = false;
    public void OnPointerClick(PointerEventData eventData)
    {
        if(IsOpen)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            else
            {
                currentGuildSlot.CloseAction();
                gameObject.SetActive(false);
            }
        }
        else
        {
            currentGuildSlot.CloseAction();
            gameObject.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
