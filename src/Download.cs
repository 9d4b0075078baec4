/*
 * Runs the resource download screen: the progress bar, the percent text, the button label and
 * visibility, and the request for missing files. The three setters wrap their UI changes in
 * ThreadManager.ExecuteOnMainThread, so they can be called from threads other than Unity's main
 * thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class Download : MonoBehaviour
{
    [SerializeField] private GameObject frmDownload;
    [SerializeField] private Button btnDownload;
    [SerializeField] private Stat downloadProcess;
    [SerializeField] public TMP_Text percent;
    private EventSystem system;

    private string dataPath;

    private static Download m_instance;
    public static Download Instance
    {
        // The null check gives the same result as returning m_instance. Either way the value is
        // null until Start has run.
        get { if (m_instance == null) return null; return m_instance; }
    }
    
    private TMP_Text btntext;
    void Start()
    {
        // FindObjectOfType returns the first Download in the scene, which need not be this one if
        // there are several.
        m_instance = FindObjectOfType<Download>();
        system = EventSystem.current;
        btntext = btnDownload.GetComponentInChildren<TMP_Text>();
    }

    public void Update()
    {

     
    }

    public void setPercent(float _percent)
    {
        ThreadManager.ExecuteOnMainThread(() =>
        {
            // The maximum is fixed at 100, so _percent is read as 0–100. For example, 42.5 fills
            // the bar to 42.5 and shows "42.5%".
            downloadProcess.MyMaxValue = 100;
            downloadProcess.MyCurrentValue = _percent;
            percent.text = _percent.ToString() + "%";
            Debug.Log("set percentdownload " + _percent);
        });

    }

    public void setTextBtn(string name)
    {
        ThreadManager.ExecuteOnMainThread(() =>
        {
            btntext.text = name;
        });
    }

    public void setBtndownload(bool type)
    {
        ThreadManager.ExecuteOnMainThread(() =>
        {
            btnDownload.gameObject.active = type;
        });
    }

    public void SentDownload()
    {
        // File names are joined with "|", so files a and b are sent as "a|b". With no pending
        // files an empty string is sent.
        List<string> _listFiles = new List<string>();
        if (LoadSceneManager.Instance.FileListNeedDownload.Count > 0)
        {
            LoadSceneManager.Instance.FileListNeedDownload.ForEach(
            p =>
            {
                _listFiles.Add(p.FileName);
            });
        }
        Service.Instance.getResource(-1, null, String.Join("|", _listFiles));
    }
    public void Quit()
    {
    }
}
