/*
 * Drives one table entry in the table list. Selecting it checks the deposit and credit shown by
 * MenuPanel, then posts the AES-encrypted user and table number to DataStatic.MasukMeja. If the
 * decrypted user in the reply is empty, the table is free. The component then fills MenuPanel with
 * that table's bonus values, multiplier pieces and data string, and calls the MasukMeja helper,
 * which sets the coin and multiplier and posts the room. After that it starts masukKartuCoroutine,
 * which sends a snapshot of the panel to DataStatic.MasukKartu. All shared state lives on the
 * MenuPanel, DataGlobal and AllTable singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using TMPro;

public class TableDetail : MonoBehaviour
{
    /// <summary>
    /// Text labels of this table row; meja must hold a number, because SelectHistory and the server
    /// request parse or send it as one.
    /// </summary>
    public Text meja;
    public Text username;
    public Text royalflush;
    public Text fiveking;
    public Text strflush;
    public Text fourking;
    public Text history;
    /// <summary>
    /// Keeps the last parsed MasukMeja reply; only element 0 of its array is read.
    /// </summary>
    public GetDataMeja DataMeja;

    public void SelectMeja()
    {
        // Commas are removed before parsing, so "1,500" becomes 1500. A zero deposit stops here,
        // and empty or non-numeric text makes int.Parse throw.
        if (int.Parse(MenuPanel.instance.Deposit.text.Replace(",", "")) == 0)
        {
            PeringatanPlay.instance.PopupText("DEPOSIT TIDAK CUKUP\nSILAHKAN ISI DEPOSIT TERLEBIH DAHULU");
            return;
        }
        // Entry requires a credit of zero. Any positive credit shows a popup and returns without
        // starting the request.
        if (int.Parse(MenuPanel.instance.AngkaCredit.text) > 0)
        {
            PeringatanPlay.instance.PopupText("TIDAK BISA MASUK MEJA\nSILAHKAN 0 KREDIT TERLEBIH DAHULU");
            return;
        }
        StartCoroutine(MasukMeja());
    }
    public void SelectHistory()
    {
        // History opens only when the label length differs from 45. int.Parse throws if the table
        // label is not numeric.
        if(history.text.Length != 45)
        {
            HistoryDetail.instance.ActivateWindow();
            HistoryDetail.instance.OpenHistory(int.Parse(meja.text));
        }
    }
    IEnumerator MasukMeja()
    {
        WWWForm form = new WWWForm();
        // Values are encrypted with AESEncrypt, so the receiving side has to use the same key, IV
        // and CFB mode to read them.
        form.AddField("user", AESEncrypt.Encrypt(MenuPanel.instance.Username.text));
        form.AddField("meja", AESEncrypt.Encrypt(meja.text));

        WWW www = new WWW(DataStatic.MasukMeja, form);

        // Suspends the coroutine until the POST completes. Unity resumes it on a later frame.
        yield return www;

        // On a network error, only a popup is shown and the coroutine ends, so none of the panel
        // state changes.
        if (!string.IsNullOrEmpty(www.error))
        {
            PeringatanPlay.instance.PopupText("KONEKSI GAGAL\nSILAHKAN COBA LAGI");
            yield break;
        }
        // JsonUtility maps JSON keys onto the GetDataMeja fields. An empty Meja array would make
        // every [0] access below throw.
        DataMeja = JsonUtility.FromJson<GetDataMeja>(www.text);

        // An empty decrypted user marks the table as free. Any other value reaches the "in use"
        // popup in the else branch.
        if (AESEncrypt.Decrypt(DataMeja.Meja[0].user) == "")
        {
            MenuPanel.instance.Meja.gameObject.SetActive(true);

            // Zero-pads the table number to three digits: 7 becomes "007", 42 becomes "042", and
            // 123 stays "123".
            if (int.Parse(AESEncrypt.Decrypt(DataMeja.Meja[0].meja)) < 10)
            {
                MenuPanel.instance.Meja.text = "00" + AESEncrypt.Decrypt(DataMeja.Meja[0].meja);
            }
            else if (int.Parse(AESEncrypt.Decrypt(DataMeja.Meja[0].meja)) > 9 && int.Parse(AESEncrypt.Decrypt(DataMeja.Meja[0].meja)) < 100)
            {
                MenuPanel.instance.Meja.text = "0" + AESEncrypt.Decrypt(DataMeja.Meja[0].meja);
            }
            else
            {
                MenuPanel.instance.Meja.text = AESEncrypt.Decrypt(DataMeja.Meja[0].meja);
            }

            MenuPanel.instance.Room.gameObject.SetActive(true);
            DataGlobal.instance.RoomTable = DataGlobal.instance.RoomTableSelected;
            MenuPanel.instance.Room.text = DataGlobal.instance.RoomTableSelected;
            // Calls the void helper, which sets bPlay and lbKali for the selected room and strips
            // the padding back off the table number ("007" becomes "7"). It must run before the
            // BetRoom block reads lbKali and before masukKartuCoroutine sends coin and kali.
            MasukMeja(MenuPanel.instance.Username.text, MenuPanel.instance.Meja.text, DataGlobal.instance.RoomTableSelected);
            MenuPanel.instance.Full.gameObject.SetActive(true);
            MenuPanel.instance.AngkaFull.gameObject.SetActive(true);
            MenuPanel.instance.AngkaFull.text = AESEncrypt.Decrypt(DataMeja.Meja[0].colok);
            MenuPanel.instance.Credit.gameObject.SetActive(true);
            MenuPanel.instance.AngkaCredit.gameObject.SetActive(true);
            MenuPanel.instance.Bet.gameObject.SetActive(true);

            // The three plain coin rooms show no multiplier label and have it cleared.
            if(DataGlobal.instance.RoomTableSelected == "5000c" | DataGlobal.instance.RoomTableSelected == "2000c" || DataGlobal.instance.RoomTableSelected == "1000c")
            {
                MenuPanel.instance.BetRoom.gameObject.SetActive(false);
                MenuPanel.instance.BetRoom.text = "";
            }
            else
            {
                // The multiplier label spaces out its digits: lbKali "20" shows "x 2 0", "10"
                // shows "x 1 0", and "5" shows "x 5". An unknown room leaves lbKali at its
                // previous value, because the helper changes nothing.
                if(MenuPanel.instance.lbKali == "20")
                {
                    MenuPanel.instance.BetRoom.text = "x 2 0";
                }
                else if(MenuPanel.instance.lbKali == "10")
                {
                    MenuPanel.instance.BetRoom.text = "x 1 0";
                }
                else
                {
                    MenuPanel.instance.BetRoom.text = "x " + MenuPanel.instance.lbKali;
                }

                MenuPanel.instance.BetRoom.gameObject.SetActive(true);
            }
            MenuPanel.instance.BackgroundLogo.gameObject.SetActive(false);
            MenuPanel.instance.BackgroundLogo2.gameObject.SetActive(true);
            MenuPanel.instance.BetSatu.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonusRoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonusRoyalFlush.text = AESEncrypt.Decrypt(DataMeja.Meja[0].royalflush);
            MenuPanel.instance.NilaiBonus5ofAKing.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonus5ofAKing.text = AESEncrypt.Decrypt(DataMeja.Meja[0].fiveking);
            MenuPanel.instance.NilaiBonusStraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonusStraightFlush.text = AESEncrypt.Decrypt(DataMeja.Meja[0].strflush);
            MenuPanel.instance.NilaiBonus4ofAKing.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonus4ofAKing.text = AESEncrypt.Decrypt(DataMeja.Meja[0].fourking);
            MenuPanel.instance.NilaiBonusFullHouse.gameObject.SetActive(true);
            MenuPanel.instance.RoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.AKingOf5.gameObject.SetActive(true);
            MenuPanel.instance.StraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.AKingOf4.gameObject.SetActive(true);
            MenuPanel.instance.FullHouse.gameObject.SetActive(true);
            MenuPanel.instance.Flush.gameObject.SetActive(true);
            MenuPanel.instance.Straight.gameObject.SetActive(true);
            MenuPanel.instance.AKingOf3.gameObject.SetActive(true);
            MenuPanel.instance.Pair2.gameObject.SetActive(true);
            MenuPanel.instance.GarisMiring2P.gameObject.SetActive(true);
            MenuPanel.instance.AcePair.gameObject.SetActive(true);
            MenuPanel.instance.NilaiRoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf5.gameObject.SetActive(true);
            MenuPanel.instance.NilaiStraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf4.gameObject.SetActive(true);
            MenuPanel.instance.NilaiFullHouse.gameObject.SetActive(true);
            MenuPanel.instance.NilaiFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiStraight.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf3.gameObject.SetActive(true);
            MenuPanel.instance.NilaiPair2.gameObject.SetActive(true);
            MenuPanel.instance.TombolCoinIn.interactable = true;
            // The seven l values are stored as decrypted text. masukKartuCoroutine later joins
            // them with no separator into its bet field.
            MenuPanel.instance.lSatu = AESEncrypt.Decrypt(DataMeja.Meja[0].l1);
            MenuPanel.instance.lDua = AESEncrypt.Decrypt(DataMeja.Meja[0].l2);
            MenuPanel.instance.lTiga = AESEncrypt.Decrypt(DataMeja.Meja[0].l3);
            MenuPanel.instance.lEmpat = AESEncrypt.Decrypt(DataMeja.Meja[0].l4);
            MenuPanel.instance.lLima = AESEncrypt.Decrypt(DataMeja.Meja[0].l5);
            MenuPanel.instance.lEnam = AESEncrypt.Decrypt(DataMeja.Meja[0].l6);
            MenuPanel.instance.lTujuh = AESEncrypt.Decrypt(DataMeja.Meja[0].l7);
            // The decrypted data is kept whole in eData and also split into seven 2-character
            // pieces. It needs at least 14 characters, or Substring throws. For example,
            // "01020304050607" gives "01" through "07"; any extra characters appear only in eData.
            string TempData = AESEncrypt.Decrypt(DataMeja.Meja[0].data);
            MenuPanel.instance.eData = TempData;

            MenuPanel.instance.bSatu = TempData.Substring(0, 2);
            MenuPanel.instance.bDua = TempData.Substring(2, 2);
            MenuPanel.instance.bTiga = TempData.Substring(4, 2);
            MenuPanel.instance.bEmpat = TempData.Substring(6, 2);
            MenuPanel.instance.bLima = TempData.Substring(8, 2);
            MenuPanel.instance.bEnam = TempData.Substring(10, 2);
            MenuPanel.instance.bTujuh = TempData.Substring(12, 2);
            MenuPanel.instance.TombolColok.interactable = true;
            MenuPanel.instance.ButtonMenuAwal.gameObject.SetActive(false);
            MenuPanel.instance.ButtonMenuPlay.gameObject.SetActive(true);
            MenuPanel.instance.FlashAktifOrNot = true;
            MenuPanel.instance.KartuFlashStart();
            // StartCoroutine runs masukKartuCoroutine up to its first yield immediately, so its
            // form captures the labels and fields set above at this moment.
            StartCoroutine(masukKartuCoroutine());
            // Hides the table list and its detail views once the player is seated.
            AllTable.instance.gameObject.SetActive(false);
            AllTable.instance.tablePilihan.SetActive(false);
            AllTable.instance.tableDetail.SetActive(false);
            DataGlobal.instance.MusicWin = false;
            DataGlobal.instance.StopSound();
            
        }
        else if (AESEncrypt.Decrypt(DataMeja.Meja[0].user) != "")
        {
            // Table in use: the popup names the decrypted table number, and no panel state is
            // changed.
            PeringatanPlay.instance.PopupText("MEJA " + AESEncrypt.Decrypt(DataMeja.Meja[0].meja) + " SEDANG DIPAKAI\nSILAHKAN PILIH MEJA LAIN");
        }
    }
    /// <summary>
    /// Posts an encrypted snapshot of the MenuPanel texts and fields to DataStatic.MasukKartu. The
    /// table number is parsed and re-stringified to drop the padding ("042" becomes "42"), and the
    /// deposit is sent without commas. int.Parse throws if Meja.text is not numeric.
    /// </summary>
    IEnumerator masukKartuCoroutine()
    {
        WWWForm form = new WWWForm();

        form.AddField("meja", AESEncrypt.Encrypt(System.Convert.ToString(int.Parse(MenuPanel.instance.Meja.text))));
        form.AddField("user", AESEncrypt.Encrypt(MenuPanel.instance.Username.text));
        form.AddField("colok", AESEncrypt.Encrypt(MenuPanel.instance.AngkaFull.text));
        form.AddField("credit", AESEncrypt.Encrypt(MenuPanel.instance.AngkaCredit.text));
        form.AddField("bet1", AESEncrypt.Encrypt(MenuPanel.instance.BetSatu.text));
        form.AddField("bet2", AESEncrypt.Encrypt(MenuPanel.instance.BetDua.text));
        form.AddField("bet3", AESEncrypt.Encrypt(MenuPanel.instance.BetTiga.text));
        form.AddField("bet4", AESEncrypt.Encrypt(MenuPanel.instance.BetEmpat.text));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonus4ofAKing.text));
        form.AddField("bnsfull", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusFullHouse.text));
        form.AddField("royalflush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiRoyalFlush.text));
        form.AddField("akindof5", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf5.text));
        form.AddField("strflush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiStraightFlush.text));
        form.AddField("akindof4", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf4.text));
        form.AddField("fullhouse", AESEncrypt.Encrypt(MenuPanel.instance.NilaiFullHouse.text));
        form.AddField("flush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiFlush.text));
        form.AddField("straight", AESEncrypt.Encrypt(MenuPanel.instance.NilaiStraight.text));
        form.AddField("akindof3", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf3.text));
        form.AddField("pair2", AESEncrypt.Encrypt(MenuPanel.instance.NilaiPair2.text));
        form.AddField("acepair", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAcePair.text));
        form.AddField("deposit", AESEncrypt.Encrypt(MenuPanel.instance.Deposit.text.Replace(",", "")));
        form.AddField("play", AESEncrypt.Encrypt(MenuPanel.instance.Room.text));
        form.AddField("data", AESEncrypt.Encrypt(MenuPanel.instance.eData));
        form.AddField("mouse", AESEncrypt.Encrypt("0"));
        form.AddField("klik", AESEncrypt.Encrypt("0"));
        form.AddField("coin", AESEncrypt.Encrypt(MenuPanel.instance.bPlay));
        form.AddField("kali", AESEncrypt.Encrypt(MenuPanel.instance.lbKali));
        // The bet field is the plain concatenation of the seven l values; if each were "1", the
        // field would be "1111111".
        form.AddField("bet", AESEncrypt.Encrypt(MenuPanel.instance.lSatu + MenuPanel.instance.lDua + MenuPanel.instance.lTiga + MenuPanel.instance.lEmpat + MenuPanel.instance.lLima + MenuPanel.instance.lEnam + MenuPanel.instance.lTujuh));
        form.AddField("jp", AESEncrypt.Encrypt("B"));

        WWW www = new WWW(DataStatic.MasukKartu, form);

        yield return www;

    }
    /// <summary>
    /// Maps a room name to the coin value bPlay and the multiplier lbKali. For example, "5000c x10"
    /// gives bPlay "5000" and lbKali "10", and "2000c" gives "2000" and "1". The table number loses
    /// its leading zeros before MasukTipe posts it. A room name not listed here changes nothing and
    /// sends no request.
    /// </summary>
    void MasukMeja(string user, string meja, string room)
    {
        if(room  == "1000c")
        {
            MenuPanel.instance.bPlay = "1000";
            MenuPanel.instance.lbKali = "1";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "1000c"));
        }
        else if (room == "2000c")
        {
            MenuPanel.instance.lbKali = "1";
            MenuPanel.instance.bPlay = "2000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "2000c"));
        }
        else if (room == "5000c")
        {
            MenuPanel.instance.lbKali = "1";
            MenuPanel.instance.bPlay = "5000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "5000c"));
        }
        else if (room == "5000c x2")
        {
            MenuPanel.instance.lbKali = "2";
            MenuPanel.instance.bPlay = "5000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "5000c x2"));
        }
        else if (room == "5000c x5")
        {
            MenuPanel.instance.lbKali = "5";
            MenuPanel.instance.bPlay = "5000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "5000c x5"));
        }
        else if (room == "5000c x10")
        {
            MenuPanel.instance.lbKali = "10";
            MenuPanel.instance.bPlay = "5000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "5000c x10"));
        }
        else if (room == "5000c x20")
        {
            MenuPanel.instance.lbKali = "20";
            MenuPanel.instance.bPlay = "5000";
            meja = System.Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "5000c x20"));
        }
    }
    /// <summary>
    /// Posts the encrypted user, table and room to DataStatic.MasukTipe.
    /// </summary>
    IEnumerator MasukTipe(string user, string meja, string room)
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(user));
        form.AddField("meja", AESEncrypt.Encrypt(meja));
        form.AddField("room", AESEncrypt.Encrypt(room));
        WWW www = new WWW(DataStatic.MasukTipe, form);
        yield return www;
    }
}

/// <summary>
/// JsonUtility cannot parse a top-level JSON array, so the reply's array is read through this
/// object's Meja field. The field names must match the JSON keys.
/// </summary>
[System.Serializable]
public class GetDataMeja
{
    public MasukMeja[] Meja;
}

/// <summary>
/// Holds one table row of the reply. Every field arrives as AES-encrypted Base64 and is passed
/// through AESEncrypt.Decrypt before use.
/// </summary>
[System.Serializable]
public class MasukMeja
{
    public string meja;
    public string user;
    public string colok;
    public string royalflush;
    public string fiveking;
    public string strflush;
    public string fourking;

    public string l1;
    public string l2;
    public string l3;
    public string l4;
    public string l5;
    public string l6;
    public string l7;

    public string data;
}
