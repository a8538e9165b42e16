/*
 * Changes the logged-in player's password. GantiPassword checks the three inputs in order and,
 * only when the new password and its repeat match, starts GantiPasswordProgress, which posts the
 * username and both passwords encrypted with AESEncrypt and shows a popup for the server's reply.
 * The Use handlers upper-case each field, and ShowHintPassword toggles the visibility of all three
 * fields at once.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GantiPasswordScript : MonoBehaviour
{
    /// <summary>
    /// Its text is sent as the account name with the request.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI Username;

    [SerializeField]
    private InputField PasswordLama;

    [SerializeField]
    private InputField PasswordBaru;

    [SerializeField]
    private InputField PasswordBaruUlangi;

    [SerializeField]
    private GameObject loading;

    [SerializeField]
    private Button tombolPasswordLama;

    [SerializeField]
    private Button tombolPasswordBaru;

    [SerializeField]
    private Button tombolPasswordBaruUlangi;

    [SerializeField]
    private Sprite[] gambarTombolShowHintPassword;

    public void UsePasswordLama()
    {
        // Upper-cases the whole field, so the password is compared and sent in capitals.
        PasswordLama.text = PasswordLama.text.ToUpper();
    }

    public void UsePasswordBaru()
    {
        PasswordBaru.text = PasswordBaru.text.ToUpper();
    }

    public void UsePasswordBaruUlangi()
    {
        PasswordBaruUlangi.text = PasswordBaruUlangi.text.ToUpper();
    }

    /// <summary>
    /// Each field flips on its own current content type, so fields already out of step stay out of
    /// step. Sprite 1 marks Standard and sprite 0 marks Password, so
    /// gambarTombolShowHintPassword needs at least two sprites.
    /// </summary>
    public void ShowHintPassword()
    {
        if (PasswordLama.contentType == InputField.ContentType.Password)
        {
            PasswordLama.contentType = InputField.ContentType.Standard;
            tombolPasswordLama.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordLama.Select();
        }
        else
        {
            PasswordLama.contentType = InputField.ContentType.Password;
            tombolPasswordLama.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordLama.Select();
        }
        if (PasswordBaru.contentType == InputField.ContentType.Password)
        {
            PasswordBaru.contentType = InputField.ContentType.Standard;
            tombolPasswordBaru.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordBaru.Select();
        }
        else
        {
            PasswordBaru.contentType = InputField.ContentType.Password;
            tombolPasswordBaru.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordBaru.Select();
        }
        if (PasswordBaruUlangi.contentType == InputField.ContentType.Password)
        {
            PasswordBaruUlangi.contentType = InputField.ContentType.Standard;
            tombolPasswordBaruUlangi.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordBaruUlangi.Select();
        }
        else
        {
            PasswordBaruUlangi.contentType = InputField.ContentType.Password;
            tombolPasswordBaruUlangi.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordBaruUlangi.Select();
        }
    }

    public void GantiPassword()
    {
        // Checks run in this order and stop at the first failure, so each popup names one problem;
        // the old password is only checked for being non-empty.
        if (PasswordLama.text.Length == 0)
        {
            PeringatanPlay.instance.PopupText("PASSWORD LAMA BELUM DIISI");
            return;
        }
        if (PasswordBaru.text.Length == 0)
        {
            PeringatanPlay.instance.PopupText("PASSWORD BARU BELUM DIISI");
            return;
        }
        // The new password must be 6 to 12 characters: "ABC12" (5) fails here and a 13-character
        // one fails the next check.
        if (PasswordBaru.text.Length < 6)
        {
            PeringatanPlay.instance.PopupText("PASSWORD BARU < 6");
            return;
        }
        if (PasswordBaru.text.Length > 12)
        {
            PeringatanPlay.instance.PopupText("PASSWORD BARU > 12");
            return;
        }
        if (PasswordBaruUlangi.text.Length == 0)
        {
            PeringatanPlay.instance.PopupText("PASSWORD VERIFIKASI BELUM DIISI");
            return;
        }

        // Exact, case-sensitive comparison; the repeated password is never sent to the server.
        if (PasswordBaru.text == PasswordBaruUlangi.text)
        {
            StartCoroutine(GantiPasswordProgress());
        }
        else
        {
            PeringatanPlay.instance.PopupText("PASSWORD VERIFIKASI SALAH");
        }
    }

    /// <summary>
    /// Fields are cleared only on "Success". A response other than the three known strings, or no
    /// response, shows the failure popup.
    /// </summary>
    IEnumerator GantiPasswordProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        // Each value is encrypted on its own before it goes into the form.
        form.AddField("username", AESEncrypt.Encrypt(Username.text));
        form.AddField("passwordlama", AESEncrypt.Encrypt(PasswordLama.text));
        form.AddField("passwordbaru", AESEncrypt.Encrypt(PasswordBaru.text));
        WWW GantiPassword = new WWW(DataStatic.GantiPassword, form);
        yield return GantiPassword;
        // The reply text is compared exactly, so a reply with extra whitespace falls to the final
        // branch.
        if (GantiPassword.text == "Success")
        {
            PeringatanPlay.instance.PopupText("CHANGE PASSWORD SUCCESS");
            PasswordLama.text = "";
            PasswordBaru.text = "";
            PasswordBaruUlangi.text = "";
        }
        else if (GantiPassword.text == "Fail")
        {
            PeringatanPlay.instance.PopupText("CHANGE PASSWORD FAILED");
        }
        else if (GantiPassword.text == "Salah")
        {
            PeringatanPlay.instance.PopupText("PASSWORD LAMA SALAH");
        }
        else
        {
            PeringatanPlay.instance.PopupText("CHANGE PASSWORD FAILED");
        }
        // Loading stays visible one more frame after the popup is shown.
        yield return null;
        loading.SetActive(false);
    }

}
