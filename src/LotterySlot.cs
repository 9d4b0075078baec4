/*
 * A lottery result entry with an icon and text fields whose background sprite swaps between
 * highlighted and normal Resources images. Pointer clicks are received, but nothing is done with
 * them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LotterySlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image bg;
    public Image Icon;
    public int Place;
    public TextMeshProUGUI Ky;
    public TextMeshProUGUI KetQua;

    private void Start()
    {
    }


    private void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void Active()
    {
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg");
    }
}
