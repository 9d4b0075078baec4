/*
 * A tab button that, when clicked, asks LotteryManager.Instance to reset every tab and then tints
 * its own background grey, marking this tab as selected.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LotteryTabButton : MonoBehaviour
{
    [SerializeField] private Image bg;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        // Resetting before Active keeps this button highlighted, even if the manager's reset
        // includes it.
        LotteryManager.Instance.InactiveAllButton();
        Active();
    }

    public void Active()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#6D6565", out color);
        bg.color = color;
    }

    public void Inactive()
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FFFFFF", out color);
        bg.color = color;
    }
}
