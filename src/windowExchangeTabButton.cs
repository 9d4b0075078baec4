/*
 * Acts as one exchange tab. A click first calls ExChangeMgr's SetInactiveExchangeBagButton, then
 * shows this tab's window and optional Infowindow and tints the label. Inactive hides both windows
 * and gives the label a different colour.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyTextEffects;
using TMPro;
using UnityEngine.EventSystems;


public class windowExchangeTabButton : MonoBehaviour,IPointerClickHandler
{
    [SerializeField] private GameObject window;
    [SerializeField] private GameObject Infowindow;
    [SerializeField] private Image bg;
    [SerializeField] private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnPointerClick(PointerEventData eventData)
    {
        ExChangeMgr.Instance.SetInactiveExchangeBagButton();
        Color color;
        ColorUtility.TryParseHtmlString("#EAEAE0", out color);
        text.color = color;
        window.SetActive(true);
        // Infowindow is optional; when it is unassigned, only window is shown or hidden.
        if (Infowindow != null)
        {
            Infowindow.SetActive(true);
        }
    }

    public void Inactive()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FFFED3", out color);
        text.color = color;
        window.SetActive(false);

        if (Infowindow != null)
        {
            Infowindow.SetActive(false);
        }
    }

}
