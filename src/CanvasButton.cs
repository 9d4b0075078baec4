/*
 * Switches a button's background between an active and a normal sprite, and starts the inherited
 * open state as closed with a horizontal open type.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class CanvasButton : IOpenClose
{
    [SerializeField]
    private Image _imgBg;
    public TextMeshProUGUI Text;

    void Start()
    {
        m_OpenStage = OpenStageEnum.CLOSE;
        m_OpenType = OpenTypeEnum.HORIZONTAL;
    }

    void Update()
    {
    }

    public void Active()
    {
        // Each call loads the sprite again by its Resources path.
        _imgBg.sprite = Resources.Load<Sprite>("Images/Inventory/btn_inventory_active");
    }

    public void InActive()
    {
        _imgBg.sprite = Resources.Load<Sprite>("Images/Inventory/btn_inventory");
    }
}
