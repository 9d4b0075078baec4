/*
 * A row in a lottery history list that holds text fields for its entry and a background whose
 * sprite swaps between highlighted and normal looks. Clicks are received but not acted on.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LotteryMyLogSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] public Image bg;
    public int Place;
    public TextMeshProUGUI Ky;
    public TextMeshProUGUI SoMua;
    public TextMeshProUGUI Cuoc;
    public TextMeshProUGUI Thang;
    public TextMeshProUGUI Date;
    public TextMeshProUGUI Soxo;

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
        // Active and Inactive reload their sprite from Resources on every call.
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg");
    }
}
