using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TopRankSlot : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] Image bg;
    public Image Icon;

    public int Place;

    public TextMeshProUGUI Descrtiption, Descrtiption2, lv;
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

    }

    public void Active()
    {
        // Loaded from a Resources folder on each call; if the path is missing, the background
        // sprite becomes null.
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg_active");
    }

    public void Inactive()
    {
        bg.sprite = Resources.Load<Sprite>("UI/nro/skill_bg");
    }
}
