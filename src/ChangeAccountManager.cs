/*
 * Handles a login form: Tab and Shift+Tab move keyboard focus between UI selectables, and Return
 * stores the typed username in PlayerPrefs under "AccountInfo". IsSendLogin blocks repeat
 * submissions while Return is held down; it is set on submit and cleared only by SetSenLogin.
 */
using System.Threading;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeAccountManager : MonoBehaviour
{
    [SerializeField] private GameObject frmLogin;
    [SerializeField] private GameObject forgetPassword;
    [SerializeField] private TMP_InputField username, password;
    private EventSystem system;
    private bool IsSendLogin;

    // Start is called before the first frame update
    private void Start()
    {
        system = EventSystem.current;
    }

    public void Update()
    {
        // Tab moves focus only when the current selection has a Selectable, and holding Shift
        // follows the upward navigation link instead of the downward one.
        if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null &&
            system.currentSelectedGameObject.GetComponent<Selectable>() != null)
        {
            var next =
                Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)
                    ? system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp()
                    : system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

            if (next != null)
            {
                var inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    // A simulated click activates a legacy InputField so it is ready for typing.
                    inputfield.OnPointerClick(new PointerEventData(system));
                }

                system.SetSelectedGameObject(next.gameObject);
            }
            else
            {
                // When there is no neighbour in that direction, focus wraps to the first
                // registered selectable.
                next = Selectable.allSelectables[0];
                system.SetSelectedGameObject(next.gameObject);
            }
        }


        if (Input.GetKey(KeyCode.Return) && username != null && !IsSendLogin)
        {
            IsSendLogin = true;
            Login();
            password.text = "";
        }
    }

    public void forgetpasswordClick()
    {
    }

    public void Login()
    {
        if (string.IsNullOrEmpty(username.text))
        {
            password.text = "";
        }

        // For username "abc" this stores "1-abc--NULL-", and an empty username is still stored
        // after the password is cleared.
        PlayerPrefs.SetString("AccountInfo", 1 + "-" + username.text + "--NULL-");
    }

    public void SetSenLogin()
    {
        // Blocks the calling thread for 1.5 seconds before Return can submit again.
        Thread.Sleep(1500);
        IsSendLogin = false;
    }
}
