/*
 * Drives an in-game bank panel with three server flows: deposit confirmation, withdrawal of
 * deposit balance, and transfer of balance to another user. Each flow has an opening method that
 * fetches data in a coroutine, either account details or a recipient list. It also has a Kirim*
 * method that validates the form and then posts values, each passed through AESEncrypt.Encrypt, to
 * a DataStatic endpoint. The NilaiCoin* methods reformat amount inputs and set the shared Angka
 * flag, which the Kirim* methods read right after. Successful withdrawals and transfers rewrite
 * the displayed Deposit balance locally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// All references are assigned in the inspector, and every user message goes through
/// PeringatanPlay.instance.PopupText.
/// </summary>
public class BankScript : MonoBehaviour
{
    /// <summary>
    /// Bank menu and its three sub-forms; each successful submit hides CanvasBank together with the
    /// sub-form it came from.
    /// </summary>
    [SerializeField]
    private GameObject CanvasBank;
    [SerializeField]
    private GameObject CanvasKonfirmasiDeposit;
    [SerializeField]
    private GameObject CanvasPenarikanDeposit;
    [SerializeField]
    private GameObject CanvasTransferDeposit;

    /// <summary>
    /// Username is the identity sent as "user" in every request. Deposit shows the balance with
    /// group separators, so readers strip commas before parsing it. Credit is parsed as a plain
    /// integer.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI Username;
    [SerializeField]
    private TextMeshProUGUI Deposit;
    [SerializeField]
    private TextMeshProUGUI Credit;

    [SerializeField]
    private TextMeshProUGUI InfoRekening;

    /// <summary>
    /// Deposit-confirmation form: labels filled from the account lookup, the rupiah amount input,
    /// and a coin label whose text is posted as the "deposit" value.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI UsernameKonfirmasiDeposit;
    [SerializeField]
    private TextMeshProUGUI BankNomerRekeningKonfirmasiDeposit;
    [SerializeField]
    private TextMeshProUGUI BankKonfirmasiDeposit;
    [SerializeField]
    private TextMeshProUGUI NamaRekeningKonfirmasiDeposit;
    [SerializeField]
    private TextMeshProUGUI NomerRekeningKonfirmasiDeposit;
    [SerializeField]
    private InputField NilaiRupiahKonfirmasiDeposit;
    [SerializeField]
    private TextMeshProUGUI NilaiCoinKonfirmasiDeposit;

    /// <summary>
    /// Withdrawal form: the same account labels as the confirmation form, the balance copied from
    /// Deposit, the amount input and the password input.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI BankNomerRekeningPenarikanDeposit;
    [SerializeField]
    private TextMeshProUGUI UsernamePenarikanDeposit;
    [SerializeField]
    private TextMeshProUGUI BankPenarikanDeposit;
    [SerializeField]
    private TextMeshProUGUI NamaRekeningPenarikanDeposit;
    [SerializeField]
    private TextMeshProUGUI NomerRekeningPenarikanDeposit;
    [SerializeField]
    private TextMeshProUGUI SaldoPenarikanDeposit;
    [SerializeField]
    private InputField PenarikanSaldoDeposit;
    [SerializeField]
    private InputField PasswordPenarikanDeposit;

    /// <summary>
    /// Transfer form: the recipient dropdown (index 0 is a placeholder entry after every fetch),
    /// the balance copied from Deposit, the amount input and the password input.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI UsernameTransferDeposit;
    [SerializeField]
    private Dropdown NamaPenerimaTransferDeposit;
    [SerializeField]
    private TextMeshProUGUI SaldoTransferDeposit;
    [SerializeField]
    private InputField TransferSaldoDeposit;
    [SerializeField]
    private InputField PasswordTransferDeposit;


    /// <summary>
    /// Result of the last NilaiCoin* run. Each Kirim* method calls its own validator and reads this
    /// flag immediately, so the flag only speaks for the field that validator checked.
    /// </summary>
    private bool Angka = true;

    /// <summary>
    /// Scratch values for the starting balance and the requested amount; the withdraw and transfer
    /// coroutines both overwrite them before use.
    /// </summary>
    private int AngkaDeposit;
    private int AngkaWithdraw;

    /// <summary>
    /// Option strings for the recipient dropdown, cleared and rebuilt on each recipient fetch.
    /// </summary>
    private List<string> transfer = new List<string>();

    /// <summary>
    /// Overlay shown while a request runs; each coroutine hides it again once its reply is handled,
    /// including on the connection-error paths.
    /// </summary>
    [SerializeField]
    private GameObject loading;

    /// <summary>
    /// Last recipient list parsed from the server; its usernames are replaced in place by their
    /// decrypted form.
    /// </summary>
    private NamaPenerima DaftarPenerima;

    /// <summary>
    /// Replaces the withdrawal password text with its upper-case form, so the text later encrypted
    /// and sent is the upper-cased one.
    /// </summary>
    public void UsePasswordPenarikanDeposit()
    {
        PasswordPenarikanDeposit.text = PasswordPenarikanDeposit.text.ToUpper();
    }

    public void UsePasswordTransferDeposit()
    {
        PasswordTransferDeposit.text = PasswordTransferDeposit.text.ToUpper();
    }

    /// <summary>
    /// Toggle buttons beside the password fields. Their Image sprite switches between
    /// gambarTombolShowHintPassword[0] (masked) and [1] (shown), so the array needs at least two
    /// entries.
    /// </summary>
    [SerializeField] private Button tombolPasswordPenarikanDeposit;
    [SerializeField] private Button tombolPasswordTransferDeposit;
    [SerializeField] private Sprite[] gambarTombolShowHintPassword;

    /// <summary>
    /// Flips the withdrawal password between masked and plain display and swaps the button sprite
    /// to match. Select() returns focus to the field after the button press.
    /// </summary>
    public void ShowHintPasswordPenarikanDeposit()
    {
        if (PasswordPenarikanDeposit.contentType == InputField.ContentType.Password)
        {
            PasswordPenarikanDeposit.contentType = InputField.ContentType.Standard;
            tombolPasswordPenarikanDeposit.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordPenarikanDeposit.Select();
        } else
        {
            PasswordPenarikanDeposit.contentType = InputField.ContentType.Password;
            tombolPasswordPenarikanDeposit.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordPenarikanDeposit.Select();
        }
    }

    /// <summary>
    /// Same masked/plain toggle as above, for the transfer password field and its button.
    /// </summary>
    public void ShowHintPasswordTransferDeposit()
    {
        if (PasswordTransferDeposit.contentType == InputField.ContentType.Password)
        {
            PasswordTransferDeposit.contentType = InputField.ContentType.Standard;
            tombolPasswordTransferDeposit.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordTransferDeposit.Select();
        }
        else
        {
            PasswordTransferDeposit.contentType = InputField.ContentType.Password;
            tombolPasswordTransferDeposit.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordTransferDeposit.Select();
        }
    }

    public void InformasiRekening()
    {
        StartCoroutine(InformasiRekeningProgress());
    }
    /// <summary>
    /// Fetches account info with a plain GET request (no form) and shows the AESEncrypt.Decrypt
    /// result as is. It waits one extra frame before hiding the overlay.
    /// </summary>
    IEnumerator InformasiRekeningProgress()
    {
        loading.SetActive(true);
        WWW responseForm = new WWW(DataStatic.InformasiRekening);
        // Yielding the WWW object suspends the coroutine until the request has finished.
        yield return responseForm;
        InfoRekening.text = AESEncrypt.Decrypt(responseForm.text);
        yield return null;
        loading.SetActive(false);
    }

    /// <summary>
    /// Opens the confirmation form by starting the account lookup; the labels fill in only after
    /// the reply arrives.
    /// </summary>
    public void KonfirmasiDeposit()
    {
        StartCoroutine(KonfirmasiDepositProgress());
    }
    /// <summary>
    /// Looks up the bank account on record for Username and fills the confirmation labels from it.
    /// </summary>
    IEnumerator KonfirmasiDepositProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW responseForm = new WWW(DataStatic.KonfirmasiDeposit, form);
        yield return responseForm;
        // On a transport error the labels keep their previous text and the flow stops here.
        if (!string.IsNullOrEmpty(responseForm.error))
        {
            loading.SetActive(false);
            PeringatanPlay.instance.PopupText("KONEKSI GAGAL\nSILAHKAN COBA LAGI");
            yield break;
        }
        // The decrypted reply is split on '>' into bank, account name and account number, so it
        // needs at least three parts. For example, "bank>holder>123" gives bank "BANK", name
        // "HOLDER", number "123" and the combined label "BANK / 123".
        string[] getData = AESEncrypt.Decrypt(responseForm.text).Split('>');
        UsernameKonfirmasiDeposit.text = Username.text.ToUpper();
        BankKonfirmasiDeposit.text = getData[0].ToUpper();
        NamaRekeningKonfirmasiDeposit.text = getData[1].ToUpper();
        NomerRekeningKonfirmasiDeposit.text = getData[2];
        BankNomerRekeningKonfirmasiDeposit.text = getData[0].ToUpper() + " / " + getData[2];
        yield return null;
        loading.SetActive(false);
    }

    /// <summary>
    /// Checks and reformats the rupiah input. Angka ends false if any character is neither a digit
    /// nor a comma, or if the comma-free text does not fit an int; empty text counts as valid.
    /// </summary>
    public void NilaiCoin()
    {
        Angka = true;
        for (int i = 0; i < NilaiRupiahKonfirmasiDeposit.text.Length; i++)
        {
            char c = NilaiRupiahKonfirmasiDeposit.text[i];
            if (!Char.IsDigit(c) && c != ',')
            {
                Angka = false;
            }
            else if (Char.IsDigit(c))
            {
                // Once a bad character has set Angka to false, later digits leave it false, so one
                // bad character anywhere fails the whole text.
                if (!Angka)
                {
                    Angka = false;
                }
                else
                {
                    Angka = true;
                }
            }
        }
        // Amounts beyond int range, such as "3,000,000,000", fail here even though every character
        // is a digit or a comma.
        Angka = Angka && (NilaiRupiahKonfirmasiDeposit.text.Length == 0 || int.TryParse(NilaiRupiahKonfirmasiDeposit.text.Replace(",", ""), out int _));

        if (Angka)
        {
            if (NilaiRupiahKonfirmasiDeposit.text.Length == 0)
            {
                NilaiRupiahKonfirmasiDeposit.text = "";
            }
            else
            {
                // The "#,#" format prints zero as an empty string, so a plain "0" is kept as typed
                // rather than reformatted.
                if (NilaiRupiahKonfirmasiDeposit.text == "0")
                {
                    NilaiRupiahKonfirmasiDeposit.text = "0";
                }
                else
                {
                    // Commas are removed before parsing, so already formatted text formats to
                    // itself. Where the culture groups with commas, "1500000" becomes "1,500,000".
                    NilaiRupiahKonfirmasiDeposit.text = string.Format("{0:#,#}", int.Parse(NilaiRupiahKonfirmasiDeposit.text.Replace(",", "")));
                }
            }
        }
    }
    /// <summary>
    /// Same check and reformatting as NilaiCoin, applied to the withdrawal amount input.
    /// </summary>
    public void NilaiCoinWithdraw()
    {
        Angka = true;
        for (int i = 0; i < PenarikanSaldoDeposit.text.Length; i++)
        {
            char c = PenarikanSaldoDeposit.text[i];
            if (!Char.IsDigit(c) && c != ',')
            {
                Angka = false;
            }
            else if (Char.IsDigit(c))
            {
                if (!Angka)
                {
                    Angka = false;
                }
                else
                {
                    Angka = true;
                }
            }
        }
        Angka = Angka && (PenarikanSaldoDeposit.text.Length == 0 || int.TryParse(PenarikanSaldoDeposit.text.Replace(",", ""), out int _));

        if (Angka)
        {
            if (PenarikanSaldoDeposit.text.Length == 0)
            {
                PenarikanSaldoDeposit.text = "";
            }
            else
            {
                if (PenarikanSaldoDeposit.text == "0")
                {
                    PenarikanSaldoDeposit.text = "0";
                }
                else
                {
                    PenarikanSaldoDeposit.text = string.Format("{0:#,#}", int.Parse(PenarikanSaldoDeposit.text.Replace(",", "")));
                }
            }
        }
    }
    /// <summary>
    /// Same check and reformatting as NilaiCoin, applied to the transfer amount input.
    /// </summary>
    public void NilaiCoinTransfer()
    {
        Angka = true;
        for (int i = 0; i < TransferSaldoDeposit.text.Length; i++)
        {
            char c = TransferSaldoDeposit.text[i];
            if (!Char.IsDigit(c) && c != ',')
            {
                Angka = false;
            }
            else if (Char.IsDigit(c))
            {
                if (!Angka)
                {
                    Angka = false;
                }
                else
                {
                    Angka = true;
                }
            }
        }
        Angka = Angka && (TransferSaldoDeposit.text.Length == 0 || int.TryParse(TransferSaldoDeposit.text.Replace(",", ""), out int _));

        if (Angka)
        {
            if (TransferSaldoDeposit.text.Length == 0)
            {
                TransferSaldoDeposit.text = "";
            }
            else
            {
                if (TransferSaldoDeposit.text == "0")
                {
                    TransferSaldoDeposit.text = "0";
                }
                else
                {
                    TransferSaldoDeposit.text = string.Format("{0:#,#}", int.Parse(TransferSaldoDeposit.text.Replace(",", "")));
                }
            }
        }
    }

    /// <summary>
    /// Validates the confirmation form in order: numeric amount, bank, account name, account
    /// number, then a non-empty amount. The first failure shows as a popup, and only a fully valid
    /// form is posted. NilaiCoin runs first so Angka is fresh and the amount is reformatted.
    /// </summary>
    public void KirimKonfirmasiDeposit()
    {
        NilaiCoin();
        if (Angka)
        {
            if (BankKonfirmasiDeposit.text.Length == 0)
            {
                PeringatanPlay.instance.PopupText("BANK BELUM DIISI");
            }
            else
            {
                if (NamaRekeningKonfirmasiDeposit.text.Length == 0)
                {
                    PeringatanPlay.instance.PopupText("NAMA REKENING BELUM DIISI");
                }
                else
                {
                    if (NomerRekeningKonfirmasiDeposit.text.Length == 0)
                    {
                        PeringatanPlay.instance.PopupText("NOMER REKENING BELUM DIISI");
                    }
                    else
                    {
                        if (NilaiRupiahKonfirmasiDeposit.text.Length == 0)
                        {
                            PeringatanPlay.instance.PopupText("NILAI DEPOSIT BELUM DIISI");
                        }
                        else
                        {
                            StartCoroutine(KirimKonfirmasiDepositProgress());
                        }
                    }
                }
            }
        }
        else
        {
            PeringatanPlay.instance.PopupText("DEPOSIT HARUS ANGKA");
        }
    }
    /// <summary>
    /// Posts the confirmation. The rupiah value is sent as displayed, commas included, and the coin
    /// label text is sent as "deposit".
    /// </summary>
    IEnumerator KirimKonfirmasiDepositProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("namarekening", AESEncrypt.Encrypt(NamaRekeningKonfirmasiDeposit.text));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(NomerRekeningKonfirmasiDeposit.text));
        form.AddField("rupiah", AESEncrypt.Encrypt(NilaiRupiahKonfirmasiDeposit.text));
        form.AddField("deposit", AESEncrypt.Encrypt(NilaiCoinKonfirmasiDeposit.text));
        WWW responseForm = new WWW(DataStatic.KirimKonfirmasiDeposit, form);
        yield return responseForm;
        loading.SetActive(false);
        // Only an exact "Success" reply clears the amount fields and closes the panels. Any other
        // text, including an empty reply after a transport error, shows the failure message.
        if (responseForm.text == "Success")
        {
            NilaiRupiahKonfirmasiDeposit.text = "";
            NilaiCoinKonfirmasiDeposit.text = "";
            CanvasBank.SetActive(false);
            CanvasKonfirmasiDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("KONFIRMASI DEPOSIT BERHASIL");
        }
        else
        {
            PeringatanPlay.instance.PopupText("KONFIRMASI DEPOSIT GAGAL");
        }
        yield return null;
    }

    public void PenarikanDeposit()
    {
        StartCoroutine(PenarikanDepositProgress());
    }
    /// <summary>
    /// Fills the withdrawal form from the same endpoint and '&gt;'-separated reply layout as
    /// KonfirmasiDepositProgress, then copies the displayed Deposit balance into the form.
    /// </summary>
    IEnumerator PenarikanDepositProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW responseForm = new WWW(DataStatic.KonfirmasiDeposit, form);
        yield return responseForm;
        if (!string.IsNullOrEmpty(responseForm.error))
        {
            loading.SetActive(false);
            PeringatanPlay.instance.PopupText("KONEKSI GAGAL\nSILAHKAN COBA LAGI");
            yield break;
        }
        string[] getData = AESEncrypt.Decrypt(responseForm.text).Split('>');
        UsernamePenarikanDeposit.text = Username.text.ToUpper();
        BankPenarikanDeposit.text = getData[0].ToUpper();
        NamaRekeningPenarikanDeposit.text = getData[1].ToUpper();
        NomerRekeningPenarikanDeposit.text = getData[2];
        BankNomerRekeningPenarikanDeposit.text = getData[0].ToUpper() + " / " + getData[2];
        SaldoPenarikanDeposit.text = Deposit.text;
        yield return null;
        loading.SetActive(false);
    }
    /// <summary>
    /// Validates a withdrawal in this order: numeric amount, the filled account labels and balance,
    /// a non-empty amount, amount not above balance, amount above zero and a multiple of 50000,
    /// then a password. With balance 200,000, the amount 150,000 passes and 250,000 fails the
    /// balance check. The amount 125,000 fails because 125000 % 50000 is 25000.
    /// </summary>
    public void KirimPenarikanDeposit()
    {
        NilaiCoinWithdraw();
        if (Angka)
        {
            if (BankPenarikanDeposit.text.Length == 0)
            {
                PeringatanPlay.instance.PopupText("BANK BELUM DIISI");
            }
            else
            {
                if (NamaRekeningPenarikanDeposit.text.Length == 0)
                {
                    PeringatanPlay.instance.PopupText("NAMA REKENING BELUM DIISI");
                }
                else
                {
                    if (NomerRekeningPenarikanDeposit.text.Length == 0)
                    {
                        PeringatanPlay.instance.PopupText("NOMER REKENING BELUM DIISI");
                    }
                    else
                    {
                        if (SaldoPenarikanDeposit.text.Length == 0)
                        {
                            PeringatanPlay.instance.PopupText("NILAI SALDO BELUM DIISI");
                        }
                        else
                        {
                            if (PenarikanSaldoDeposit.text.Length == 0)
                            {
                                PeringatanPlay.instance.PopupText("NILAI WITHDRAW BELUM DIISI");
                            }
                            else
                            {
                                // Both texts carry group separators, so commas are stripped before
                                // parsing; the earlier NilaiCoinWithdraw run has already confirmed
                                // the amount fits an int.
                                int angkaPenarikan = int.Parse(PenarikanSaldoDeposit.text.Replace(",", ""));
                                int angkaSaldo = int.Parse(SaldoPenarikanDeposit.text.Replace(",", ""));
                                if (angkaPenarikan > angkaSaldo)
                                {
                                    PeringatanPlay.instance.PopupText("WITHDRAW GAGAL! NILAI MELEBIHI BALANCE");
                                }
                                else
                                {
                                    if (angkaPenarikan <= 0)
                                    {
                                        PeringatanPlay.instance.PopupText("WITHDRAW HARUS KELIPATAN 50,000");
                                    }
                                    else
                                    {
                                        if (angkaPenarikan % 50000 != 0)
                                        {
                                            PeringatanPlay.instance.PopupText("WITHDRAW HARUS KELIPATAN 50,000");
                                        }
                                        else
                                        {
                                            if (PasswordPenarikanDeposit.text.Length == 0)
                                            {
                                                PeringatanPlay.instance.PopupText("PASSWORD BELUM DIISI");
                                            }
                                            else
                                            {
                                                StartCoroutine(KirimPenarikanDepositProgress());
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        else
        {
            PeringatanPlay.instance.PopupText("WITHDRAW HARUS ANGKA");
        }
    }
    /// <summary>
    /// Computes the new balance locally and sends it with the withdrawal, along with the starting
    /// balance, the credit, and the credit scaled by MenuPanel.instance.lbKali.
    /// </summary>
    IEnumerator KirimPenarikanDepositProgress()
    {
        loading.SetActive(true);
        AngkaDeposit = int.Parse(Deposit.text.Replace(",", ""));
        AngkaWithdraw = int.Parse(PenarikanSaldoDeposit.text.Replace(",", ""));
        // For example, Deposit "200,000" and amount "150,000" give DepositSekarang 50000.
        int DepositSekarang = AngkaDeposit - AngkaWithdraw;
        // lbKali and Credit are parsed as plain integers and multiplied; "100" and "5" give 500.
        int CreditKalikan = int.Parse(MenuPanel.instance.lbKali) * int.Parse(Credit.text);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // The debit goes out without commas, unlike the confirmation form's rupiah value.
        form.AddField("debet", AESEncrypt.Encrypt(PenarikanSaldoDeposit.text.Replace(",", "")));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(NomerRekeningPenarikanDeposit.text));
        form.AddField("deposit", AESEncrypt.Encrypt(DepositSekarang.ToString()));
        form.AddField("password", AESEncrypt.Encrypt(PasswordPenarikanDeposit.text));
        form.AddField("depositawal", AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));
        form.AddField("credit", AESEncrypt.Encrypt(Credit.text));
        form.AddField("creditkali", AESEncrypt.Encrypt(CreditKalikan.ToString()));
        WWW responseForm = new WWW(DataStatic.KirimPenarikanDeposit, form);
        yield return responseForm;
        loading.SetActive(false);
        // The reply is matched exactly: "Success" updates the balance, "Salah" gets its own
        // password message, and "Fail" or any other text shows the generic failure.
        if (responseForm.text == "Success")
        {
            // The balance comes from the local DepositSekarang rather than from the server. Zero
            // is written as "0" because "{0:#,#}" would format it as an empty string.
            if (DepositSekarang == 0)
            {
                Deposit.text = "0";
                SaldoPenarikanDeposit.text = Deposit.text;
            }
            else
            {
                Deposit.text = string.Format("{0:#,#}", DepositSekarang);
                SaldoPenarikanDeposit.text = Deposit.text;
            }
            PenarikanSaldoDeposit.text = "";
            PasswordPenarikanDeposit.text = "";
            CanvasBank.SetActive(false);
            CanvasPenarikanDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("WITHDRAW DEPOSIT BERHASIL!\nNEW BALANCE : <color=green><size=16>" + Deposit.text + "</size></color>");
        }
        else if (responseForm.text == "Fail")
        {
            PeringatanPlay.instance.PopupText("WITHDRAW DEPOSIT GAGAL");
        }
        else if (responseForm.text == "Salah")
        {
            PeringatanPlay.instance.PopupText("PASSWORD SALAH");
        }
        else
        {
            PeringatanPlay.instance.PopupText("WITHDRAW DEPOSIT GAGAL");
        }
        yield return null;
    }

    public void PenerimaDeposit()
    {
        StartCoroutine(PenerimaDepositProgress());
    }
    /// <summary>
    /// Loads the possible transfer recipients for Username into the dropdown, then copies the
    /// current balance into the transfer form.
    /// </summary>
    IEnumerator PenerimaDepositProgress()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW responseForm = new WWW(DataStatic.PenerimaDeposit, form);
        yield return responseForm;
        if (!string.IsNullOrEmpty(responseForm.error))
        {
            loading.SetActive(false);
            PeringatanPlay.instance.PopupText("KONEKSI GAGAL\nSILAHKAN COBA LAGI");
            yield break;
        }
        UsernameTransferDeposit.text = Username.text;
        // The literal reply "kosong" leaves the dropdown with only the placeholder, so no
        // recipient can be chosen.
        if (responseForm.text == "kosong")
        {
            transfer.Clear();
            transfer.Add("PILIH USER");
            NamaPenerimaTransferDeposit.ClearOptions();
            NamaPenerimaTransferDeposit.AddOptions(transfer);
        }
        else
        {
            // Otherwise the reply is JSON shaped like {"transfer":[{"username":...}]}, read by
            // JsonUtility into NamaPenerima. Each username is decrypted, stored back on its item
            // and appended after the placeholder, so option i+1 is list entry i.
            DaftarPenerima = JsonUtility.FromJson<NamaPenerima>(responseForm.text);
            transfer.Clear();
            transfer.Add("PILIH USERNAME");
            foreach (penerima item in DaftarPenerima.transfer)
            {
                item.username = AESEncrypt.Decrypt(item.username);
                transfer.Add(item.username);
            }
            NamaPenerimaTransferDeposit.ClearOptions();
            NamaPenerimaTransferDeposit.AddOptions(transfer);
            yield return null;
        }
        SaldoTransferDeposit.text = Deposit.text;
        loading.SetActive(false);
    }
    /// <summary>
    /// Validates a transfer with the same amount rules as a withdrawal, plus a chosen recipient;
    /// index 0 is the placeholder, so value 0 means none is chosen.
    /// </summary>
    public void KirimTransferDeposit()
    {
        NilaiCoinTransfer();
        if (Angka)
        {
            if (NamaPenerimaTransferDeposit.value == 0)
            {
                PeringatanPlay.instance.PopupText("SILAHKAN PILIH USER TUJUAN");
            }
            else
            {
                if (SaldoTransferDeposit.text.Length == 0)
                {
                    PeringatanPlay.instance.PopupText("NILAI SALDO BELUM DIISI");
                }
                else
                {
                    if (TransferSaldoDeposit.text.Length == 0)
                    {
                        PeringatanPlay.instance.PopupText("NILAI TRANSFER BELUM DIISI");
                    }
                    else
                    {
                        // Same comma stripping as the withdrawal check; NilaiCoinTransfer has
                        // already confirmed the amount parses.
                        int angkaTransfer = int.Parse(TransferSaldoDeposit.text.Replace(",", ""));
                        int angkaSaldo = int.Parse(SaldoTransferDeposit.text.Replace(",", ""));
                        if (angkaTransfer > angkaSaldo)
                        {
                            PeringatanPlay.instance.PopupText("TRANSFER GAGAL! NILAI MELEBIHI BALANCE");
                        }
                        else
                        {
                            if (angkaTransfer <= 0)
                            {
                                PeringatanPlay.instance.PopupText("TRANSFER HARUS LEBIH DARI 0");
                            }
                            else
                            {
                                if (angkaTransfer % 50000 != 0)
                                {
                                    PeringatanPlay.instance.PopupText("TRANSFER HARUS KELIPATAN 50,000");
                                }
                                else
                                {
                                    if (PasswordTransferDeposit.text.Length == 0)
                                    {
                                        PeringatanPlay.instance.PopupText("PASSWORD BELUM DIISI");
                                    }
                                    else
                                    {
                                        StartCoroutine(KirimTransferDepositProgress());
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
        else
        {
            PeringatanPlay.instance.PopupText("TRANSFER HARUS ANGKA");
        }
    }
    /// <summary>
    /// Follows the withdrawal coroutine step for step, but sends the recipient and the transfer
    /// amount instead of the account number and debit.
    /// </summary>
    IEnumerator KirimTransferDepositProgress()
    {
        loading.SetActive(true);
        AngkaDeposit = int.Parse(Deposit.text.Replace(",", ""));
        AngkaWithdraw = int.Parse(TransferSaldoDeposit.text.Replace(",", ""));
        int DepositSekarang = AngkaDeposit - AngkaWithdraw;
        int CreditKalikan = int.Parse(MenuPanel.instance.lbKali) * int.Parse(Credit.text);
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // The recipient is the displayed option text at the selected index, which is the decrypted
        // username added during the recipient fetch.
        form.AddField("penerima", AESEncrypt.Encrypt(NamaPenerimaTransferDeposit.options[NamaPenerimaTransferDeposit.value].text));
        form.AddField("transfer", AESEncrypt.Encrypt(TransferSaldoDeposit.text.Replace(",", "")));
        form.AddField("deposit", AESEncrypt.Encrypt(DepositSekarang.ToString()));
        form.AddField("password", AESEncrypt.Encrypt(PasswordTransferDeposit.text));
        form.AddField("depositawal", AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));
        form.AddField("credit", AESEncrypt.Encrypt(Credit.text));
        form.AddField("creditkali", AESEncrypt.Encrypt(CreditKalikan.ToString()));
        WWW responseForm = new WWW(DataStatic.KirimTransferDeposit, form);
        yield return responseForm;
        loading.SetActive(false);
        if (responseForm.text == "Success")
        {
            // On success the dropdown returns to the placeholder, so a repeat transfer needs a
            // fresh recipient choice.
            NamaPenerimaTransferDeposit.value = 0;
            if (DepositSekarang == 0)
            {
                Deposit.text = "0";
                SaldoTransferDeposit.text = Deposit.text;
            }
            else
            {
                Deposit.text = string.Format("{0:#,#}", DepositSekarang);
                SaldoTransferDeposit.text = Deposit.text;
            }
            TransferSaldoDeposit.text = "";
            PasswordTransferDeposit.text = "";
            CanvasBank.SetActive(false);
            CanvasTransferDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("TRANSFER DEPOSIT BERHASIL!\nNEW BALANCE : <color=green><size=16>" + Deposit.text + "</size></color>");
        }
        else if (responseForm.text == "Fail")
        {
            PeringatanPlay.instance.PopupText("TRANSFER DEPOSIT GAGAL");
        }
        else if (responseForm.text == "Salah")
        {
            PeringatanPlay.instance.PopupText("PASSWORD SALAH");
        }
        else
        {
            PeringatanPlay.instance.PopupText("TRANSFER DEPOSIT GAGAL");
        }
        yield return null;
    }
}
/// <summary>
/// JSON shapes for JsonUtility, which fills public fields of [Serializable] classes by name, so the
/// fields must match the reply's keys "transfer" and "username".
/// </summary>
[System.Serializable]
public class NamaPenerima
{
    public penerima[] transfer;
}
[System.Serializable]
public class penerima
{
    public string username;
}
