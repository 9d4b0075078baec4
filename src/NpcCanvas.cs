using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NpcCanvas : MonoBehaviour
{
    public TextMeshProUGUI NpcTalkText;
    public float CountDown;
    public List<string> ListStringType1;
    public GameObject windowsNpcTalk;
    public GameObject windownIcon;
    public GameObject PropItemObj;

    // iconitem
    public Image IconItem;

    public List<Image> PropItems;

    private Coroutine m_closeMes;





    void Start()
    {
        // A CountDown of zero from the inspector falls back to 3 seconds.
        if(CountDown == 0)
        {
            CountDown = 3;
        }
        // Recreated empty on every Start, which discards any inspector contents.
        ListStringType1 = new List<string>();
    }

    void FixedUpdate()
    {

    }
    public void ShowMes(string mes, float countdown)
    {
        NpcTalkText.text = mes;
        windowsNpcTalk.SetActive(true);
        // Uses the countdown argument, not CountDown. A new message stops the last one's timer, so
        // the bubble stays for the new message's countdown.
        StopCoroutine(m_closeMes);
        m_closeMes = StartCoroutine(CloseMes(countdown));
    }
    IEnumerator CloseMes(float countdown)
    {
        yield return new WaitForSeconds(countdown);
        windowsNpcTalk.SetActive(false);
    }
    
}
