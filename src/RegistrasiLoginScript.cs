/*
 * Registers a new account from a form of username, password, bank, account name and number, phone
 * and optional email. The Use handlers normalise input as it is edited, mostly by upper-casing,
 * and UseUsername also drops a disallowed last character. CekRegistrasi validates the fields in
 * order, checks the account number length for the chosen bank and calls NextCek, which checks the
 * phone and starts the Registrasi coroutine. That coroutine posts every value encrypted with
 * AESEncrypt, then clears and closes the form on success or shows a popup for each failure code;
 * all messages go through PeringatanRegister.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RegistrasiLoginScript : MonoBehaviour
{
    [SerializeField]
    private InputField username;

    [SerializeField]
    private InputField password;

    /// <summary>
    /// Options are matched by their visible text, so the texts used in CekRegistrasi and PilihBank
    /// must equal the dropdown's option labels exactly.
    /// </summary>
    [SerializeField]
    private Dropdown bank;

    [SerializeField]
    private InputField namarekening;

    [SerializeField]
    private InputField nomerrekening;

    [SerializeField]
    private InputField nomerhandphone;

    [SerializeField]
    private InputField email;

    [SerializeField]
    private GameObject registrasiCanvas;

    [SerializeField]
    private GameObject loading;

    [SerializeField]
    private Button tombolPassword;

    [SerializeField]
    private Sprite[] gambarTombolShowHintPassword;

    /// <summary>
    /// Sprite 1 marks Standard and sprite 0 marks Password, so gambarTombolShowHintPassword
    /// needs at least two sprites.
    /// </summary>
    public void ShowHintPassword()
    {
        if (password.contentType == InputField.ContentType.Password)
        {
            password.contentType = InputField.ContentType.Standard;
            tombolPassword.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            password.Select();
        }
        else
        {
            password.contentType = InputField.ContentType.Password;
            tombolPassword.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            password.Select();
        }
    }

    /// <summary>
    /// Empties the form once when the object starts; Registrasi repeats the same reset after a
    /// successful sign-up.
    /// </summary>
    void Start()
    {
        username.text = "";
        password.text = "";
        bank.value = 0;
        namarekening.text = "";
        nomerrekening.text = "";
        nomerhandphone.text = "";
        email.text = "";
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure with a popup; only when every check
    /// passes does it reach NextCek, so at most one request starts per call.
    /// </summary>
    public void CekRegistrasi()
    {
        if (username.text.Length == 0)
        {
            PeringatanRegister.instance.PopupText("USERNAME BELUM DIISI");
            return;
        }
        // Lengths 1 and 2 and lengths above 15 get the same rule message, so valid usernames are 3
        // to 15 characters.
        if (username.text.Length < 3)
        {
            PeringatanRegister.instance.PopupText("USERNAME YANG DIPERBOLEHKAN" + "\n" + "3 SAMPAI 15 HURUF / ANGKA" + "\n" + "DAN" + "\n" + "MAKSIMUM 1 SPASI");
            return;
        }
        if (username.text.Length > 15)
        {
            PeringatanRegister.instance.PopupText("USERNAME YANG DIPERBOLEHKAN" + "\n" + "3 SAMPAI 15 HURUF / ANGKA" + "\n" + "DAN" + "\n" + "MAKSIMUM 1 SPASI");
            return;
        }
        // Counts every whitespace character, not only spaces, so a tab counts too; "AB C" has one
        // and passes, "A B C" has two and fails.
        int jumlahspasi = 0;
        for (int i = 0; i < username.text.Length; i++)
        {
            if (char.IsWhiteSpace(username.text[i]) == true)
            {
                jumlahspasi++;
            }
        }
        if (jumlahspasi > 1)
        {
            PeringatanRegister.instance.PopupText("USERNAME YANG DIPERBOLEHKAN" + "\n" + "3 SAMPAI 15 HURUF / ANGKA" + "\n" + "DAN" + "\n" + "MAKSIMUM 1 SPASI");
            return;
        }
        if (password.text.Length == 0)
        {
            PeringatanRegister.instance.PopupText("PASSWORD BELUM DIISI");
            return;
        }
        // Valid passwords are 6 to 8 characters, checked on the text as UsePassword left it.
        if (password.text.Length < 6)
        {
            PeringatanRegister.instance.PopupText("PEMBUATAN PASSWORD" + "\n" + "MINIMAL 6 DIGIT DAN MAKSIMAL 8 DIGIT");
            return;
        }
        if (password.text.Length > 8)
        {
            PeringatanRegister.instance.PopupText("PEMBUATAN PASSWORD" + "\n" + "MINIMAL 6 DIGIT DAN MAKSIMAL 8 DIGIT");
            return;
        }
        if (namarekening.text.Length == 0)
        {
            PeringatanRegister.instance.PopupText("NAMA REKENING BELUM DIISI");
            return;
        }
        // The account number is checked only for being non-empty and against a maximum length per
        // bank; its minimum length and its characters are not checked.
        if (nomerrekening.text.Length == 0)
        {
            PeringatanRegister.instance.PopupText("NOMER REKENING BELUM DIISI");
            return;
        }
        else
        {
            // Each recognised option has its own maximum: 10 characters for five options, 13 for
            // two, 15 for one and 16 for "LAINNYA". An 11-character number fails under a 10 limit
            // but passes under a 13 limit. If the selected text matches none of the branches, for
            // example "PILIH BANK", the method ends with no popup and no request.
            if(bank.options[bank.value].text == "BCA")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "BCA" + "\n" + "HANYA MENGGUNAKAN 10 DIGIT");
                    return;
                }
                else
                {
                    // Passing the length check hands over to NextCek; every bank branch below
                    // follows the same pattern.
                    NextCek();
                }
            }
            else if(bank.options[bank.value].text == "MANDIRI")
            {
                if (nomerrekening.text.Length > 13)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "MANDIRI" + "\n" + "HANYA MENGGUNAKAN 13 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "BRI")
            {
                if (nomerrekening.text.Length > 15)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "BRI" + "\n" + "HANYA MENGGUNAKAN 15 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "MAYBANK")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "MAYBANK" + "\n" + "HANYA MENGGUNAKAN 10 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "PERMATA")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "PERMATA" + "\n" + "HANYA MENGGUNAKAN 10 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "NIAGA")
            {
                if (nomerrekening.text.Length > 13)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "NIAGA" + "\n" + "HANYA MENGGUNAKAN 13 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "BNI")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "BNI" + "\n" + "HANYA MENGGUNAKAN 10 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "DANAMON")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "DANAMON" + "\n" + "HANYA MENGGUNAKAN 10 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
            else if (bank.options[bank.value].text == "LAINNYA")
            {
                // Catch-all option with the largest limit, 16 characters.
                if (nomerrekening.text.Length > 16)
                {
                    PeringatanRegister.instance.PopupText("PENULIASAN NOMER REKENING" + "\n" + "LAINNYA" + "\n" + "HANYA MENGGUNAKAN 16 DIGIT");
                    return;
                }
                else
                {
                    NextCek();
                }
            }
        }        
    }    

    /// <summary>
    /// Runs on a bank choice: the placeholder "PILIH BANK" clears and hides the account number
    /// field and puts focus back on the dropdown, while any other option shows the field again.
    /// </summary>
    public void PilihBank()
    {
        if(bank.options[bank.value].text == "PILIH BANK")
        {
            // Cleared before hiding, so the field is empty when another bank shows it again.
            nomerrekening.text = "";
            nomerrekening.gameObject.SetActive(false);
            bank.Select();
        }
        else
        {
            nomerrekening.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Upper-cases the password, so what CekRegistrasi checks and Registrasi sends is the
    /// capitalised text.
    /// </summary>
    public void UsePassword()
    {
        password.text = password.text.ToUpper();
    }

    /// <summary>
    /// Looks only at the last character and removes it if it breaks the username rules; earlier
    /// characters are not rechecked, so a pasted value can keep characters this would reject at the
    /// end. The whole text is upper-cased afterwards.
    /// </summary>
    public void UseUsername()
    {
        if (username.text.Length != 0)
        {
            // A single character must be a digit or an ASCII letter; ".", " " and "-" cannot start
            // the name, and any other character is cleared.
            if (username.text.Length == 1)
            {
                if (username.text == "." || username.text == " " || username.text == "-")
                {
                    username.text = "";
                }
                else if (username.text == "0" || username.text == "1" || username.text == "2" || username.text == "3" || username.text == "4" || username.text == "5" || username.text == "6" || username.text == "7" || username.text == "8" || username.text == "9" || username.text == "A" || username.text == "B" || username.text == "C" || username.text == "D" || username.text == "E" || username.text == "F" || username.text == "G" || username.text == "H" || username.text == "I" || username.text == "J" || username.text == "K" || username.text == "L" || username.text == "M" || username.text == "N" || username.text == "O" || username.text == "P" || username.text == "Q" || username.text == "R" || username.text == "S" || username.text == "T" || username.text == "U" || username.text == "V" || username.text == "W" || username.text == "X" || username.text == "Y" || username.text == "Z" || username.text == "a" || username.text == "b" || username.text == "c" || username.text == "d" || username.text == "e" || username.text == "f" || username.text == "g" || username.text == "h" || username.text == "i" || username.text == "j" || username.text == "k" || username.text == "l" || username.text == "m" || username.text == "n" || username.text == "o" || username.text == "p" || username.text == "q" || username.text == "r" || username.text == "s" || username.text == "t" || username.text == "u" || username.text == "v" || username.text == "w" || username.text == "x" || username.text == "y" || username.text == "z")
                {

                }
                else
                {
                    username.text = "";
                }
            }
            else if (
                username.text.Substring(username.text.Length - 1) == "0" || username.text.Substring(username.text.Length - 1) == "1" || username.text.Substring(username.text.Length - 1) == "2" || username.text.Substring(username.text.Length - 1) == "3" || username.text.Substring(username.text.Length - 1) == "4" || username.text.Substring(username.text.Length - 1) == "5" || username.text.Substring(username.text.Length - 1) == "6" || username.text.Substring(username.text.Length - 1) == "7" || username.text.Substring(username.text.Length - 1) == "8" || username.text.Substring(username.text.Length - 1) == "9" ||
                username.text.Substring(username.text.Length - 1) == "A" || username.text.Substring(username.text.Length - 1) == "B" || username.text.Substring(username.text.Length - 1) == "C" || username.text.Substring(username.text.Length - 1) == "D" || username.text.Substring(username.text.Length - 1) == "E" || username.text.Substring(username.text.Length - 1) == "F" || username.text.Substring(username.text.Length - 1) == "G" || username.text.Substring(username.text.Length - 1) == "H" || username.text.Substring(username.text.Length - 1) == "I" || username.text.Substring(username.text.Length - 1) == "J" || username.text.Substring(username.text.Length - 1) == "K" || username.text.Substring(username.text.Length - 1) == "L" || username.text.Substring(username.text.Length - 1) == "M" || username.text.Substring(username.text.Length - 1) == "N" || username.text.Substring(username.text.Length - 1) == "O" || username.text.Substring(username.text.Length - 1) == "P" || username.text.Substring(username.text.Length - 1) == "Q" || username.text.Substring(username.text.Length - 1) == "R" || username.text.Substring(username.text.Length - 1) == "S" || username.text.Substring(username.text.Length - 1) == "T" || username.text.Substring(username.text.Length - 1) == "U" || username.text.Substring(username.text.Length - 1) == "V" || username.text.Substring(username.text.Length - 1) == "W" || username.text.Substring(username.text.Length - 1) == "X" || username.text.Substring(username.text.Length - 1) == "Y" || username.text.Substring(username.text.Length - 1) == "Z" ||
                username.text.Substring(username.text.Length - 1) == "a" || username.text.Substring(username.text.Length - 1) == "b" || username.text.Substring(username.text.Length - 1) == "c" || username.text.Substring(username.text.Length - 1) == "d" || username.text.Substring(username.text.Length - 1) == "e" || username.text.Substring(username.text.Length - 1) == "f" || username.text.Substring(username.text.Length - 1) == "g" || username.text.Substring(username.text.Length - 1) == "h" || username.text.Substring(username.text.Length - 1) == "i" || username.text.Substring(username.text.Length - 1) == "j" || username.text.Substring(username.text.Length - 1) == "k" || username.text.Substring(username.text.Length - 1) == "l" || username.text.Substring(username.text.Length - 1) == "m" || username.text.Substring(username.text.Length - 1) == "n" || username.text.Substring(username.text.Length - 1) == "o" || username.text.Substring(username.text.Length - 1) == "p" || username.text.Substring(username.text.Length - 1) == "q" || username.text.Substring(username.text.Length - 1) == "r" || username.text.Substring(username.text.Length - 1) == "s" || username.text.Substring(username.text.Length - 1) == "t" || username.text.Substring(username.text.Length - 1) == "u" || username.text.Substring(username.text.Length - 1) == "v" || username.text.Substring(username.text.Length - 1) == "w" || username.text.Substring(username.text.Length - 1) == "x" || username.text.Substring(username.text.Length - 1) == "y" || username.text.Substring(username.text.Length - 1) == "z" ||
                username.text.Substring(username.text.Length - 1) == "." || username.text.Substring(username.text.Length - 1) == " " || username.text.Substring(username.text.Length - 1) == "-"
                )
            {
                // The last character is allowed; ".", " " and "-" are each kept only while the
                // text holds at most one of that character.
                if (username.text.Substring(username.text.Length - 1) == ".")
                {
                    // Split gives one more piece than there are dots: "A.B." splits into three
                    // pieces, so the count is 2 and the last dot is removed, leaving "A.B".
                    int jumlahtitik = username.text.Split('.').Length - 1;
                    print(jumlahtitik);
                    if (jumlahtitik > 1)
                    {
                        username.text = username.text.Substring(0, username.text.Length - 1);
                    }
                }
                else if (username.text.Substring(username.text.Length - 1) == " ")
                {
                    // Same count for spaces, so a second space added at the end is dropped.
                    int jumlahspasi = username.text.Split(' ').Length - 1;
                    if (jumlahspasi > 1)
                    {
                        username.text = username.text.Substring(0, username.text.Length - 1);
                    }
                }
                else if(username.text.Substring(username.text.Length - 1) == "-")
                {
                    // Same count for dashes: "A-B-" holds two and loses its last dash.
                    int jumlahstrip = username.text.Split('-').Length - 1;
                    if (jumlahstrip > 1)
                    {
                        username.text = username.text.Substring(0, username.text.Length - 1);
                    }
                }
            }
            else
            {
                // Any other last character, such as "_" or an accented letter, is removed.
                username.text = username.text.Substring(0, username.text.Length - 1);
            }
        }
        // Runs in every case, so lower-case letters accepted above end up in capitals.
        username.text = username.text.ToUpper();
    }

    public void UseNamaRekening()
    {
        // Upper-cases the account name before it is checked and sent.
        namarekening.text = namarekening.text.ToUpper();
    }

    public void UseEmail()
    {
        // Upper-cases the email; an empty email is replaced later in NextCek.
        email.text = email.text.ToUpper();
    }

    /// <summary>
    /// Last check before sending: the phone must be non-empty, and its format and length are not
    /// checked.
    /// </summary>
    void NextCek()
    {
        if (nomerhandphone.text.Length == 0)
        {
            PeringatanRegister.instance.PopupText("NOMER HP BELUM DIISI");
            return;
        }

        string emailKirim;
        // An empty email is sent as the text "Tidak ada" rather than as an empty field.
        if (email.text.Length == 0)
        {
            emailKirim = "Tidak ada";
        }
        else
        {
            emailKirim = email.text;
        }
        // Values are read from the inputs at this moment and passed to the coroutine, which
        // encrypts each one.
        StartCoroutine(Registrasi(username.text, password.text, bank.options[bank.value].text, namarekening.text, nomerrekening.text, nomerhandphone.text, emailKirim));
    }

    /// <summary>
    /// Posts the form and maps the server's reply code to a popup; the reply is compared as exact
    /// text.
    /// </summary>
    IEnumerator Registrasi(string _username, string _password, string _bank, string _namarekening, string _nomerrekening, string _nomerhandphone, string _email)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("username", AESEncrypt.Encrypt(_username));
        form.AddField("password", AESEncrypt.Encrypt(_password));
        form.AddField("bank", AESEncrypt.Encrypt(_bank));
        form.AddField("namarekening", AESEncrypt.Encrypt(_namarekening));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(_nomerrekening));
        form.AddField("nomerhandphone", AESEncrypt.Encrypt(_nomerhandphone));
        form.AddField("email", AESEncrypt.Encrypt(_email));
        // The reference field is always filled with the fixed text "Tidak ada".
        form.AddField("refrensi", AESEncrypt.Encrypt("Tidak ada"));
        WWW registrasi = new WWW(DataStatic.Registrasi, form);
        yield return registrasi;
        // Loading is hidden as soon as a reply arrives, before the reply is checked.
        loading.SetActive(false);
        // Only "1" resets the form and closes registrasiCanvas; on "2", "3" or any other reply the
        // entries stay so they can be corrected.
        if (registrasi.text == "1")
        {
            username.text = "";
            password.text = "";
            bank.value = 0;
            namarekening.text = "";
            nomerrekening.text = "";
            nomerhandphone.text = "";
            email.text = "";
            registrasiCanvas.SetActive(false);
            PeringatanRegister.instance.PopupText("REGISTRASI BERHASIL" + "\n" + "SILAHKAN LOGIN BEBERAPA SAAT LAGI");
        }
        else if (registrasi.text == "2")
        {
            // Reply "2": the username is already in use.
            PeringatanRegister.instance.PopupText("USERNAME SUDAH ADA YANG MENGGUNAKAN" + "\n" + "SILAHKAN MEMILIH USERNAME LAIN");
        }
        else if (registrasi.text == "3")
        {
            // Reply "3": the account number cannot be used.
            PeringatanRegister.instance.PopupText("NOMER REKENING TIDAK BISA DIGUNAKAN" + "\n" + "SILAHKAN MEMILIH NOMER REKENING LAIN");
        }
        else
        {
            // Covers any text other than the three codes, including an empty reply.
            PeringatanRegister.instance.PopupText("REGISTRASI GAGAL");
        }
        yield return null;
    }
}
