/*
 * Shows a message bubble for two seconds, and each frame sets the text's x scale to match the main
 * player's. While a bubble is visible, new messages are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ChatBox : MonoBehaviour
{
    [SerializeField]
    GameObject m_object;
    [SerializeField]
    GameObject m_MainPlayer;
    [SerializeField]
    TextMeshProUGUI m_Text;

    bool m_IShowing;

    void Start()
    {
        m_IShowing = false;    
    }

    void Update()
    {
        if(m_MainPlayer != null)
        {
            if(m_MainPlayer.transform.localScale.x != m_Text.transform.localScale.x)
            {
                m_Text.transform.localScale = new Vector3( m_MainPlayer.transform.localScale.x,1,1 );
            }
        }
    }

    public void ShowChatBox(string msg)
    {
        // A message that arrives while another is showing is dropped, not queued.
        if( m_IShowing == false )
        {
            m_IShowing = true;
            m_object.SetActive(true);
            m_Text.text = msg;                        
            StartCoroutine(Hide());
        }
    }

    /// <summary>
    /// Clears m_IShowing only after hiding, so the next ShowChatBox call can display again.
    /// </summary>
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(2f);
        m_object.SetActive(false);
        m_IShowing = false;
    }
}
