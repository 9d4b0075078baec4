using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The start screens (login, register, download and the background behind them) and the game scene,
/// which opens once the server has sent the character; and the resource file lists.
/// </summary>
public class LoadSceneManager : MonoBehaviour
{
    // The data-folder file that keeps the local file list.
    public const string FileVersionKey = "fileversion";

    private static LoadSceneManager m_instance;

    public static LoadSceneManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<LoadSceneManager>()); }
    }

    [SerializeField] private GameObject FirstScene;
    [SerializeField] private GameObject RegisterScene;
    [SerializeField] private GameObject BaseScene;
    [SerializeField] private GameObject DownloadScene;
    [SerializeField] private GameObject GameScene;

    public List<FileList> FileList_Local { get; set; }
    public List<FileList> FileList_Server { get; set; }
    public List<FileList> FileListNeedDownload { get; set; } = new List<FileList>();

    public bool IsActiveGame
    {
        get { return GameScene.activeSelf; }
    }

    void Awake()
    {
        string local = Rms.loadRMSString(FileVersionKey);
        FileList_Local = local == null ? new List<FileList>() : JsonConvert.DeserializeObject<List<FileList>>(local);
    }

    void Update()
    {
        bool inGame = Character.Instance.Info != null;
        if (GameScene.activeSelf != inGame)
        {
            // Leaving the game for the register scene keeps it open.
            GameScene.SetActive(inGame);
            FirstScene.SetActive(!inGame && !RegisterScene.activeSelf);
            BaseScene.SetActive(!inGame);
            DownloadScene.SetActive(false);
            RegisterScene.SetActive(!inGame && RegisterScene.activeSelf);
        }
    }

    // The register scene, while open, stays in front of the first scene.
    public void OpenCloseFisrtScene(bool isOpen)
    {
        FirstScene.SetActive(isOpen && !RegisterScene.activeSelf);
        if (isOpen)
        {
            DownloadScene.SetActive(false);
        }
    }

    public void OpenCloseRegisterScene(bool isOpen)
    {
        RegisterScene.SetActive(isOpen);
        if (isOpen)
        {
            FirstScene.SetActive(false);
        }
    }

    public void OpenCloseBaseScene(bool isOpen)
    {
        BaseScene.SetActive(isOpen);
    }

    public void SceneDownload()
    {
        FirstScene.SetActive(false);
        DownloadScene.SetActive(true);
    }

    public void DownloadDone()
    {
        OpenCloseFisrtScene(true);
    }
}
