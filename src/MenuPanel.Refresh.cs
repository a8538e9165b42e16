/*
 * Sends the current table state to a server and acts on its reply, either by dealing or by reading
 * a hand of seven two-character codes. KirimDataWin and KirimData each read the credit and
 * multiplier from the UI, build a form in which every value is AES-encrypted, and post it. On a
 * network error they wait interpolationPeriod and start themselves again with the same arguments.
 * A decrypted reply is split on '>': "KARTU" stores the data in eData and calls AcakKartu, while
 * "KIRIMAN" stores eData and a code in lbKodeJP and then calls lanjutBacaDariServer. That method
 * slices eData into bSatu to bTujuh and clears the Colok and TutupColok slots;
 * scanKembarlanjutBacaDariServer then either starts step on a repeated code, or records pairs
 * whose second characters match and schedules TimerRefresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System;
using TMPro;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Posts to DataStatic.RefreshWin the shared table fields plus the caller's keterangan, status,
    /// data, tutup, awal, menang, akhir, bet and namanya. The reply is handled exactly as in
    /// KirimData.
    /// </summary>
    IEnumerator KirimDataWin(string keterangan, string status, string data, int tutup, int awal, int menang, int akhir, int bet, string namanya)
    {
        // Both values are parsed from text on every attempt, including each retry, so a retry
        // sends whatever the UI holds at that moment. If either text is not a whole number,
        // int.Parse throws and the coroutine stops before anything is sent.
        NilaiCredit = int.Parse(AngkaCredit.text);
        Kali = int.Parse(lbKali);

        WWWForm form = new WWWForm();

        // Each value is passed through AESEncrypt.Encrypt before it is added, while the field
        // names themselves are sent as plain text.
        form.AddField("keterangan", AESEncrypt.Encrypt(keterangan));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // Parsing to int and converting back normalises the table number, so a displayed "07" is
        // sent as "7".
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        // The address is read again on every attempt, so it reflects the moment of sending.
        form.AddField("ipuser", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));

        form.AddField("room", AESEncrypt.Encrypt(Room.text));

        // Thousands separators are removed, so a displayed "1,250" goes out as "1250".
        form.AddField("deposit", AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));

        // The credit sent is the displayed count times the multiplier: 40 credits with lbKali "5"
        // send "200".
        form.AddField("credit", AESEncrypt.Encrypt(Convert.ToString(NilaiCredit * Kali)));

        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu", AESEncrypt.Encrypt(PilihanGame));
        form.AddField("port", AESEncrypt.Encrypt(Port));
        form.AddField("status", AESEncrypt.Encrypt(status));
        form.AddField("data", AESEncrypt.Encrypt(data));
        // Integer arguments are sent as their decimal text and encrypted like every other field.
        form.AddField("tutup", AESEncrypt.Encrypt(tutup.ToString()));

        form.AddField("coinawal", AESEncrypt.Encrypt(awal.ToString()));
        form.AddField("coinmenang", AESEncrypt.Encrypt(menang.ToString()));
        form.AddField("coinakhir", AESEncrypt.Encrypt(akhir.ToString()));
        form.AddField("bet", AESEncrypt.Encrypt(bet.ToString()));

        form.AddField("namanya", AESEncrypt.Encrypt(namanya));

        // Yielding the WWW object suspends the coroutine until the request either finishes or
        // fails.
        WWW www = new WWW(DataStatic.RefreshWin, form);
        yield return www;
        // On failure a fresh coroutine is started after interpolationPeriod seconds with the same
        // arguments, and this one ends. The cycle repeats until a request succeeds, and each new
        // attempt rebuilds the form.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(interpolationPeriod);
            StartCoroutine(KirimDataWin(keterangan, status, data, tutup, awal, menang, akhir, bet, namanya));
            yield break;
        }

        // The decrypted reply is split on '>'. Field 0 selects the action and field 1 is the card
        // data; for KIRIMAN, field 2 is a code. A first field other than KARTU or KIRIMAN leaves
        // all state untouched.
        string[] s = AESEncrypt.Decrypt(www.text).Split('>');

        if (s[0] == "KARTU")
        {
            // KARTU resets eScan to "0" before AcakKartu runs on the new eData.
            eScan = "0";
            eData = s[1];

            AcakKartu();
        }
        else if (s[0] == "KIRIMAN")
        {
            // KIRIMAN leaves eScan as it is, unlike KARTU.
            eData = s[1];

            // Only these nine codes are kept as they are in lbKodeJP; any other value, for example
            // "XYZ", is stored as "B".
            if (s[2] == "J4K" || s[2] == "JSTRF" || s[2] == "J5K" || s[2] == "JRF" || s[2] == "RF+4K" || s[2] == "5K1J" || s[2] == "5K+4K" || s[2] == "STRF+4K" || s[2] == "4K+4K")
            {
                lbKodeJP = s[2];
            }
            else
            {
                lbKodeJP = "B";
            }

            // Passes the freshly stored eData on for slicing and the pair scan.
            lanjutBacaDariServer();
        }
        // Waits one frame and then ends; nothing is returned to the caller.
        yield return null;
    }

    /// <summary>
    /// Same exchange as KirimDataWin, but it posts to DataStatic.Refresh and sends only the shared
    /// table fields plus win and bet. The keterangan, status, data, tutup, coin and namanya fields
    /// are not sent.
    /// </summary>
    IEnumerator KirimData(int menang, int bet)
    {
        // Read fresh on every attempt, as in KirimDataWin; non-numeric text makes int.Parse throw.
        NilaiCredit = int.Parse(AngkaCredit.text);
        Kali = int.Parse(lbKali);

        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        form.AddField("ipuser", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));

        form.AddField("room", AESEncrypt.Encrypt(Room.text));

        form.AddField("deposit", AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));

        form.AddField("credit", AESEncrypt.Encrypt(Convert.ToString(NilaiCredit * Kali)));

        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu", AESEncrypt.Encrypt(PilihanGame));
        form.AddField("port", AESEncrypt.Encrypt(Port));

        form.AddField("win", AESEncrypt.Encrypt(menang.ToString()));
        form.AddField("bet", AESEncrypt.Encrypt(bet.ToString()));

        // Uses a different endpoint from KirimDataWin; the form fields before win and bet match
        // that method's shared set.
        WWW www = new WWW(DataStatic.Refresh, form);
        yield return www;
        // Retries the same way as KirimDataWin, passing menang and bet unchanged.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(interpolationPeriod);
            StartCoroutine(KirimData(menang, bet));
            yield break;
        }

        // Reply handling mirrors KirimDataWin step for step, so a change to the reply format must
        // be made in both methods.
        string[] s = AESEncrypt.Decrypt(www.text).Split('>');

        if (s[0] == "KARTU")
        {
            eScan = "0";
            eData = s[1];

            AcakKartu();
        }
        else if (s[0] == "KIRIMAN")
        {
            eData = s[1];

            if (s[2] == "J4K" || s[2] == "JSTRF" || s[2] == "J5K" || s[2] == "JRF" || s[2] == "RF+4K" || s[2] == "5K1J" || s[2] == "5K+4K" || s[2] == "STRF+4K" || s[2] == "4K+4K")
            {
                lbKodeJP = s[2];
            }
            else
            {
                lbKodeJP = "B";
            }

            lanjutBacaDariServer();
        }
        yield return null;
    }

    /// <summary>
    /// Cuts eData into seven two-character codes and decides whether the pair scan runs. eData must
    /// have at least fourteen characters, or Substring throws.
    /// </summary>
    void lanjutBacaDariServer()
    {
        // Codes come from the fixed offsets 0, 2, 4 and so on up to 12; for example,
        // "AbCdEfGhIjKlMn" gives bSatu "Ab" and bTujuh "Mn".
        bSatu = eData.Substring(0, 2);
        bDua = eData.Substring(2, 2);
        bTiga = eData.Substring(4, 2);
        bEmpat = eData.Substring(6, 2);
        bLima = eData.Substring(8, 2);
        bEnam = eData.Substring(10, 2);
        bTujuh = eData.Substring(12, 2);

        // The split on spaces is independent of the slicing above. The scan runs only when eData
        // contains exactly three spaces, which gives four pieces.
        ptgKartu = eData.Split(' ');

        // The slots must be cleared first because the scan fills only empty slots. Otherwise a
        // previous hand's pairs would block new ones and stay set when the scan is skipped.
        Colok1 = "";
        Colok2 = "";
        Colok3 = "";
        TutupColok1 = "";
        TutupColok2 = "";
        TutupColok3 = "";

        if (ptgKartu.Length == 4)
        {
            scanKembarlanjutBacaDariServer();
        }
        else
        {
            // Without four pieces no pairs are computed, and TimerRefresh is scheduled a quarter
            // second later.
            Invoke("TimerRefresh", 0.25f);
        }
    }

    /// <summary>
    /// First checks the seven codes for an exact repeat, then pairs up positions whose second
    /// characters match. All 21 repeat tests lead to the same action, so their order only decides
    /// which test ends the chain, not the outcome.
    /// </summary>
    void scanKembarlanjutBacaDariServer()
    {
        // A repeated two-character code starts step and returns at once. This skips both the pair
        // recording and the TimerRefresh call at the end.
        if (bSatu == bDua)
        {
            StartCoroutine(step());
            return;
        }
        else if (bSatu == bTiga)
        {
            StartCoroutine(step());
            return;
        }
        else if (bSatu == bEmpat)
        {
            StartCoroutine(step());
            return;
        }
        else if (bSatu == bLima)
        {
            StartCoroutine(step());
            return;
        }
        else if (bSatu == bEnam)
        {
            StartCoroutine(step());
            return;
        }
        else if (bSatu == bTujuh)
        {
            StartCoroutine(step());
            return;
        }
        else if (bDua == bTiga)
        {
            StartCoroutine(step());
            return;
        }
        else if (bDua == bEmpat)
        {
            StartCoroutine(step());
            return;
        }
        else if (bDua == bLima)
        {
            StartCoroutine(step());
            return;
        }
        else if (bDua == bEnam)
        {
            StartCoroutine(step());
            return;
        }
        else if (bDua == bTujuh)
        {
            StartCoroutine(step());
            return;
        }
        else if (bTiga == bEmpat)
        {
            StartCoroutine(step());
            return;
        }
        else if (bTiga == bLima)
        {
            StartCoroutine(step());
            return;
        }
        else if (bTiga == bEnam)
        {
            StartCoroutine(step());
            return;
        }
        else if (bTiga == bTujuh)
        {
            StartCoroutine(step());
            return;
        }
        else if (bEmpat == bLima)
        {
            StartCoroutine(step());
            return;
        }
        else if (bEmpat == bEnam)
        {
            StartCoroutine(step());
            return;
        }
        else if (bEmpat == bTujuh)
        {
            StartCoroutine(step());
            return;
        }
        else if (bLima == bEnam)
        {
            StartCoroutine(step());
            return;
        }
        else if (bLima == bTujuh)
        {
            StartCoroutine(step());
            return;
        }
        else if (bEnam == bTujuh)
        {
            StartCoroutine(step());
            return;
        }

        // ok through ok6 mark positions one to seven (bSatu to bTujuh) as already used by a pair,
        // so each position joins at most one pair.
        bool ok = false;
        bool ok1 = false;
        bool ok2 = false;
        bool ok3 = false;
        bool ok4 = false;
        bool ok5 = false;
        bool ok6 = false;

        // Pairs are tried in the fixed order 12, 13 and so on up to 67, and the first match for a
        // position wins. With second characters A B A C B C D, the scan records 13 (A), then 25
        // (B), then 46 (C); pair 12 does not match, and every later pair that touches a used
        // position is skipped.
        if (bSatu.Substring(1, 1) == bDua.Substring(1, 1) && !ok && !ok1)
        {
            // Colok and TutupColok are filled in lockstep, so slot k of each describes the same
            // pair: the shared character and the two position digits. Seven positions can form at
            // most three disjoint pairs, so three slots are always enough.
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            // The label is the two position numbers as text, here positions one and two.
            if (TutupColok1 == "")
            {
                TutupColok1 = "12";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "12";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "12";
            }

            ok = true;
            ok1 = true;
        }

        // Once any pair with position one is taken, ok blocks every remaining test that involves
        // position one.
        if (bSatu.Substring(1, 1) == bTiga.Substring(1, 1) && !ok && !ok2)
        {
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "13";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "13";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "13";
            }

            ok = true;
            ok2 = true;
        }

        if (bSatu.Substring(1, 1) == bEmpat.Substring(1, 1) && !ok && !ok3)
        {
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "14";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "14";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "14";
            }

            ok = true;
            ok3 = true;
        }

        if (bSatu.Substring(1, 1) == bLima.Substring(1, 1) && !ok && !ok4)
        {
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "15";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "15";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "15";
            }

            ok = true;
            ok4 = true;
        }

        if (bSatu.Substring(1, 1) == bEnam.Substring(1, 1) && !ok && !ok5)
        {
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "16";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "16";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "16";
            }

            ok = true;
            ok5 = true;
        }

        if (bSatu.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bSatu.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bSatu.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bSatu.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "17";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "17";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "17";
            }

            ok = true;
            ok6 = true;
        }

        // Position one takes no part in this or any later test, so a pair such as 23 can still be
        // recorded after position one has paired with another position.
        if (bDua.Substring(1, 1) == bTiga.Substring(1, 1) && !ok1 && !ok2)
        {
            if (Colok1 == "")
            {
                Colok1 = bDua.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bDua.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bDua.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "23";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "23";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "23";
            }

            ok1 = true;
            ok2 = true;
        }

        if (bDua.Substring(1, 1) == bEmpat.Substring(1, 1) && !ok1 && !ok3)
        {
            if (Colok1 == "")
            {
                Colok1 = bDua.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bDua.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bDua.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "24";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "24";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "24";
            }

            ok1 = true;
            ok3 = true;
        }

        if (bDua.Substring(1, 1) == bLima.Substring(1, 1) && !ok1 && !ok4)
        { 
            if (Colok1 == "")
            {
                Colok1 = bDua.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bDua.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bDua.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "25";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "25";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "25";
            }

            ok1 = true;
            ok4 = true;
        }

        if (bDua.Substring(1, 1) == bEnam.Substring(1, 1) && !ok1 && !ok5)
        {
            if (Colok1 == "")
            {
                Colok1 = bDua.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bDua.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bDua.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "26";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "26";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "26";
            }

            ok1 = true;
            ok5 = true;
        }

        if (bDua.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok1 && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bDua.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bDua.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bDua.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "27";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "27";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "27";
            }

            ok1 = true;
            ok6 = true;
        }

        // If positions two, three and four share a character, only 23 is recorded, because 24 and
        // 34 each include a position already marked as used.
        if (bTiga.Substring(1, 1) == bEmpat.Substring(1, 1) && !ok2 && !ok3)
        {
            if (Colok1 == "")
            {
                Colok1 = bTiga.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bTiga.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bTiga.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "34";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "34";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "34";
            }

            ok2 = true;
            ok3 = true;
        }

        if (bTiga.Substring(1, 1) == bLima.Substring(1, 1) && !ok2 && !ok4)
        {
            if (Colok1 == "")
            {
                Colok1 = bTiga.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bTiga.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bTiga.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "35";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "35";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "35";
            }

            ok2 = true;
            ok4 = true;
        }

        if (bTiga.Substring(1, 1) == bEnam.Substring(1, 1) && !ok2 && !ok5)
        {
            if (Colok1 == "")
            {
                Colok1 = bTiga.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bTiga.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bTiga.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "36";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "36";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "36";
            }

            ok2 = true;
            ok5 = true;
        }

        if (bTiga.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok2 && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bTiga.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bTiga.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bTiga.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "37";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "37";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "37";
            }

            ok2 = true;
            ok6 = true;
        }

        if (bEmpat.Substring(1, 1) == bLima.Substring(1, 1) && !ok3 && !ok4)
        {
            if (Colok1 == "")
            {
                Colok1 = bEmpat.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bEmpat.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bEmpat.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "45";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "45";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "45";
            }

            ok3 = true;
            ok4 = true;
        }

        if (bEmpat.Substring(1, 1) == bEnam.Substring(1, 1) && !ok3 && !ok5)
        {
            if (Colok1 == "")
            {
                Colok1 = bEmpat.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bEmpat.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bEmpat.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "46";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "46";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "46";
            }

            ok3 = true;
            ok5 = true;
        }

        if (bEmpat.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok3 && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bEmpat.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bEmpat.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bEmpat.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "47";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "47";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "47";
            }

            ok3 = true;
            ok6 = true;
        }

        // Pairs from here on can match only positions that none of the earlier pairs have claimed.
        if (bLima.Substring(1, 1) == bEnam.Substring(1, 1) && !ok4 && !ok5)
        {
            if (Colok1 == "")
            {
                Colok1 = bLima.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bLima.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bLima.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "56";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "56";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "56";
            }

            ok4 = true;
            ok5 = true;
        }

        if (bLima.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok4 && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bLima.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bLima.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bLima.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "57";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "57";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "57";
            }

            ok4 = true;
            ok6 = true;
        }

        // Pair 67 is recorded only when neither position six nor position seven was claimed by an
        // earlier pair.
        if (bEnam.Substring(1, 1) == bTujuh.Substring(1, 1) && !ok5 && !ok6)
        {
            if (Colok1 == "")
            {
                Colok1 = bEnam.Substring(1, 1);
            }
            else if (Colok2 == "")
            {
                Colok2 = bEnam.Substring(1, 1);
            }
            else if (Colok3 == "")
            {
                Colok3 = bEnam.Substring(1, 1);
            }

            if (TutupColok1 == "")
            {
                TutupColok1 = "67";
            }
            else if (TutupColok2 == "")
            {
                TutupColok2 = "67";
            }
            else if (TutupColok3 == "")
            {
                TutupColok3 = "67";
            }

            ok5 = true;
            ok6 = true;
        }

        // Reached only when no code repeats. TimerRefresh runs 0.25 seconds later with the slots
        // as set above; they stay empty if no second characters matched.
        Invoke("TimerRefresh", 0.25f);
    }
}
