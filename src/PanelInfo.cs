using UnityEngine;

public class PanelInfo : MonoBehaviour
{
    public GameObject Parent;
    public GameObject ContentArea;
    public OpenCloseAnimation OpenCloseAnimation;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only sets the stage; OpenCloseAnimation's FixedUpdate moves the panel on later physics
    /// steps.
    /// </summary>
    public void Open()
    {
        this.OpenCloseAnimation.OpenStage = OpenStageEnum.OPENING;
    }

    public void Close()
    {
        this.OpenCloseAnimation.OpenStage = OpenStageEnum.CLOSING;
    }
}
