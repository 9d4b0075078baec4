/*
 * Plays short UI and gameplay sound effects through one AudioSource. Start preloads the clips from
 * Resources into a name-keyed dictionary and reads the on/off setting from PlayerPrefs. The public
 * Play methods all funnel into playsound at volume 0.5. playsound drops any request arriving
 * within 0.2 seconds of the last sound played.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class SoundManager : MonoBehaviour
{
    private static SoundManager m_instance;
    [SerializeField] AudioSource m_AudioSoure;
    /// <summary>
    /// Filled once by init; the keys are the names playsound looks up, and several keys reuse the
    /// same clip file.
    /// </summary>
    private Dictionary<string, AudioClip> m_Sounds;
    public static SoundManager Instance
    {
        get
        {
            return m_instance ?? (m_instance = FindObjectOfType<SoundManager>());
        }
    }
    /// <summary>
    /// Time of the last sound actually played; it is also set in Start, so requests in the first
    /// 0.2 seconds are dropped.
    /// </summary>
    public DateTime LastPlay;
    /// <summary>
    /// Read from PlayerPrefs only in Start; later changes reach playsound only through this public
    /// field.
    /// </summary>
    public bool IsActive;
    // Use this for initialization
    void Start()
    {
        m_instance = FindObjectOfType<SoundManager>();
        m_Sounds = new Dictionary<string, AudioClip>();
        init();
        // A missing or empty value is stored as "true" first, so Boolean.Parse always gets a
        // parseable value on first run.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("OnOffAudio"))) PlayerPrefs.SetString("OnOffAudio", "true");
        IsActive = Boolean.Parse(PlayerPrefs.GetString("OnOffAudio"));
        LastPlay = DateTime.Now;
    }

    /// <summary>
    /// Khởi tạo file âm thanh từ thư mục Sounds
    /// </summary>
    void init()
    {
        m_Sounds["Open"] = (AudioClip)Resources.Load("Sounds/Open", typeof(AudioClip));
        m_Sounds["Close"] = (AudioClip)Resources.Load("Sounds/Close", typeof(AudioClip));
        m_Sounds["Click"] = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
        m_Sounds["Strengthen"] = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
        m_Sounds["Attack_Near"] = (AudioClip)Resources.Load("Sounds/Attack_1", typeof(AudioClip));
        m_Sounds["Attack_Far"] = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
        m_Sounds["Move"] = (AudioClip)Resources.Load("Sounds/Run_1", typeof(AudioClip));
        m_Sounds["Fly"] = (AudioClip)Resources.Load("Sounds/Fly_1", typeof(AudioClip));
        m_Sounds["ClickItem"] = (AudioClip)Resources.Load("Sounds/ThuHoachDau", typeof(AudioClip));
        m_Sounds["AddItem"] = (AudioClip)Resources.Load("Sounds/AddItem", typeof(AudioClip));
        m_Sounds["Success"] = (AudioClip)Resources.Load("Sounds/success", typeof(AudioClip));
        m_Sounds["UseHeathItem"] = (AudioClip)Resources.Load("Sounds/CanDau_1", typeof(AudioClip));

        m_Sounds["DropItemLv1"] = (AudioClip)Resources.Load("Sounds/dropItem/lv_1", typeof(AudioClip));
        m_Sounds["DropItemLv2"] = (AudioClip)Resources.Load("Sounds/dropItem/lv_2", typeof(AudioClip));
        m_Sounds["DropItemLv3"] = (AudioClip)Resources.Load("Sounds/dropItem/lv_3", typeof(AudioClip));
        m_Sounds["DropItemLv4"] = (AudioClip)Resources.Load("Sounds/dropItem/lv_4", typeof(AudioClip));
        m_Sounds["DropItemLv5"] = (AudioClip)Resources.Load("Sounds/dropItem/lv_5", typeof(AudioClip));
    }

    public void PlayUseHeathItem()
    {
        playsound("UseHeathItem", 0.5f);
    }

    public void PlayClickItem()
    {
        playsound("ClickItem", 0.5f);
    }

    public void PlayFly()
    {
        playsound("Fly", 0.5f);
    }

    public void PlayMove()
    {
        playsound("Move", 0.5f);
    }
    public void PlayAttackNear()
    {
        playsound("Attack_Near", 0.5f);
    }

    public void PlayOpen()
    {
        playsound("Open", 0.5f);
    }

    public void PlayClick()
    {
        playsound("Click", 0.5f);
    }


    public void PlayClose()
    {
        playsound("Close", 0.5f);
    }

    public void Strengthen()
    {
        playsound("Strengthen", 0.5f);
    }

    /// <summary>
    /// Only levels 1 to 5 are loaded; any other lv builds a key the dictionary lacks, so the lookup
    /// throws once the throttle lets it through.
    /// </summary>
    public void DropItem(int lv)
    {
        playsound(string.Format("DropItemLv{0}", lv), 0.5f);
    }


    public void AddItem()
    {
        playsound("AddItem", 0.5f);
    }

    /// <summary>
    /// Waits one second before playing; the 0.2 second throttle is checked when the sound plays,
    /// not when PlaySuccess is called.
    /// </summary>
    public System.Collections.IEnumerator Success()
    {
        yield return new WaitForSeconds(1f);
        playsound("Success", 0.5f);
    }

    public void PlaySuccess()
    {
        StartCoroutine(Success());
    }

    private void playsound(string name, float vol)
    {
        if (IsActive)
        {
            // Requests inside the window are discarded rather than queued, so two sounds 0.1
            // seconds apart play only the first.
            if ((DateTime.Now - LastPlay).TotalSeconds > 0.2)
            {
                // LastPlay updates only when a sound plays, so dropped requests do not extend the
                // quiet window.
                LastPlay = DateTime.Now;
                m_AudioSoure.PlayOneShot(m_Sounds[name], vol);
            }
        }
    }
}
