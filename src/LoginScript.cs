using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Login form. The password is sent in capitals, as registration and change-password store it. A
/// reply other than "Fail" carries the deposit and the session port; both go to DataGlobal and the
/// play scene opens.
/// </summary>
public class LoginScript : MonoBehaviour
{
    [SerializeField]
    private InputField username;

    [SerializeField]
    private InputField password;

    [SerializeField]
    private GameObject loading;

    public void Login()
    {
        if (username.text.Length == 0)
        {
            Peringatan.instance.PopupText("USERNAME BELUM DIISI");
            return;
        }
        if (password.text.Length == 0)
        {
            Peringatan.instance.PopupText("PASSWORD BELUM DIISI");
            return;
        }
        StartCoroutine(LoginProgress());
    }

    IEnumerator LoginProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("username", AESEncrypt.Encrypt(username.text));
        form.AddField("password", AESEncrypt.Encrypt(password.text.ToUpper()));
        WWW login = new WWW(DataStatic.Login, form);
        yield return login;
        loading.SetActive(false);
        if (login.text == "Fail" || login.text == "")
        {
            Peringatan.instance.PopupText("LOGIN GAGAL" + "\n" + "USERNAME ATAU PASSWORD SALAH");
        }
        else
        {
            string[] data = AESEncrypt.Decrypt(login.text).Split('>');
            DataGlobal.instance.Username = username.text;
            DataGlobal.instance.Deposit = data[0];
            DataGlobal.instance.Port = data[1];
            SceneManager.LoadScene("Play");
        }
    }
}
