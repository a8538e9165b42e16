/*
 * Drives the hand-result stage of MenuPanel: a per-call step counter works through a fixed
 * sequence of TampilKartu calls, TutupKartu darkens Kartu images picked by digits parsed from
 * eData, and MusikMain branches on the type code bType (1 to 10, labelled RF, 5KING, STRF, 4KING,
 * FH, FLUSH, STRAIGHT, 3KING, 2PAIR10, ACEPAIR) to choose sounds, blinking timers, doubled prizes
 * and bonuses. The order is KartuTutup, then MusikMain one second later, then either the "B" path
 * (TimerNilai or re-enabled buttons) or GetWinOrNot seven seconds later, which starts the
 * TimerWinOrNot sprite swap and TimerDetectJP. Nilaicepat and NilaicepatJP later move the prize
 * text into AngkaCredit. The shared state is all in strings: bType, lbType, lbKodeJP, bMouse,
 * bKlik, lbTimerJP and the TextMeshPro text fields, which int.Parse reads and Convert.ToString
 * writes back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Runs once per call and is cancelled by its own name, so it must be driven by Invoke or
    /// InvokeRepeating. Calls 1 to 4 pass indexes 6, 7, 2 and 4 to TampilKartu, and call 5 ends the
    /// sequence. If TampilKartu or the sound throws, the catch leaves PosisiKartu at the current
    /// step, so the next call goes on to the following index.
    /// </summary>
    void KartuKanan6724()
    {
        // PosisiKartu has to be 0 when the sequence starts; this method and KartuKanan724 both set
        // it back to 0 when they finish.
        PosisiKartu += 1;
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(6, bEnam);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(7, bTujuh);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(2, bDua);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {
                TampilKartu(4, bEmpat);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 4;
            }
        }
        else if (PosisiKartu == 5)
        {
            try
            {
                // Stops further scheduled calls before the state changes below, so no sixth call
                // can raise PosisiKartu past 5 into a value no branch handles.
                CancelInvoke("KartuKanan6724");
                bKlik = "1";
                // bMouse "2" is the value that kecil later turns into lbKecil "2"; KartuKanan724
                // sets "3" instead, which lets later code tell the two sequences apart.
                bMouse = "2";
                eScan = "1";
                PosisiKartu = 0;
                // PosisiKartu is reset before scanRoyalFlush3 runs, so the counter is ready for
                // the next sequence even if that call throws; the catch sets 0 again.
                scanRoyalFlush3();
            }
            catch (System.Exception)
            {
                PosisiKartu = 0;
            }
        }
    }

    /// <summary>
    /// Same stepping scheme as KartuKanan6724 but one step shorter: calls 1 to 3 pass indexes 7, 2
    /// and 4, and call 4 cancels the schedule, sets bMouse to "3", resets the counter and calls
    /// scanRoyalFlush3.
    /// </summary>
    void KartuKanan724()
    {
        PosisiKartu += 1;
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(7, bTujuh);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(2, bDua);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(4, bEmpat);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {
                CancelInvoke("KartuKanan724");
                bKlik = "1";
                bMouse = "3";
                eScan = "1";
                PosisiKartu = 0;
                scanRoyalFlush3();
            }
            catch (System.Exception)
            {
                PosisiKartu = 0;
            }
        }
    }
    /// <summary>
    /// Copies bMouse "1", "2" or "3" into lbKecil, and any other value (for example the "9" set in
    /// MusikMain) gives an empty lbKecil. It then always continues through KartuTutup.
    /// </summary>
    void kecil()
    {
        if (bMouse == "1")
        {
            lbKecil = "1";
        }
        else if (bMouse == "2")
        {
            lbKecil = "2";
        }
        else if (bMouse == "3")
        {
            lbKecil = "3";
        }
        else
        {
            lbKecil = "";
        }
        KartuTutup();
    }

    /// <summary>
    /// Reads one space-separated token from eData and darkens up to two images in Kartu: the
    /// token's first character and its remaining text each select an offset 1 to 7 inside the block
    /// of seven that starts at posisiBerapa * 7.
    /// </summary>
    void TutupKartu()
    {
        // ptgKartu is a field, so the split tokens stay readable by other members after this call.
        ptgKartu = eData.Split(' ');
        string Cek = "";
        // Only a three- or four-token eData is handled; the last token is used in both cases. With
        // any other count Cek stays empty, and Substring(0, 1) then throws
        // ArgumentOutOfRangeException.
        if (ptgKartu.Length == 3)
        {
            Cek = ptgKartu[2];
        }
        if (ptgKartu.Length == 4)
        {
            Cek = ptgKartu[3];
        }
        // Example: posisiBerapa 2 and Cek "35" darken Kartu[17] here and Kartu[19] below.
        // Characters outside 1 to 7 match no branch and darken nothing.
        if (Cek.Substring(0, 1) == "1")
        {
            Kartu[posisiBerapa * 7 + 1].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "2")
        {
            Kartu[posisiBerapa * 7 + 2].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "3")
        {
            Kartu[posisiBerapa * 7 + 3].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "4")
        {
            Kartu[posisiBerapa * 7 + 4].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "5")
        {
            Kartu[posisiBerapa * 7 + 5].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "6")
        {
            Kartu[posisiBerapa * 7 + 6].color = warnaGelap;
        }
        else if (Cek.Substring(0, 1) == "7")
        {
            Kartu[posisiBerapa * 7 + 7].color = warnaGelap;
        }
        // Substring(1) is the whole rest of the token, so it matches only when exactly one digit 1
        // to 7 follows. A one-character Cek gives "", and a longer tail such as "123" matches
        // nothing.
        if (Cek.Substring(1) == "1")
        {
            Kartu[posisiBerapa * 7 + 1].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "2")
        {
            Kartu[posisiBerapa * 7 + 2].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "3")
        {
            Kartu[posisiBerapa * 7 + 3].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "4")
        {
            Kartu[posisiBerapa * 7 + 4].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "5")
        {
            Kartu[posisiBerapa * 7 + 5].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "6")
        {
            Kartu[posisiBerapa * 7 + 6].color = warnaGelap;
        }
        else if (Cek.Substring(1) == "7")
        {
            Kartu[posisiBerapa * 7 + 7].color = warnaGelap;
        }
    }
    /// <summary>
    /// TutupKartu runs first, so the images are darkened before the sound plays and before
    /// MusikMain is scheduled.
    /// </summary>
    void KartuTutup()
    {
        TutupKartu();
        MusicManager.instance.SoundKartuHidup();
        // MusikMain runs one second later through Invoke. Anything that changes bType during that
        // second changes which branch it takes.
        Invoke("MusikMain", 1);
    }

    /// <summary>
    /// Branches on bType parsed as an int: 10 to 7 are the top hands with their own win sound and
    /// bonus, 6 to 1 go through the lbKodeJP check. A value outside 1 to 10 does nothing, and a
    /// non-numeric bType makes int.Parse throw. Each branch disables TombolGantung and starts one
    /// repeating timer every 0.25 s, which Nilaicepat later cancels by the same name.
    /// </summary>
    void MusikMain()
    {
        int i = int.Parse(bType);
        if (i == 10)
        {
            //RF
            DataGlobal.instance.MusicWin = true;
            // A current sound is stopped only when the scrolling TextBerjalan text contains "RF",
            // "5K" or " get STRM "; otherwise the win sound starts on top of whatever is playing.
            // The same test is repeated in every branch below.
            if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                TextBerjalan.text.Contains(" get STRM "))
            {
                DataGlobal.instance.StopSound();
            }
            DataGlobal.instance.SoundWinRf(true);

            TombolGantung.interactable = false;
            // With eStatus "RFM" the shown prize doubles before the bonus is worked out, for
            // example "500" becomes "1000". The text must hold a plain integer or int.Parse
            // throws.
            if (eStatus == "RFM")
            {
                NilaiRoyalFlush.text = Convert.ToString(int.Parse(NilaiRoyalFlush.text) * 2);
            }

            // A first delay of 0 makes TimerRoyalFlush run on the next update, then every quarter
            // second until Nilaicepat cancels it.
            InvokeRepeating("TimerRoyalFlush", 0, 0.25f);
            // BonusRoyal fills NilaiBonus and schedules TimerNilai, so in the top four branches
            // TimerNilai runs without the lbKodeJP check the lower branches make.
            BonusRoyal();

        }
        else if (i == 9)
        {
            //5KING
            DataGlobal.instance.MusicWin = true;
            if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                TextBerjalan.text.Contains(" get STRM "))
            {
                DataGlobal.instance.StopSound();
            }
            DataGlobal.instance.SoundWin5k(true);

            TombolGantung.interactable = false;

            // Same doubling rule as the RF branch, keyed on eStatus "5KM" and applied to
            // NilaiAKingOf5.
            if (eStatus == "5KM")
            {
                NilaiAKingOf5.text = Convert.ToString(int.Parse(NilaiAKingOf5.text) * 2);
            }

            InvokeRepeating("TimerLimaofAkind", 0, 0.25f);
            Bonus5();

        }
        else if (i == 8)
        {
            //STRF
            DataGlobal.instance.MusicWin = true;
            if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                TextBerjalan.text.Contains(" get STRM "))
            {
                DataGlobal.instance.StopSound();
            }
            DataGlobal.instance.SoundWinStrf(true);

            TombolGantung.interactable = false;

            // Keyed on "STRM", the same token TextBerjalan is searched for as " get STRM " in the
            // stop-sound test.
            if (eStatus == "STRM")
            {
                NilaiStraightFlush.text = Convert.ToString(int.Parse(NilaiStraightFlush.text) * 2);
            }

            InvokeRepeating("TimerSTRFlush", 0, 0.25f);
            BonusSTR();

        }
        else if (i == 7)
        {
            //4KING
            DataGlobal.instance.MusicWin = true;
            if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                TextBerjalan.text.Contains(" get STRM "))
            {
                DataGlobal.instance.StopSound();
            }
            // Unlike the three branches above, SoundWin4k is called with no argument.
            DataGlobal.instance.SoundWin4k();

            TombolGantung.interactable = false;

            if (eStatus == "4KM")
            {
                NilaiAKingOf4.text = Convert.ToString(int.Parse(NilaiAKingOf4.text) * 2);
            }

            InvokeRepeating("TimerEmpatofAkind", 0, 0.25f);
            Bonus4();

        }
        else if (i == 6)
        {
            //FH
            if (Colok3 == "" && TutupColok3 == "")
            {
                // AngkaFull "10" is compared as "0", so it matches a Colok value of "0". Example:
                // AngkaFull "10" with Colok2 "0" takes the matching path.
                string angka = AngkaFull.text;
                if (angka == "10")
                {
                    angka = "0";
                }
                // The match only changes the "B" path. For any other lbKodeJP both the matching
                // and the non-matching path play SoundJp and call GetWinOrNot after 7 seconds.
                if (angka == Colok1 || angka == Colok2)
                {
                    TombolGantung.interactable = false;
                    InvokeRepeating("TimerFullHouse", 0, 0.25f);

                    // lbKodeJP "B" with a match plays SoundWinFhc, locks TombolBetCollect and
                    // TombolDeal, and goes straight on to TimerNilai.
                    if (lbKodeJP == "B")
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundWinFhc();

                        TombolBetCollect.interactable = false;
                        TombolDeal.interactable = false;

                        // The tiny delay makes TimerNilai run on a later frame rather than inside
                        // this call.
                        Invoke("TimerNilai", 0.0002f);
                    }
                    else
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundJp();
                        // The 7-second delay lets SoundJp play before GetWinOrNot shows
                        // BackgroundLogoJP.
                        Invoke("GetWinOrNot", 7);
                    }
                }
                else
                {
                    TombolGantung.interactable = false;
                    InvokeRepeating("TimerFullHouse", 0, 0.25f);
                    // On the "B" path without a match no win sound plays; instead TombolBigSmall
                    // and TombolBetCollect are enabled, bMouse is set to "9" (which kecil would
                    // turn into an empty lbKecil) and timer restarts from 0.
                    if (lbKodeJP == "B")
                    {
                        TombolBigSmall.interactable = true;
                        bKlik = "1";
                        bMouse = "9";
                        TombolBetCollect.interactable = true;
                        timer = 0.0f;
                    }
                    else
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundJp();
                        Invoke("GetWinOrNot", 7);
                    }
                }
            }
            else
            {
                // Used when Colok3 or TutupColok3 is non-empty: the same "10" to "0" mapping, with
                // Colok3 added as a third value to match.
                string angka = AngkaFull.text;
                if (angka == "10")
                {
                    angka = "0";
                }
                if (angka == Colok1 || angka == Colok2 || angka == Colok3)
                {
                    TombolGantung.interactable = false;
                    InvokeRepeating("TimerFullHouse", 0, 0.25f);
                    if (lbKodeJP == "B")
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundWinFhc();

                        TombolBetCollect.interactable = false;
                        TombolDeal.interactable = false;

                        Invoke("TimerNilai", 0.0002f);
                    }
                    else
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundJp();
                        Invoke("GetWinOrNot", 7);
                    }
                }
                else
                {
                    TombolGantung.interactable = false;
                    InvokeRepeating("TimerFullHouse", 0, 0.25f);
                    if (lbKodeJP == "B")
                    {
                        TombolBigSmall.interactable = true;
                        bKlik = "1";
                        bMouse = "9";
                        TombolBetCollect.interactable = true;
                        timer = 0.0f;
                    }
                    else
                    {
                        DataGlobal.instance.MusicWin = true;
                        if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                            TextBerjalan.text.Contains(" get STRM "))
                        {
                            DataGlobal.instance.StopSound();
                        }
                        DataGlobal.instance.SoundJp();
                        Invoke("GetWinOrNot", 7);
                    }
                }
            }


        }
        else if (i == 5)
        {
            //FLUSH
            TombolGantung.interactable = false;
            // Flush and the three branches below it follow the same pattern: start the label
            // timer, then on "B" enable the buttons, otherwise play SoundJp and call GetWinOrNot
            // after 7 seconds.
            InvokeRepeating("TimerFlush", 0, 0.25f);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0.0f;
            }
            else
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                    TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundJp();
                Invoke("GetWinOrNot", 7);
            }
        }
        else if (i == 4)
        {
            //STRAIGHT
            TombolGantung.interactable = false;
            InvokeRepeating("TimerStraight", 0, 0.25f);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0.0f;
            }
            else
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                    TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundJp();
                Invoke("GetWinOrNot", 7);
            }
        }
        else if (i == 3)
        {
            //3KING
            TombolGantung.interactable = false;
            InvokeRepeating("TimerTigaofAkind", 0, 0.25f);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0.0f;
            }
            else
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                    TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundJp();
                Invoke("GetWinOrNot", 7);
            }
        }
        else if (i == 2)
        {
            // 2PAIR10
            TombolGantung.interactable = false;
            InvokeRepeating("TimerDuaPair", 0, 0.25f);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0.0f;
            }
            else
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                    TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundJp();
                Invoke("GetWinOrNot", 7);
            }
        }
        else if (i == 1)
        {
            //ACEPAIR
            TombolGantung.interactable = false;
            InvokeRepeating("TimerAcePair", 0, 0.25f);
            // The ACEPAIR branch is the only one that changes which prize text is visible, hiding
            // NilaiPair2 and showing NilaiAcePair, which Nilaicepat reads for type "1".
            NilaiPair2.gameObject.SetActive(false);
            NilaiAcePair.gameObject.SetActive(true);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0.0f;
            }
            else
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") ||
                    TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundJp();
                Invoke("GetWinOrNot", 7);
            }
        }
    }

    /// <summary>
    /// Adds the prize text for lbType "10" to "7" into AngkaCredit and sets that prize to "0".
    /// Example: credit "1200" and prize "500" give "1700". This method keys on lbType, not bType,
    /// and any other value leaves both untouched.
    /// </summary>
    void NilaicepatJP()
    {
        if (lbType == "10")
        {
            int Nilai = int.Parse(NilaiRoyalFlush.text);
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiRoyalFlush.text = "0";
        }
        else if (lbType == "9")
        {
            int Nilai = int.Parse(NilaiAKingOf5.text);
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiAKingOf5.text = "0";
        }
        else if (lbType == "8")
        {
            int Nilai = int.Parse(NilaiStraightFlush.text);
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiStraightFlush.text = "0";
        }
        else if (lbType == "7")
        {
            int Nilai = int.Parse(NilaiAKingOf4.text);
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiAKingOf4.text = "0";
        }
    }
    /// <summary>
    /// Settles the current hand for bType "1" to "10". It stops the label timer that MusikMain
    /// started, writes the label's fixed text back, adds the prize into AngkaCredit, zeroes the
    /// prize and enables TombolCoinOut. Every call, including one with an unknown bType, ends by
    /// clearing MusicWin, stopping the sound and calling lanjutMasukHistori.
    /// </summary>
    void Nilaicepat()
    {
        if (bType == "10")
        {
            // Cancelling first keeps the repeating timer from changing the label again after the
            // text below is written.
            CancelInvoke("TimerRoyalFlush");
            RoyalFlush.text = "R O Y A L  F L U S H";
            // The prize is read before it is set to "0". Reversing these two lines would always
            // add 0 to the credit.
            int Nilai = int.Parse(NilaiRoyalFlush.text);
            NilaiRoyalFlush.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            // Only the top four types write a fixed value back into their bonus field: 40000,
            // 20000, 10000 and 5000 for types 10, 9, 8 and 7.
            NilaiBonusRoyalFlush.text = "40000";
            TombolCoinOut.interactable = true;
        }
        else if (bType == "9")
        {
            CancelInvoke("TimerLimaofAkind");
            AKingOf5.text = "5  O F  A  K I N D";
            int Nilai = int.Parse(NilaiAKingOf5.text);
            NilaiAKingOf5.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiBonus5ofAKing.text = "20000";
            TombolCoinOut.interactable = true;
        }
        else if (bType == "8")
        {
            CancelInvoke("TimerSTRFlush");
            StraightFlush.text = "S T R  F L U S H";
            int Nilai = int.Parse(NilaiStraightFlush.text);
            NilaiStraightFlush.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiBonusStraightFlush.text = "10000";
            TombolCoinOut.interactable = true;
        }
        else if (bType == "7")
        {
            CancelInvoke("TimerEmpatofAkind");
            AKingOf4.text = "4  O F  A  K I N D";
            int Nilai = int.Parse(NilaiAKingOf4.text);
            NilaiAKingOf4.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            NilaiBonus4ofAKing.text = "5000";
            TombolCoinOut.interactable = true;
        }
        else if (bType == "6")
        {
            CancelInvoke("TimerFullHouse");
            FullHouse.text = "F U L L H O U S E";
            int Nilai = int.Parse(NilaiFullHouse.text);
            NilaiFullHouse.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        else if (bType == "5")
        {
            CancelInvoke("TimerFlush");
            Flush.text = "F L U S H";
            int Nilai = int.Parse(NilaiFlush.text);
            NilaiFlush.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        else if (bType == "4")
        {
            CancelInvoke("TimerStraight");
            Straight.text = "S T R A I G H T";
            int Nilai = int.Parse(NilaiStraight.text);
            NilaiStraight.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        else if (bType == "3")
        {
            CancelInvoke("TimerTigaofAkind");
            AKingOf3.text = "3  O F  A  K I N D";
            int Nilai = int.Parse(NilaiAKingOf3.text);
            NilaiAKingOf3.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        else if (bType == "2")
        {
            CancelInvoke("TimerDuaPair");
            Pair2.text = "2 PAIR 10";
            int Nilai = int.Parse(NilaiPair2.text);
            NilaiPair2.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        else if (bType == "1")
        {
            CancelInvoke("TimerAcePair");
            AcePair.text = "PAIR AS";
            int Nilai = int.Parse(NilaiAcePair.text);
            NilaiAcePair.text = "0";
            kredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = Convert.ToString(Nilai + kredit);
            TombolCoinOut.interactable = true;
        }
        // Runs whichever branch was taken, so the win music always stops once the credit has been
        // updated.
        DataGlobal.instance.MusicWin = false;
        DataGlobal.instance.StopSound();
        lanjutMasukHistori();
    }

    /// <summary>
    /// The four Bonus methods share one scheme: NilaiBet refreshes bet01 to bet04, and their sum
    /// times a fixed factor goes into NilaiBonus. The factors are 50 here, then 20, 10 and 5.
    /// Example: bets 10, 20, 0, 0 give 30 * 50 = "1500".
    /// </summary>
    void BonusRoyal()
    {
        NilaiBet();
        // The bets are summed after NilaiBet, so this reads the values that call has just written.
        int Nilai = bet01 + bet02 + bet03 + bet04;
        NilaiBonus.text = (Nilai * 50).ToString();
        // TimerNilai is deferred with the same very short delay used in the other Bonus methods,
        // so NilaiBonus is already set when it runs.
        Invoke("TimerNilai", 0.00007f);
    }
    void Bonus5()
    {
        NilaiBet();
        int Nilai = bet01 + bet02 + bet03 + bet04;
        NilaiBonus.text = (Nilai * 20).ToString();
        Invoke("TimerNilai", 0.0001f);
    }
    void BonusSTR()
    {
        NilaiBet();
        int Nilai = bet01 + bet02 + bet03 + bet04;
        NilaiBonus.text = (Nilai * 10).ToString();
        Invoke("TimerNilai", 0.0002f);
    }
    void Bonus4()
    {
        NilaiBet();
        int Nilai = bet01 + bet02 + bet03 + bet04;
        NilaiBonus.text = (Nilai * 5).ToString();
        Invoke("TimerNilai", 0.0002f);
    }

    /// <summary>
    /// Reached only through Invoke from MusikMain on a non-"B" lbKodeJP. It shows the logo, starts
    /// the half-second sprite swap and then picks the jackpot status in lanjuthasil.
    /// </summary>
    void GetWinOrNot()
    {
        BackgroundLogoJP.gameObject.SetActive(true);
        // TimerWinOrNot is not cancelled in the code here, so it keeps running every 0.5 s until
        // something else stops it.
        InvokeRepeating("TimerWinOrNot", 0.0f, 0.5f);
        lanjuthasil();
    }

    /// <summary>
    /// Uses lbTimerJP as a string counter that toggles between "0" and "1": a tick reading 0 shows
    /// sprite 1 and stores "1", and the next tick shows sprite 0 and stores "0".
    /// BackgroundLogoJPSprites needs at least two entries.
    /// </summary>
    void TimerWinOrNot()
    {
        // The value read is kept in gantian8, and the comparisons below use that old value, not
        // the incremented one just stored.
        gantian8 = int.Parse(lbTimerJP);
        lbTimerJP = Convert.ToString(gantian8 + 1);

        // If lbTimerJP starts above 1, neither branch matches, the counter only grows and the
        // sprite never changes. A non-numeric value makes int.Parse throw.
        if (gantian8 == 0)
        {
            BackgroundLogoJP.sprite = BackgroundLogoJPSprites[1];
        }
        else if (gantian8 == 1)
        {
            BackgroundLogoJP.sprite = BackgroundLogoJPSprites[0];
            lbTimerJP = "0";
        }
    }

    /// <summary>
    /// Turns the four jackpot codes into an eStatusJP value: J4K to JP4K, JSTRF to JPSTR, J5K to
    /// JP5K, JRF to JPRF. For these it resets bTimer and starts TimerDetectJP; any other lbKodeJP
    /// starts nothing.
    /// </summary>
    void lanjuthasil()
    {
        if (lbKodeJP == "J4K")
        {
            bTimer = "0";
            eStatusJP = "JP4K";
            // The detector first runs one second after this call and then every half second;
            // nothing in the code here cancels it.
            InvokeRepeating("TimerDetectJP", 1, 0.5f);
        }
        else if (lbKodeJP == "JSTRF")
        {
            bTimer = "0";
            eStatusJP = "JPSTR";
            InvokeRepeating("TimerDetectJP", 1, 0.5f);
        }
        else if (lbKodeJP == "J5K")
        {
            bTimer = "0";
            eStatusJP = "JP5K";
            InvokeRepeating("TimerDetectJP", 1, 0.5f);
        }
        else if (lbKodeJP == "JRF")
        {
            bTimer = "0";
            eStatusJP = "JPRF";
            InvokeRepeating("TimerDetectJP", 1, 0.5f);
        }
    }
}
