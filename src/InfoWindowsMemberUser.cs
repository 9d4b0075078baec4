using UnityEngine;
using UnityEngine.EventSystems;

public class InfoWindowsMemberUser : MonoBehaviour, IPointerClickHandler
{
    public GameObject windows;
    /// <summary>
    /// Only closes the member popup while windows is active. Clicks while it is hidden do nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(windows.activeSelf)
        {
            ListPlayerByMember.Instance.ClosewinPopub();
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
