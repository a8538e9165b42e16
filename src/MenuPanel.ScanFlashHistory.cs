/*
 * Runs the jackpot and paytable animations, sorts a round's result code into a hand tier, and
 * sends the round's outcome on. The Timer* methods are driven by InvokeRepeating and keep their
 * step in string counters: lbTimer for the background sequences, bTimer for the blinking paytable
 * labels. A result goes from scanRoyalFlush3 to scanFullHouse3 to scanFlush3 until one of them
 * matches the code token in eData. On a match with eScan equal to "1", that method sets bType and
 * eStatus, saves the credit and deposit shown, and calls kecil; a losing hand reaches
 * lanjutMasukHistori through KartuMati. lanjutMasukHistori works out the bet and the credit
 * difference and starts either KirimDataWin or KirimData, and TimerRefresh puts the whole board
 * back to its idle state.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;
using UnityEngine.Networking;
using System.Security.Cryptography;
using UnityEngine.Rendering;
using TMPro;

public partial class MenuPanel: MonoBehaviour
{
    #region timer
    /// <summary>
    /// Each call moves lbTimer one step and shows the next background in the sequence 2Pairs,
    /// 3ofAKing, Straight, Flush, FullHouse, 4ofAKing, STRFlush, 5ofAKing, RoyalFlush, hiding the
    /// previous one. Step 9 hides the last background and sets the counter back to "0", so repeated
    /// calls loop through the sequence. A jackpot can stop the loop only at steps 5 to 8, and only
    /// when the pass count read from lbJPnya is 2 and lbKodeJP holds the code for that step.
    /// </summary>
    private void TimerDetectJP()
    {
        
        // gantian7 is the step before the increment. int.Parse throws if lbTimer holds anything
        // but an integer, so every writer of lbTimer must store digits.
        gantian7 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian7 + 1);
        // angkaJP is read before step 0 raises lbJPnya, so steps 5 to 8 of pass n see angkaJP
        // equal to n. Starting from "0", the first pass sees 1, the second sees 2 and the third
        // sees 3, so a stop can only happen during the second pass.
        int angkaJP = int.Parse(lbJPnya);

        // Step 0 starts a pass. It raises the pass count, and the 2Pairs background stays lit
        // until step 1 hides it.
        if (gantian7 == 0)
        {
            Background2Pairs.SetActive(true);
            lbJPnya = System.Convert.ToString(angkaJP + 1);

            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 1)
        {
            Background2Pairs.SetActive(false);
            Background3ofAKing.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 2)
        {
            Background3ofAKing.SetActive(false);
            BackgroundStraight.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 3)
        {
            BackgroundStraight.SetActive(false);
            BackgroundFlush.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 4)
        {
            BackgroundFlush.SetActive(false);
            BackgroundFullHouse.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 5)
        {
            BackgroundFullHouse.SetActive(false);
            Background4ofAKing.SetActive(true);

            // Only the second pass can end here. Any other pass, or any other lbKodeJP value, just
            // plays the tick sound and the loop goes on to step 6.
            if (angkaJP == 2)
            {
                if (lbKodeJP == "J4K")
                {
                    // CancelInvoke by name stops every pending call of TimerDetectJP on this
                    // component, which freezes the sequence with Background4ofAKing showing.
                    CancelInvoke("TimerDetectJP");
                    masukKartu();

                    lbType = "7";
                    // TimerEmpatofAkindJP reads this same lbTimer field, so setting it to "0"
                    // makes its first tick the show step.
                    lbTimer = "0";
                    DataGlobal.instance.SoundWin4k();
                    // With no delay and a 0.25 s repeat, the first tick shows the background at
                    // once and the next tick hides it, so it blinks with a 0.5 s period.
                    InvokeRepeating("TimerEmpatofAkindJP", 0, 0.25f);
                    // Bet/collect and deal stay disabled while the jackpot animation runs. In the
                    // code shown, only TimerRefresh and MulaiLagi enable bet/collect again.
                    TombolBetCollect.interactable = false;
                    TombolDeal.interactable = false;
                    Invoke("TimerNilai", 0.0002f);
                    
                }
                else
                {
                    
                    DataGlobal.instance.SoundJpTing();
                }
            }
            else
            {
               
                DataGlobal.instance.SoundJpTing();
            }
        }
        else if (gantian7 == 6)
        {
            Background4ofAKing.SetActive(false);
            BackgroundSTRFlush.SetActive(true);

            // Same stop rule as step 5, but it needs the "JSTRF" code and hands the blinking over
            // to TimerSTRFlushJP with lbType "8".
            if (angkaJP == 2)
            {
                if (lbKodeJP == "JSTRF")
                {
                    CancelInvoke("TimerDetectJP");
                    masukKartu();

                    lbType = "8";
                    lbTimer = "0";
                    DataGlobal.instance.SoundWinStrf(true);
                    InvokeRepeating("TimerSTRFlushJP", 0, 0.25f);
                    TombolBetCollect.interactable = false;
                    TombolDeal.interactable = false;
                    Invoke("TimerNilai", 0.0002f);
                   

                }
                else
                {
                    
                    DataGlobal.instance.SoundJpTing();
                }
            }
            else
            {
                
                DataGlobal.instance.SoundJpTing();
            }
        }
        else if (gantian7 == 7)
        {
            BackgroundSTRFlush.SetActive(false);
            Background5ofAKing.SetActive(true);

            // Same stop rule, but it needs "J5K" and starts TimerLimaofAkindJP with lbType "9".
            if (angkaJP == 2)
            {
                if (lbKodeJP == "J5K")
                {
                    CancelInvoke("TimerDetectJP");
                    masukKartu();

                    lbType = "9";
                    lbTimer = "0";
                    DataGlobal.instance.SoundWin5k(true);
                    InvokeRepeating("TimerLimaofAkindJP", 0, 0.25f);
                    TombolBetCollect.interactable = false;
                    TombolDeal.interactable = false;
                    Invoke("TimerNilai", 0.0001f);
                   
                }
                else
                { 
                    DataGlobal.instance.SoundJpTing();
                }
            }
            else
            {
                
                DataGlobal.instance.SoundJpTing();
            }
        }
        else if (gantian7 == 8)
        {
            Background5ofAKing.SetActive(false);
            BackgroundRoyalFlush.SetActive(true);

            // This is the last step that can stop the loop. It needs "JRF" and starts
            // TimerRoyalFlushJP with lbType "10", so a stop here happens before step 9 would hide
            // the Royal Flush background.
            if (angkaJP == 2)
            {
                if (lbKodeJP == "JRF")
                {
                    CancelInvoke("TimerDetectJP");
                    masukKartu();
                   
                    lbType = "10";
                    lbTimer = "0";
                    DataGlobal.instance.SoundWinRf(true);
                    InvokeRepeating("TimerRoyalFlushJP", 0, 0.25f);
                    TombolBetCollect.interactable = false;
                    TombolDeal.interactable = false;
                    Invoke("TimerNilai", 0.00007f);
                    
                }
                else
                {
                   
                    DataGlobal.instance.SoundJpTing();
                }
            }
            else
            {
                
                DataGlobal.instance.SoundJpTing();
            }


        }
        else if (gantian7 == 9)
        {
            // Setting the counter to "0" makes the next tick step 0 again. Nothing is shown
            // between this tick and the next one.
            BackgroundRoyalFlush.SetActive(false);
            lbTimer = "0";
        }
    }

    /// <summary>
    /// Two-step toggle on lbTimer: "0" shows the background and moves the counter to "1", then "1"
    /// hides it and sets the counter back to "0". The three JP blinkers below follow the same
    /// pattern and all use gantian6 for the parsed step.
    /// </summary>
    private void TimerRoyalFlushJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundRoyalFlush.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundRoyalFlush.SetActive(false);
            lbTimer = "0";
        }
    }

    /// <summary>
    /// Blinks Background5ofAKing with the same two-step lbTimer toggle as TimerRoyalFlushJP.
    /// </summary>
    private void TimerLimaofAkindJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            Background5ofAKing.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            Background5ofAKing.SetActive(false);
            lbTimer = "0";
        }
    }

    /// <summary>
    /// Blinks BackgroundSTRFlush with the same two-step lbTimer toggle.
    /// </summary>
    private void TimerSTRFlushJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundSTRFlush.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundSTRFlush.SetActive(false);
            lbTimer = "0";
        }
    }

    /// <summary>
    /// Blinks Background4ofAKing with the same two-step lbTimer toggle.
    /// </summary>
    private void TimerEmpatofAkindJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            Background4ofAKing.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            Background4ofAKing.SetActive(false);
            lbTimer = "0";
        }
    }

    /// <summary>
    /// Blinks a paytable label by writing its text on step 0 and an empty string on step 1, using
    /// bTimer rather than lbTimer, so it runs apart from the background sequences. The text written
    /// here matches the text TimerRefresh restores, so a label looks the same when it blinks and
    /// after a reset. The other label blinkers below work the same way.
    /// </summary>
    private void TimerRoyalFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            RoyalFlush.text = "R O Y A L  F L U S H";
        }
        else if (gantian5 == 1)
        {
            RoyalFlush.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the AKingOf5 label on the bTimer toggle.
    /// </summary>
    private void TimerLimaofAkind()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            AKingOf5.text = "5  O F  A  K I N D";
        }
        else if (gantian5 == 1)
        {
            AKingOf5.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the StraightFlush label on the bTimer toggle.
    /// </summary>
    private void TimerSTRFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            StraightFlush.text = "S T R  F L U S H";
        }
        else if (gantian5 == 1)
        {
            StraightFlush.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the AKingOf4 label on the bTimer toggle.
    /// </summary>
    private void TimerEmpatofAkind()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            AKingOf4.text = "4  O F  A  K I N D";
        }
        else if (gantian5 == 1)
        {
            AKingOf4.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the FullHouse label on the bTimer toggle.
    /// </summary>
    private void TimerFullHouse()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            FullHouse.text = "F U L L H O U S E";
        }
        else if (gantian5 == 1)
        {
            FullHouse.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the Flush label on the bTimer toggle.
    /// </summary>
    private void TimerFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            Flush.text = "F L U S H";
        }
        else if (gantian5 == 1)
        {
            Flush.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the Straight label on the bTimer toggle.
    /// </summary>
    private void TimerStraight()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            Straight.text = "S T R A I G H T";
        }
        else if (gantian5 == 1)
        {
            Straight.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the AKingOf3 label on the bTimer toggle.
    /// </summary>
    private void TimerTigaofAkind()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            AKingOf3.text = "3  O F  A  K I N D";
        }
        else if (gantian5 == 1)
        {
            AKingOf3.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the Pair2 label on the bTimer toggle.
    /// </summary>
    private void TimerDuaPair()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            Pair2.text = "2 PAIR 10";
        }
        else if (gantian5 == 1)
        {
            Pair2.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Blinks the AcePair label on the bTimer toggle.
    /// </summary>
    private void TimerAcePair()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            AcePair.text = "PAIR AS";
        }
        else if (gantian5 == 1)
        {
            AcePair.text = "";
            bTimer = "0";
        }
    }
    #endregion

    #region Scanning
    /// <summary>
    /// Checks the code token for the four top tiers: RF codes give bType "10", 5K codes "9", STRF
    /// codes "8" and 4K codes "7". Codes with a NJ or 4K suffix set eStatus to the "M" form (RFM,
    /// 5KM, STRM, 4KM). Plain RF, 5K and 4K keep their own name, while plain STRF becomes "STR". A
    /// matched code with eScan not equal to "1" does nothing and does not fall through to
    /// scanFullHouse3.
    /// </summary>
    private void scanRoyalFlush3()
    {
       
        // The code is the middle token of three or the second-to-last of four, for example "x 4K
        // 17" gives "4K". Any other token count leaves strkartu null, which matches no case and
        // goes on to scanFullHouse3.
        ptgKartu = eData.Split(' ');
        string strkartu = null;
        if (ptgKartu.Length == 3)
        {
            strkartu = ptgKartu[1];
        }
        else if (ptgKartu.Length == 4)
        {
            strkartu = ptgKartu[2];
        }

       

        if (strkartu == "RFNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RFM";
                // Saves the credit and deposit shown before the win, which lanjutMasukHistori
                // later compares with the values after. Commas are removed so the deposit text can
                // go through int.Parse.
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "RF4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RFM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "RF")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RF";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "5K4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "9";
                eStatus = "5KM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "5K")
        {
            if (eScan == "1")
            {
                
                masukKartu();
                bType = "9";
                eStatus = "5K";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "STRFNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STRM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "STRF4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STRM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "STRF")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STR";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "4KNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4KM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "4K4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4KM";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4K";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else
        {
            scanFullHouse3();
        }
    }

    /// <summary>
    /// Handles the full house code "FH". When eScan is "1", it records the win with bType "6" and
    /// lbTimer "5" and returns. Otherwise it compares the full house number with the chosen Colok
    /// values: a match starts the step coroutine, and no match either starts a fresh scan or
    /// schedules TimerRefresh. A code other than FH goes on to scanFlush3 only when eScan is "1".
    /// </summary>
    private void scanFullHouse3()
    {
        
        ptgKartu = eData.Split(' ');
        string strkartu = null;
        if (ptgKartu.Length == 3)
        {
            strkartu = ptgKartu[1];
        }
        else if (ptgKartu.Length == 4)
        {
            strkartu = ptgKartu[2];
        }

        if (strkartu == "FH")
        {
            if (eScan == "1")
            {
                
                masukKartu();
                bType = "6";
                lbTimer = "5";
                eStatus = "FullHouse";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");
                kecil();
                // The return skips the Colok comparison below, so that comparison runs only while
                // eScan is not "1".
                return;
            }
            string eColokFull = AngkaFull.text;
            // A displayed 10 is compared against the Colok values as "0".
            if (eColokFull == "10")
            {
                eColokFull = "0";
            }
           

            // When both Colok3 and TutupColok3 are empty, only two Colok values count; otherwise
            // Colok3 is compared as well.
            if (Colok3 == "" && TutupColok3 == "")
            {
                
                if (eColokFull == Colok1 || eColokFull == Colok2)
                {
                    StartCoroutine(step());
                }
                else
                {
                    // "YA" allows one more scan: it flips to "TDK" so the next miss schedules
                    // TimerRefresh instead. It also sets eScan to "1", calls masukKartu and clears
                    // timer.
                    if (lbGantiColok == "YA")
                    {
                        eScan = "1";
                        lbGantiColok = "TDK";
                        masukKartu();
                        timer = 0f;
                    }
                    else
                    {
                        Invoke("TimerRefresh", 0.25f);
                    }
                    
                }
            }
            else
            {
                

                if (eColokFull == Colok1 || eColokFull == Colok2 || eColokFull == Colok3)
                {
                   

                    StartCoroutine(step());
                }
                else
                {
                    if (lbGantiColok == "YA")
                    {
                        eScan = "1";
                        lbGantiColok = "TDK";
                        masukKartu();
                        timer = 0f;
                    }
                    else
                    {
                        Invoke("TimerRefresh", 0.25f);
                    }
                }
            }
            
        }
        else
        {
            // With eScan at "1", the lower tiers are checked next. Otherwise the same
            // one-retry-or-refresh rule as the Colok miss applies.
            if (eScan == "1")
            {
                scanFlush3();
            }
            else
            {
                if (lbGantiColok == "YA")
                {
                    eScan = "1";
                    lbGantiColok = "TDK";
                    masukKartu();
                    timer = 0f;
                }
                else
                {
                    Invoke("TimerRefresh", 0.25f);
                }
            }
        }
    }

    /// <summary>
    /// Maps the lower tiers: F, S, 3K, 2P and 1P give bType "5" down to "1", and lbTimer is set one
    /// below bType (F gives bType "5" and lbTimer "4"). Each match also sets eStatus, saves the
    /// credit and deposit, and calls kecil. Any other code with eScan "1" counts as a losing hand.
    /// </summary>
    private void scanFlush3()
    {
        
        ptgKartu = eData.Split(' ');
        string strkartu = null;
        if (ptgKartu.Length == 3)
        {
            strkartu = ptgKartu[1];
        }
        else if(ptgKartu.Length == 4)
        {
            strkartu = ptgKartu[2];
        }

        if (strkartu == "F")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "5";
                lbTimer = "4";
                eStatus = "Flush";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "S")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "4";
                lbTimer = "3";
                eStatus = "Straight";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "3K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "3";
                lbTimer = "2";
                eStatus = "3ofAkind";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "2P")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "2";
                lbTimer = "1";
                eStatus = "2Pair";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else if (strkartu == "1P")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "1";
                lbTimer = "0";
                eStatus = "AcePair";
                lbCreditAwal = AngkaCredit.text;
                lbDepositAwal = Deposit.text.Replace(",", "");

                kecil();
            }
        }
        else
        {
            // The dead-card sound plays right away, and KartuMati runs 0.5 s later.
            if (eScan == "1")
            {
                MusicManager.instance.SoundKartuMati();
                Invoke("KartuMati", 0.5f);
            }
        }
    }

    /// <summary>
    /// Saves the credit and deposit at the time of the loss. If neither text changes before
    /// lanjutMasukHistori reads it again just below, Credit equals Credit2 and Bonus is 0.
    /// </summary>
    private void KartuMati()
    {
        lbCreditAwal = AngkaCredit.text;
        lbDepositAwal = Deposit.text.Replace(",", "");

        lanjutMasukHistori();
    }
    #endregion



    #region Flash

    /// <summary>
    /// Each call raises PosisiKartuFlash and sets one sprite at offsets 1 to 7 from posisiBerapa *
    /// 7; the eighth call clears everything. Each mode takes two joker sprites, one tutup sprite
    /// and thirteen sprites per suit. For example, posisiBerapa 2 and modeBerapa 1 give Kartu[15] =
    /// joker[3] at step 1 and Kartu[19] = heart[25] at step 5.
    /// </summary>
    private void KartuFlash()
    {
        PosisiKartuFlash++;

        if (PosisiKartuFlash == 1)
        {
            // The background is switched on only at step 1 and off again at step 8 through
            // ResetFlash.
            BackgroundAktif();
            Kartu[posisiBerapa * 7 + 1].sprite = joker[modeBerapa * 2 + 1];
        }
        else if (PosisiKartuFlash == 2)
        {
            Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa];
        }
        else if (PosisiKartuFlash == 3)
        {
            Kartu[posisiBerapa * 7 + 3].sprite = joker[modeBerapa * 2];
        }
        else if (PosisiKartuFlash == 4)
        {
            Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa];
        }
        else if (PosisiKartuFlash == 5)
        {
            Kartu[posisiBerapa * 7 + 5].sprite = heart[modeBerapa * 13 + 12];
        }
        else if (PosisiKartuFlash == 6)
        {
            Kartu[posisiBerapa * 7 + 6].sprite = spade[modeBerapa * 13 + 12];
        }
        else if (PosisiKartuFlash == 7)
        {
            Kartu[posisiBerapa * 7 + 7].sprite = diamond[modeBerapa * 13 + 12];
        }
        else if (PosisiKartuFlash == 8)
        {
            
            ResetFlash();
        }


    }

    /// <summary>
    /// Clears the cards, hides the background and sets the counter to zero, so the next KartuFlash
    /// call starts again at step 1.
    /// </summary>
    private void ResetFlash()
    {
        HapusKartu();
        BackgroundNonAktif();
        PosisiKartuFlash = 0;
    }
    #endregion

    /// <summary>
    /// Puts the board back to the idle state after a round. It clears the saved values and
    /// counters, restores every paytable label and value, hides the bet and jackpot visuals, sets
    /// the buttons by credit and deposit, and starts a new scan with eScan "1". If credit remains,
    /// bet/collect is enabled again one second later.
    /// </summary>
    private void TimerRefresh()
    {
        lbCreditAwal = "0";
        lbDepositAwal = "0";
       

        // The bType check has to come before bType is set to "0", otherwise the Pair2/AcePair
        // value swap would never happen.
        if (bType== "1")
        {
            NilaiPair2.gameObject.SetActive(true);
            NilaiAcePair.gameObject.SetActive(false);
        }
        bType = "0";
        lbType = "0";
        lbJPnya = "0";
        lbTimer = "0";
        bTimer = "0";

        // Only TimerWinOrNot is cancelled here. Other timers started with InvokeRepeating are not
        // stopped by this method.
        CancelInvoke("TimerWinOrNot");
        BackgroundLogoJP.gameObject.SetActive(false);
      
        // The jackpot logo is hidden and set back to the sprite at index 1 so the next showing
        // starts from it.
        BackgroundLogoJP.sprite = BackgroundLogoJPSprites[1];


        NilaiBonusFullHouse.text = "0";
        BetSatu.text = "0";
        BetDua.gameObject.SetActive(false);
        BetDua.text = "0";
        BetTiga.gameObject.SetActive(false);
        BetTiga.text = "0";
        BetEmpat.gameObject.SetActive(false);
        BetEmpat.text = "0";
       

        BackgroundRoyalFlush.SetActive(false);
        Background5ofAKing.SetActive(false);
        BackgroundSTRFlush.SetActive(false);
        Background4ofAKing.SetActive(false);

        // These strings match what the label blinkers write, so a label cut off mid-blink is
        // restored whole.
        RoyalFlush.text = "R O Y A L  F L U S H";
        NilaiRoyalFlush.text = "0";
        AKingOf5.text = "5  O F  A  K I N D";
        NilaiAKingOf5.text = "0";
        StraightFlush.text = "S T R  F L U S H";
        NilaiStraightFlush.text = "0";
        AKingOf4.text = "4  O F  A  K I N D";
        NilaiAKingOf4.text = "0";
        FullHouse.text = "F U L L H O U S E";
        NilaiFullHouse.text = "0";
        Flush.text = "F L U S H";
        NilaiFlush.text = "0";
        Straight.text = "S T R A I G H T";
        NilaiStraight.text = "0";
        AKingOf3.text = "3  O F  A  K I N D";
        NilaiAKingOf3.text = "0";
        Pair2.text = "2 PAIR 10";
        NilaiPair2.text = "0";
        AcePair.text = "PAIR AS";
        NilaiAcePair.text = "0";
       

        TombolColok.interactable = true;
        eN.gameObject.SetActive(false);
        Je.gameObject.SetActive(false);
        eX.gameObject.SetActive(false);
        Dua.gameObject.SetActive(false);
        TombolMeja.interactable = true;

        HapusKartu();

        // Resets the tint of every card to white after HapusKartu clears the cards.
        for (int i = 0; i < Kartu.Length; i++)
        {
            Kartu[i].color = Color.white;
        }
        BackgroundNonAktif();

        // The check is an exact string comparison, so it holds only when the text is exactly "0".
        if (Deposit.text == "0")
        {
            TombolCoinIn.interactable = false;
        }

        // With zero credit, bet/collect, coin out and TombolGantung are disabled, exit is left
        // enabled, and Mati is called.
        if (AngkaCredit.text == "0")
        {

            TombolBetCollect.interactable = false;
            TombolCoinOut.interactable = false;
            TombolExit.interactable = true;
            TombolGantung.interactable = false;
            Mati();
        }

       
        TombolGames.interactable = true;
        Pilihan = true;
        // This line sets TombolGantung again after the zero-credit block, so it ends up false
        // exactly when the credit text is "0".
        TombolGantung.interactable = AngkaCredit.text != "0";
        TombolDeal.interactable = false;
        BackgroundLogo2.gameObject.SetActive(true);
        lbGantiColok = "TDK";
        
            // eScan "1" lets the next scan record a result straight away, and lbGantiColok "TDK"
            // rules out an extra retry.
            eScan = "1";

        bKlik = "0";
        bMouse = "0";
        masukKartu();
        timer = 0f;

        // With zero credit, bet/collect stays disabled because MulaiLagi is never scheduled.
        if (AngkaCredit.text != "0")
            Invoke("MulaiLagi", 1f);

    }

    /// <summary>
    /// Enables the settings and change-password buttons only while Pilihan is true. TimerRefresh
    /// sets Pilihan to true, so these buttons reopen once a round has been reset.
    /// </summary>
    public void CekPilihan()
    {
        if (Pilihan == false)
        {
            TombolSetting.interactable = false;
            TombolChangePassword.interactable = false;
        }
        else if (Pilihan == true)
        {
            TombolSetting.interactable = true;
            TombolChangePassword.interactable = true;
        }
    }

    /// <summary>
    /// Scheduled by TimerRefresh one second after a reset, and only when credit remains.
    /// </summary>
    private void MulaiLagi()
    {
        TombolBetCollect.interactable = true;
    }

    #region Histori

    /// <summary>
    /// Works out the round totals and sends them on. tBet is the sum of the four bets times Kali;
    /// for bets 1+2+0+0 and Kali 10 that gives 30. Credit is the saved credit times Kali plus the
    /// saved deposit, and Credit2 is the same sum from the current texts. Bonus is Credit2 minus
    /// Credit: 50*10+300 = 800 before and 60*10+300 = 900 after gives a Bonus of 100.
    /// </summary>
    private void lanjutMasukHistori()
    {
        // Bet/collect is disabled while the result is sent; TimerRefresh and MulaiLagi enable it
        // again.
        TombolBetCollect.interactable = false;
        bKlik = "1";
        bMouse = "7";
        // int.Parse throws on any text that is not a plain integer, so the saved values and the
        // label texts must hold digits only, with commas already removed.
        int tempCreditAwal = int.Parse(lbCreditAwal);
        int tempDepositAwal = int.Parse(lbDepositAwal);
        int cekIn = int.Parse(AngkaCredit.text);
        int cekDe = int.Parse(Deposit.text.Replace(",", ""));

        NilaiBet();
        Kali = int.Parse(lbKali);
        int tBet = (bet01 + bet02 + bet03 + bet04) * Kali;

        // The sums use int arithmetic, which wraps silently on overflow in the default unchecked
        // context.
        int Credit = tempCreditAwal * Kali + tempDepositAwal;
        int Credit2 = cekIn * Kali + cekDe;
        int Bonus = Credit2 - Credit;

        // The last token of eData becomes KartuTujuh, for example 17 from "x 4K 17". Any other
        // token count leaves it at 0, and a non-numeric token makes int.Parse throw.
        ptgKartu = eData.Split(' ');

        int KartuTujuh = 0;

        if (ptgKartu.Length == 3)
        {
            KartuTujuh = int.Parse(ptgKartu[2]);
        }
        else if (ptgKartu.Length == 4)
        {
            KartuTujuh = int.Parse(ptgKartu[3]);
        }


        // The eight branches build the same sentence and differ only in the tag, which equals
        // eStatus. The tag is followed by the bet sum before the Kali multiplier and the letter c.
        if (eStatus == "RFM" || eStatus == "RF" || eStatus == "5KM" || eStatus == "5K" || eStatus == "STRM" || eStatus == "STR" || eStatus == "4KM" || eStatus == "4K")
        {
            keterangan = "";

           
            if (eStatus == "RFM")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get RFM " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
               

            else if (eStatus == "RF")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get RF " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
                
            else if (eStatus == "5K")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get 5K " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
               
            else if (eStatus == "5KM")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get 5KM " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
                
            else if (eStatus == "STRM")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get STRM " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
               
            else if (eStatus == "STR")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get STR " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
               
            else if (eStatus == "4KM")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get 4KM " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
              
            else if (eStatus == "4K")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get 4K " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }
                

            //set up the parameters
            string eID = Username.text.Replace(" ", "+");


            // The coroutine arguments are worked out before ResetHistori runs. StartCoroutine
            // returns at the first yield, so the statuses are reset without waiting for the send
            // to finish.
            StartCoroutine(
            KirimDataWin
            (
                keterangan,
                eStatus.Trim() + lbKecil.Trim(),
                bSatu.Trim() + bDua.Trim() + bTiga.Trim() + bEmpat.Trim() + bLima.Trim() + bEnam.Trim() + bTujuh.Trim(),
                KartuTujuh,
                Credit,
                Bonus,
                Credit2,
                tBet,
                eID
                
            )
            );

            // Resetting the statuses keeps the next call from sending the same win again unless a
            // new status is set.
            ResetHistori();

        }//if
        else if (eStatusJP == "JP4K" || eStatusJP == "JPSTR" || eStatusJP == "JP5K" || eStatusJP == "JPRF")
        {

            keterangan = "";

            if (eStatusJP == "JPRF")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get JPRF " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }

            else if (eStatusJP == "JP5K")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get JP5K " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }

            else if (eStatusJP == "JPSTR")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get JPSTR " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }

            else if (eStatusJP == "JP4K")
            {
                keterangan = Username.text + " on table " + Meja.text + " (" + Room.text + ") at # get JP4K " + System.Convert.ToString(bet01 + bet02 + bet03 + bet04) + "c";
            }


            //set up the parameters
            string eID = Username.text.Replace(" ", "+");

            StartCoroutine(
            KirimDataWin
            (
                keterangan,
                eStatusJP.Trim() + lbKecil.Trim(),
                bSatu.Trim() + bDua.Trim() + bTiga.Trim() + bEmpat.Trim() + bLima.Trim() + bEnam.Trim() + bTujuh.Trim(),
                KartuTujuh,
                Credit,
                Bonus,
                Credit2,
                tBet,
                eID

            )
            );

            ResetHistori();
        }//else if
        else
        {
            // Losses and lower tiers send only Bonus and tBet. ResetHistori is not called on this
            // path, so eStatus and eStatusJP keep their values.
            StartCoroutine(KirimData(Bonus, tBet) );
            
        }

    }//void

    /// <summary>
    /// "B" and "JP B" match none of the tags tested in lanjutMasukHistori, so until a new status is
    /// set the next call takes the KirimData path.
    /// </summary>
    private void ResetHistori()
    {
        eStatus = "B";
        eStatusJP = "JP B";
    }
    #endregion
}
