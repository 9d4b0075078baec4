/*
 * Base component that slides a UI object open or closed along one axis. Open records the axis
 * bounds and speed and sets the OPENING stage. FixedUpdate then moves the object by that speed
 * each physics step until it reaches the open bound, where the stage becomes OPEN and IsShow
 * becomes true. Close sets CLOSING, and the same stepping moves the object back to the closed
 * bound and then destroys the game object.
 */
using UnityEngine;

public class IOpenClose : MonoBehaviour
{
    protected float m_speed;
    protected float m_closeX, m_openX, m_closeY, m_openY;
    protected OpenStageEnum m_OpenStage;
    protected OpenTypeEnum m_OpenType;
    public bool IsShow;

    // Use this for initialization
    void Start()
    {
        IsShow = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        if (m_OpenStage == OpenStageEnum.CLOSING ||
            m_OpenStage == OpenStageEnum.OPENING)
            UpdateSlidePosition();
    }

    public void Open(OpenTypeEnum OpenType, float min, float max, float speed)
    {
        // Open and Close both ignore calls made while a slide is in progress.
        if (m_OpenStage != OpenStageEnum.CLOSING && m_OpenStage != OpenStageEnum.OPENING)
        {
            m_OpenType = OpenType;
            // Bounds on the unused axis are reset to 0. Close later reuses whatever bounds and
            // speed the last Open stored.
            m_closeX = 0;
            m_openX = 0;
            m_closeY = 0;
            m_openY = 0;

            m_speed = speed;
            switch (m_OpenType)
            {
                case OpenTypeEnum.HORIZONTAL:

                    m_closeX = min;
                    m_openX = max;

                    break;
                case OpenTypeEnum.VERTICAL:
                    m_closeY = min;
                    m_openY = max;

                    break;
            }

            m_OpenStage = OpenStageEnum.OPENING;
            SoundManager.Instance.PlayOpen();
        }
    }

    public void Close()
    {
        if (m_OpenStage != OpenStageEnum.CLOSING && m_OpenStage != OpenStageEnum.OPENING)
        {
            m_OpenStage = OpenStageEnum.CLOSING;
            SoundManager.Instance.PlayClose();
        }
    }

    private void UpdateSlidePosition()
    {
        // The vertical slide moves y; the horizontal one, below, moves x the same way.
        if (m_OpenType != OpenTypeEnum.HORIZONTAL)
        {
            float x = transform.localPosition.x;
            switch (m_OpenStage)
            {
                case OpenStageEnum.OPENING:
                    // The object moves a fixed amount per physics step. With min 0, max 100 and
                    // speed 10, the slide takes ten steps, and an overshoot such as 95 to 105 is
                    // clamped back to 100. The two-argument Vector3 also sets z to 0.
                    transform.localPosition = new Vector3(x, transform.localPosition.y + m_speed);
                    if (transform.localPosition.y >= m_openY)
                    {
                        transform.localPosition = new Vector3(x, m_openY);
                        m_OpenStage = OpenStageEnum.OPEN;
                        IsShow = true;
                    }

                    break;
                case OpenStageEnum.CLOSING:
                    transform.localPosition = new Vector3(x, transform.localPosition.y - m_speed);
                    if (transform.localPosition.y <= m_closeY)
                    {
                        transform.localPosition = new Vector3(x, m_closeY);
                        m_OpenStage = OpenStageEnum.CLOSE;
                        IsShow = false;
                        // Reaching the closed bound destroys the whole game object rather than
                        // hiding it.
                        Destroy(gameObject);
                    }

                    break;
            }
        }
        else
        {
            float y = transform.localPosition.y;
            switch (m_OpenStage)
            {
                case OpenStageEnum.OPENING:
                    transform.localPosition = new Vector3(transform.localPosition.x + m_speed, y);
                    if (transform.localPosition.x >= m_openX)
                    {
                        transform.localPosition = new Vector3(m_openX, y);
                        m_OpenStage = OpenStageEnum.OPEN;
                        IsShow = true;
                    }

                    break;
                case OpenStageEnum.CLOSING:
                    transform.localPosition = new Vector3(transform.localPosition.x - m_speed, y);
                    if (transform.localPosition.x <= m_closeX)
                    {
                        transform.localPosition = new Vector3(m_closeX, y);
                        m_OpenStage = OpenStageEnum.CLOSE;
                        IsShow = false;
                        Destroy(gameObject);
                    }

                    break;
            }
        }
    }
}
