/*
 * Login screen: fills the form from the saved "AccountInfo" preference, lets Tab and Shift+Tab
 * move between fields and Enter submit, and sends the credentials through SenderPacket. The
 * IsSendLogin flag blocks repeated Enter submits until SetSenLogin clears it. DeleteAllData wipes
 * the local data folder and all preferences before reloading the download scene.
 */
using System;
using Model;
using System.Threading;
using System.IO;

using TMPro;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoginDemo : MonoBehaviour
{
    [SerializeField] private GameObject frmLogin;


    [SerializeField] private GameObject forgetPassword;
    [SerializeField] private TMP_InputField username, password;

    [SerializeField] private TextMeshProUGUI deleteData;
    private EventSystem system;
    private bool IsSendLogin;

    // Start is called before the first frame update
    private void Start()
    {
        system = EventSystem.current;
        // A leading "1" marks a saved account; any other value, including an empty preference that
        // splits into one empty piece, leaves both fields blank. E.g. "1-ab-c--NULL-" splits into
        // six pieces, and the name is pieces 1 and 2 joined back as "ab-c".
        var AccountInfo = PlayerPrefs.GetString("AccountInfo").Split('-');
        if (AccountInfo[0] == "1" && !string.IsNullOrEmpty(AccountInfo[1]))
        {
            // A name may hold '-': it runs up to the password, the last three pieces are "pass-NULL-".
            username.text = string.Join("-", AccountInfo, 1, AccountInfo.Length - 4);
            password.text = AccountInfo[AccountInfo.Length - 3];
        }
        else
        {
            username.text = "";
            password.text = "";
        }
    }

    /// <summary>
    /// Tab moves focus down and Shift+Tab moves it up; when nothing is selectable in that
    /// direction, focus wraps to the first entry in Selectable.allSelectables.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (system.currentSelectedGameObject != null &&
                system.currentSelectedGameObject.GetComponent<Selectable>() != null)
            {
                Selectable next;
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp();
                }
                else
                {
                    next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
                }

                if (next != null)
                {
                    var inputfield = next.GetComponent<InputField>();
                    if (inputfield != null)
                        inputfield.OnPointerClick(new PointerEventData(system)); //if it's an input field, also set the text caret

                    system.SetSelectedGameObject(next.gameObject);
                }
                else
                {
                    next = Selectable.allSelectables[0];
                    system.SetSelectedGameObject(next.gameObject);
                }
            }
        }

        // GetKey is true on every frame while Enter is held, so IsSendLogin keeps one press from
        // sending many logins; it stays set until SetSenLogin runs.
        if (Input.GetKey(KeyCode.Return))
        {
            if (username != null && !IsSendLogin)
            {
                IsSendLogin = true;
                Login();
                // Cleared only after Login has returned, so the send call has already read the
                // password.
                password.text = "";
            }
        }
    }

    public void forgetpasswordClick()
    {
        LoadSceneManager.Instance.OpenCloseFisrtScene(true);
    }

    public  void Login()
    {
        LoadSceneManager.Instance.OpenCloseFisrtScene(true);
        if (string.IsNullOrEmpty(username.text) || string.IsNullOrEmpty(password.text))
        {
            DialogMsg.Instance.ShowMessageBox("Vui lòng điền đầy đủ tài khoản và mật khẩu", true, TextAlignmentOptions.Center);
            return;
        }
        // The password is not kept: its piece stays empty.
        PlayerPrefs.SetString("AccountInfo", "1-" + username.text + "--NULL-");

        GameCanvasManager.Instance.ShowLoading();
        SenderPacket.Instance.SendLogin(username.text, password.text);
        PlayerPrefs.SetString("userNameR", username.text);
    }

    /// <summary>
    /// Thread.Sleep blocks the calling thread for 1.5 seconds before Enter can submit again.
    /// </summary>
    public void SetSenLogin()
    {
        Thread.Sleep(1500);
        IsSendLogin = false;
    }
    public void DeleteAllData()
    {

        clearFolder(Rms.dataPath);
        PlayerPrefs.DeleteAll();
        LoadSceneManager.Instance.OpenCloseBaseScene(true);
        LoadSceneManager.Instance.SceneDownload();
    }
    /// <summary>
    /// Empties a folder depth-first: files first, then each subfolder is emptied and deleted. A
    /// file or subfolder that fails is skipped silently; only a failure to read the folder itself
    /// is reported through SetDebug.
    /// </summary>
    public void clearFolder(string FolderName)
    {
        try
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);
            foreach (FileInfo fi in dir.GetFiles())
            {
                try
                {
                    fi.Delete();
                }
                catch
                {
                }
            }
            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                try
                {
                    clearFolder(di.FullName);
                    di.Delete();
                }
                catch
                {
                }
            }
        }
        catch (Exception e)
        {
            GameCanvasManager.Instance.SetDebug(e.Message);
        }
    }
}
