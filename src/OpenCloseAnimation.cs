/*
 * Slides an inventory panel horizontally between fixed open and closed x positions, one step per
 * physics update while its stage is opening or closing. Left panels move right to open, and right
 * panels move left. On reaching a target, the position is clamped and the stage is set. Opening
 * marks the inventory as shown, and closing hides it and the background click canvas only when the
 * manager's open-panel list is empty. The stage is set from outside through the OpenStage
 * property.
 */
using System;
using UnityEngine;

public class OpenCloseAnimation : MonoBehaviour
{
    private float m_InventoryLeft_closeX = -420f;
    private float m_InventoryLeft_openX = 20f;

    private float m_InventoryRight_openX = 20f;
    private float m_InventoryRight_closeX = 380f;

    /// <summary>
    /// Distance moved per physics step; from its closed position of -420, the left panel passes 20
    /// after six steps (-420 + 6 × 81.5 = 69) and is clamped to 20.
    /// </summary>
    private float m_step = 81.5f;

    private OpenStageEnum m_OpenStage;
    public OpenStageEnum OpenStage { get => m_OpenStage; set => m_OpenStage = value; }

    public GameObject ParentObject;
    public PanelType Type;


    // Start is called before the first frame update
    void Start()
    {
        // Every panel starts closed, so FixedUpdate moves nothing until the stage is set to
        // OPENING or CLOSING.
        m_OpenStage = OpenStageEnum.CLOSE;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdatePanelPosition_Left()
    {
        switch (m_OpenStage)
        {
            case OpenStageEnum.OPENING:
                this.ParentObject.transform.localPosition = new Vector3(this.ParentObject.transform.localPosition.x + m_step, this.ParentObject.transform.localPosition.y);
                if (this.ParentObject.transform.localPosition.x >= m_InventoryLeft_openX)
                {
                    // Clamping replaces the overshoot so the panel lands exactly at the open
                    // position.
                    this.ParentObject.transform.localPosition = new Vector3(m_InventoryLeft_openX, this.ParentObject.transform.localPosition.y);
                    this.m_OpenStage = OpenStageEnum.OPEN;

                    InventoryManager.Instance.IsShow = true;
                    // Only the left panel turns the background click canvas on when it finishes
                    // opening; the right panel's opening branch leaves it as it is.
                    GameCanvasManager.Instance.BgClick_Canvas.gameObject.SetActive(true);
                }
                break;
            case OpenStageEnum.CLOSING:
                this.ParentObject.transform.localPosition = new Vector3(this.ParentObject.transform.localPosition.x - m_step, this.ParentObject.transform.localPosition.y);
                if (this.ParentObject.transform.localPosition.x <= m_InventoryLeft_closeX)
                {
                    this.ParentObject.transform.localPosition = new Vector3(m_InventoryLeft_closeX, this.ParentObject.transform.localPosition.y);
                    this.m_OpenStage = OpenStageEnum.CLOSE;

                    // Shown state and the background canvas are cleared only when the manager's
                    // open-panel list is empty, so a panel still listed keeps them active.
                    if (InventoryManager.Instance.ListOpenPanel.Count == 0)
                    {
                        InventoryManager.Instance.IsShow = false;

                        GameCanvasManager.Instance.BgClick_Canvas.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    public void UpdatePanelPosition_Right()
    {
        switch (m_OpenStage)
        {
            case OpenStageEnum.OPENING:
                // Right panels open by moving toward smaller x; from 380 they pass 20 after five
                // steps (380 - 5 × 81.5 = -27.5) and are clamped to 20.
                this.ParentObject.transform.localPosition = new Vector3(this.ParentObject.transform.localPosition.x - m_step, this.ParentObject.transform.localPosition.y);
                if (this.ParentObject.transform.localPosition.x <= m_InventoryRight_openX)
                {
                    this.ParentObject.transform.localPosition = new Vector3(m_InventoryRight_openX, this.ParentObject.transform.localPosition.y);
                    this.m_OpenStage = OpenStageEnum.OPEN;

                    InventoryManager.Instance.IsShow = true;             
                }
                break;
            case OpenStageEnum.CLOSING:
                this.ParentObject.transform.localPosition = new Vector3(this.ParentObject.transform.localPosition.x + m_step, this.ParentObject.transform.localPosition.y);
                if (this.ParentObject.transform.localPosition.x >= m_InventoryRight_closeX)
                {
                    this.ParentObject.transform.localPosition = new Vector3(m_InventoryRight_closeX, this.ParentObject.transform.localPosition.y);
                    this.m_OpenStage = OpenStageEnum.CLOSE;

                    if (InventoryManager.Instance.ListOpenPanel.Count == 0)
                    {
                        InventoryManager.Instance.IsShow = false;

                        GameCanvasManager.Instance.BgClick_Canvas.gameObject.SetActive(false);

                    }
                }
                break;
        }
    }

    private void FixedUpdate()
    {
        if(this.m_OpenStage == OpenStageEnum.OPENING || this.m_OpenStage == OpenStageEnum.CLOSING)
        {
            switch (Type)
            {
                case PanelType.LEFT:
                    UpdatePanelPosition_Left();
                    break;
                case PanelType.RIGHT:
                    UpdatePanelPosition_Right();
                    break;
            }
        }
    }
}
