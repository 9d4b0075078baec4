using TMPro;
using UnityEngine;

/// <summary>
/// The register scene: the name, password and email that the account played until now is registered
/// with.
/// </summary>
public class RegisterManager : MonoBehaviour
{
    public TMP_InputField Username;
    public TMP_InputField Password;
    public TMP_InputField Email;

    // With a field left empty nothing is sent.
    public void Register()
    {
        if (Username.text.Length > 0 && Password.text.Length > 0 && Email.text.Length > 0)
        {
            SenderPacket.Instance.SendCreateAccount(Username.text, Password.text, Email.text);
        }
    }
}
