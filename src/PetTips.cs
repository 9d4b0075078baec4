/*
 * Shows queued text messages one at a time in an animated speech bubble. Show opens the bubble and
 * splits "|"-separated text into separate messages. SetText displays each message for one second.
 * When the queue empties, Hide closes the bubble after a 0.8 second delay and moves anything still
 * queued into m_ListMsgTemp, so Update can replay it once the bubble is free.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class PetTips : MonoBehaviour
{
    [SerializeField] private GameObject m_object;
    public Animator animator;
    public TextMeshProUGUI Text;
    private bool IsShowing;

    private List<string> m_ListMsgTemp;
    public List<string> m_ListMsg;

    private void Start()
    {
        ResetAll();
    }

    public void ResetAll()
    {
        m_ListMsg = new List<string>();
        m_ListMsgTemp = new List<string>();
        IsShowing = false;
    }

    private void Update()
    {
        // m_ListMsgTemp holds the messages that came while the bubble was closing.
        if (!IsShowing && m_ListMsgTemp.Count > 0)
        {
            var str = m_ListMsgTemp[0];
            m_ListMsgTemp.RemoveAt(0);
            Show(str);
        }
    }

    public void Show(string msg)
    {
        if (!IsShowing)
        {
            IsShowing = true;
            // For example, "Hi|Bye" becomes two messages shown one second apart.
            if (msg.Contains("|"))
                m_ListMsg.AddRange(msg.Split("|").ToList());

            else
                m_ListMsg.Add(msg);

            m_object.SetActive(true);
            animator.SetBool("IsOpen", true);
            StartCoroutine(SetText());
        }
        else
            m_ListMsg.AddRange(msg.Split("|").ToList());
    }

    public IEnumerator SetText()
    {
        // At least one message must be queued here; Show always adds one before starting this
        // coroutine.
        var str = m_ListMsg[0];
        m_ListMsg.RemoveAt(0);
        Text.text = str;
        yield return new WaitForSeconds(1);

        if (m_ListMsg.Count == 0)
        {
            Hide();
        }
        else
            StartCoroutine(SetText());
    }

    public void Hide()
    {
        animator.SetBool("IsOpen", false);
        StartCoroutine(HideObject());
    }

    public IEnumerator HideObject()
    {
        yield return new WaitForSeconds(0.8f);
        m_object.SetActive(false);
        IsShowing = false;
        m_ListMsgTemp.AddRange(m_ListMsg);
        m_ListMsg.Clear();
    }
}
