using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class MenuPanel : MonoBehaviour
{
    #region data meja

    // The stage of the hand (bKlik, bMouse), the table's stake and room multiplier, and the cards.
    public string bPlay = "0", lbKali = "1", eData = "";
    public string bSatu, bDua, bTiga, bEmpat, bLima, bEnam, bTujuh;
    string bMouse = "0", bKlik = "0", eBet = "", eScan = "1";
    string bType = "0", lbType = "0", bTimer = "0", lbTimer = "0", lbTimerJP = "0", lbJPnya = "0";
    string lbKodeJP = "B", lbGantiColok = "TDK", lbABonus = "0", lbKecil = "";
    string eStatus = "B", eStatusJP = "JP B", keterangan = "";
    string lbCreditAwal = "0", lbDepositAwal = "0", PilihanGame = "7 KARTU";
    string Colok1 = "", Colok2 = "", Colok3 = "", TutupColok1 = "", TutupColok2 = "", TutupColok3 = "";
    bool Pilihan = true, FormMain, CekKirimanDeposit = true;
    int tempPengumuman;
    float time;
    float interpolationPeriod = 3f;
    float waitTime = 7200f;
    float scrollSpeed = 10f;
    float ratioWidth = 16f, ratioHeight = 9f;
    float KecepatanBukaanKartu = 0.3f, KecepatanBukaanKartuFlash = 0.5f;
    Color warnaGelap = new Color(0.25f, 0.25f, 0.25f, 1.00f);

    #endregion data meja

    private void NilaiBet()
    {
        bet01 = int.Parse(BetSatu.text);
        bet02 = int.Parse(BetDua.text);
        bet03 = int.Parse(BetTiga.text);
        bet04 = int.Parse(BetEmpat.text);
    }

    private void Kurang()
    {
        AngkaCredit.text = Convert.ToString(int.Parse(AngkaCredit.text) - int.Parse(bPlay));
    }

    private void OnOffCoinInOut()
    {
        TombolCoinIn.interactable = Deposit.text != "0";
        TombolCoinOut.interactable = AngkaCredit.text != "0";
    }

    /// <summary>
    /// Writes every prize from the bets so far. The table's multipliers lSatu to lTujuh price the
    /// seven top ranks; three of a kind, two pairs and the ace pair pay three, two and one times
    /// the total bet.
    /// </summary>
    private void Tambah1()
    {
        NilaiBet();
        int total = bet01 + bet02 + bet03 + bet04;
        NilaiRoyalFlush.text = Convert.ToString(int.Parse(lSatu) * total);
        NilaiAKingOf5.text = Convert.ToString(int.Parse(lDua) * total);
        NilaiStraightFlush.text = Convert.ToString(int.Parse(lTiga) * total);
        NilaiAKingOf4.text = Convert.ToString(int.Parse(lEmpat) * total);
        NilaiFullHouse.text = Convert.ToString(int.Parse(lLima) * total);
        NilaiFlush.text = Convert.ToString(int.Parse(lEnam) * total);
        NilaiStraight.text = Convert.ToString(int.Parse(lTujuh) * total);
        NilaiAKingOf3.text = Convert.ToString(3 * total);
        NilaiPair2.text = Convert.ToString(2 * total);
        NilaiAcePair.text = Convert.ToString(total);
    }

    /// <summary>
    /// Every full 10000 of bets gathered in lbABonus adds 100 to each of the four bonus pools; the
    /// rest stays in lbABonus.
    /// </summary>
    private void Bonus()
    {
        int Abonus = int.Parse(lbABonus);
        int tambah = Abonus / 10000 * 100;
        NilaiBonusRoyalFlush.text = Convert.ToString(int.Parse(NilaiBonusRoyalFlush.text) + tambah);
        NilaiBonus5ofAKing.text = Convert.ToString(int.Parse(NilaiBonus5ofAKing.text) + tambah);
        NilaiBonusStraightFlush.text = Convert.ToString(int.Parse(NilaiBonusStraightFlush.text) + tambah);
        NilaiBonus4ofAKing.text = Convert.ToString(int.Parse(NilaiBonus4ofAKing.text) + tambah);
        lbABonus = Convert.ToString(Abonus % 10000);
    }

    /// <summary>
    /// The hand just read can't be played: a new one is asked for this table and user.
    /// </summary>
    IEnumerator step()
    {
        WWWForm form = new WWWForm();
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW www = new WWW(DataStatic.KartuBaru, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(interpolationPeriod);
            StartCoroutine(step());
            yield break;
        }
        eData = AESEncrypt.Decrypt(www.text);
        AcakKartu();
    }

    /// <summary>
    /// Reads a newly dealt eData as lanjutBacaDariServer does, asks again for a hand with two equal
    /// cards, fills the colok slots the same way, and lets scanFullHouse3 decide with eScan "0".
    /// </summary>
    void AcakKartu()
    {
        eScan = "0";
        bSatu = eData.Substring(0, 2);
        bDua = eData.Substring(2, 2);
        bTiga = eData.Substring(4, 2);
        bEmpat = eData.Substring(6, 2);
        bLima = eData.Substring(8, 2);
        bEnam = eData.Substring(10, 2);
        bTujuh = eData.Substring(12, 2);
        Colok1 = "";
        Colok2 = "";
        Colok3 = "";
        TutupColok1 = "";
        TutupColok2 = "";
        TutupColok3 = "";

        string[] k = { bSatu, bDua, bTiga, bEmpat, bLima, bEnam, bTujuh };
        for (int i = 0; i < 7; i++)
        {
            for (int j = i + 1; j < 7; j++)
            {
                if (k[i] == k[j])
                {
                    StartCoroutine(step());
                    return;
                }
            }
        }
        // A card joins one pair at most, pairs taken in the order 1-2, 1-3 … 6-7, as the scans do.
        bool[] dipakai = new bool[7];
        for (int i = 0; i < 7; i++)
        {
            for (int j = i + 1; j < 7; j++)
            {
                if (k[i].Substring(1, 1) == k[j].Substring(1, 1) && !dipakai[i] && !dipakai[j])
                {
                    string angka = k[i].Substring(1, 1);
                    string tutup = (i + 1).ToString() + (j + 1).ToString();
                    if (Colok1 == "") { Colok1 = angka; } else if (Colok2 == "") { Colok2 = angka; } else if (Colok3 == "") { Colok3 = angka; }
                    if (TutupColok1 == "") { TutupColok1 = tutup; } else if (TutupColok2 == "") { TutupColok2 = tutup; } else if (TutupColok3 == "") { TutupColok3 = tutup; }
                    dipakai[i] = true;
                    dipakai[j] = true;
                }
            }
        }
        scanFullHouse3();
    }

    /// <summary>
    /// The first bet after a colok change: the cards open only once the new hand that the change
    /// asked for is in.
    /// </summary>
    IEnumerator step2()
    {
        while (lbGantiColok == "YA")
        {
            yield return null;
        }
        TombolColok.interactable = false;
        InvokeRepeating("Kartu123", 0f, KecepatanBukaanKartu);
    }

    void StartCekPesan()
    {
        if (!IsInvoking("CekPesan"))
        {
            InvokeRepeating("CekPesan", refreshRate, refreshRate);
        }
    }

    void CekPesan()
    {
        StartCoroutine(CekPesanCoroutine());
    }

    /// <summary>
    /// Opens the chat when the operator has a message for this user; the chat shows it.
    /// </summary>
    IEnumerator CekPesanCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW www = new WWW(DataStatic.CekPesan, form);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.text != "null" && !ChatCanvas.activeSelf)
        {
            ChatCanvas.SetActive(true);
        }
    }

    IEnumerator ShowPesanPertama()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW www = new WWW(DataStatic.PesanPertama, form);
        yield return www;
        PesanPertamaText.text = AESEncrypt.Decrypt(www.text);
    }

    /// <summary>
    /// A newer login of the same user ends this one: back to the login screen.
    /// </summary>
    IEnumerator CekPortCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("port", AESEncrypt.Encrypt(Port));
        WWW www = new WWW(DataStatic.CekPort, form);
        yield return www;
        if (www.text == "0")
        {
            PeringatanPlay.instance.PopupText("USER SEDANG LOGIN DI TEMPAT LAIN\nSILAHKAN LOGIN ULANG");
            SceneManager.LoadScene("Login");
        }
    }

    /// <summary>
    /// Adds what reached the deposit since the last check (an approved deposit, a transfer).
    /// </summary>
    IEnumerator CekDepositCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW www = new WWW(DataStatic.CekDeposit, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            CekKirimanDeposit = true;
            yield break;
        }
        KirimanDeposit = int.Parse(AESEncrypt.Decrypt(www.text));
        if (KirimanDeposit > 0)
        {
            deposit = int.Parse(Deposit.text.Replace(",", "")) + KirimanDeposit;
            Deposit.text = string.Format("{0:#,#}", deposit);
            if (Meja.gameObject.activeSelf)
            {
                OnOffCoinInOut();
            }
        }
        CekKirimanDeposit = true;
    }

    IEnumerator LogoutCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("port", AESEncrypt.Encrypt(Port));
        WWW www = new WWW(DataStatic.Logout, form);
        yield return www;
        SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// The credit that masukExt worked out goes back to the deposit and the table is freed.
    /// </summary>
    IEnumerator KeluarCoroutine(int kreditKembali)
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        form.AddField("credit", AESEncrypt.Encrypt(kreditKembali.ToString()));
        WWW www = new WWW(DataStatic.Keluar, form);
        yield return www;
        SceneManager.LoadScene("Login");
    }
}
