/*
 * Rebuilds the table view of a card hand and moves money between the deposit and the credit. It
 * first checks the seven card strings for duplicates, then pairs them by their second character.
 * It then splits eBet into per-card codes and redraws cards and buttons for the stage held in
 * bKlik and bMouse. The player can cycle the colok rank in AngkaFull, which is sent to the server,
 * and can move money between the Deposit and AngkaCredit labels in blocks of 10000 credit. State
 * is shared through MenuPanel fields and through label text that is parsed back as numbers, so
 * those labels must hold digits (Deposit may also hold commas). scanKembarlanjutBacaKartuLagi
 * calls lanjutBacaKartuLagi2 itself, and only when no duplicate card is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking; //dipake
using System; //DateTime
using DG.Tweening;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// All seven card strings must be non-null, and the pair scan below reads their second
    /// character, so each must be at least two characters long or Substring throws.
    /// </summary>
    void scanKembarlanjutBacaKartuLagi() //scan kembar
    {
        // If any two of the 21 card combinations are identical strings, control passes to the step
        // coroutine and everything below is skipped, including lanjutBacaKartuLagi2.
        if (bSatu == bDua) { StartCoroutine(step()); return; }
        if (bSatu == bTiga) { StartCoroutine(step()); return; }
        if (bSatu == bEmpat) { StartCoroutine(step()); return; }
        if (bSatu == bLima) { StartCoroutine(step()); return; }
        if (bSatu == bEnam) { StartCoroutine(step()); return; }
        if (bSatu == bTujuh) { StartCoroutine(step()); return; }
        if (bDua == bTiga) { StartCoroutine(step()); return; }
        if (bDua == bEmpat) { StartCoroutine(step()); return; }
        if (bDua == bLima) { StartCoroutine(step()); return; }
        if (bDua == bEnam) { StartCoroutine(step()); return; }
        if (bDua == bTujuh) { StartCoroutine(step()); return; }
        if (bTiga == bEmpat) { StartCoroutine(step()); return; }
        if (bTiga == bLima) { StartCoroutine(step()); return; }
        if (bTiga == bEnam) { StartCoroutine(step()); return; }
        if (bTiga == bTujuh) { StartCoroutine(step()); return; }
        if (bEmpat == bLima) { StartCoroutine(step()); return; }
        if (bEmpat == bEnam) { StartCoroutine(step()); return; }
        if (bEmpat == bTujuh) { StartCoroutine(step()); return; }
        if (bLima == bEnam) { StartCoroutine(step()); return; }
        if (bLima == bTujuh) { StartCoroutine(step()); return; }
        if (bEnam == bTujuh) { StartCoroutine(step()); return; }
        // These flags are local to each call and mark cards already used in a pair, so each card
        // joins at most one pair.
        bool sCb_Satu = false;
        bool sCb_Dua = false;
        bool sCb_Tiga = false;
        bool sCb_Empat = false;
        bool sCb_Lima = false;
        bool sCb_Enam = false;
        bool sCb_Tujuh = false;
        // Pairs are tried in the fixed order 12, 13, … 67 and taken greedily. For example, if
        // cards 1, 2 and 3 share their second character, only "12" is recorded. Pair 13 is skipped
        // because card 1 is already used, but card 3 stays free for a later match such as 34. The
        // shared character goes into the first empty Colok slot, and the two card positions go as
        // a code into the first empty TutupColok slot.
        if (bSatu.Substring(1, 1) == bDua.Substring(1, 1) && sCb_Satu == false && sCb_Dua == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "12"; } else { if (TutupColok2 == "") { TutupColok2 = "12"; } else { if (TutupColok3 == "") { TutupColok3 = "12"; } } } sCb_Satu = true; sCb_Dua = true; }

        // When all three Colok or TutupColok slots are already filled, nothing is written, but the
        // two cards are still flagged as used.
        if (bSatu.Substring(1, 1) == bTiga.Substring(1, 1) && sCb_Satu == false && sCb_Tiga == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "13"; } else { if (TutupColok2 == "") { TutupColok2 = "13"; } else { if (TutupColok3 == "") { TutupColok3 = "13"; } } } sCb_Satu = true; sCb_Tiga = true; }

        if (bSatu.Substring(1, 1) == bEmpat.Substring(1, 1) && sCb_Satu == false && sCb_Empat == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "14"; } else { if (TutupColok2 == "") { TutupColok2 = "14"; } else { if (TutupColok3 == "") { TutupColok3 = "14"; } } } sCb_Satu = true; sCb_Empat = true; }

        if (bSatu.Substring(1, 1) == bLima.Substring(1, 1) && sCb_Satu == false && sCb_Lima == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "15"; } else { if (TutupColok2 == "") { TutupColok2 = "15"; } else { if (TutupColok3 == "") { TutupColok3 = "15"; } } } sCb_Satu = true; sCb_Lima = true; }

        if (bSatu.Substring(1, 1) == bEnam.Substring(1, 1) && sCb_Satu == false && sCb_Enam == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "16"; } else { if (TutupColok2 == "") { TutupColok2 = "16"; } else { if (TutupColok3 == "") { TutupColok3 = "16"; } } } sCb_Satu = true; sCb_Enam = true; }

        if (bSatu.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Satu == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "17"; } else { if (TutupColok2 == "") { TutupColok2 = "17"; } else { if (TutupColok3 == "") { TutupColok3 = "17"; } } } sCb_Satu = true; sCb_Tujuh = true; }

        // Pairs starting at card 2 are tried only after every card-1 pair, so a match with card 1
        // always takes priority.
        if (bDua.Substring(1, 1) == bTiga.Substring(1, 1) && sCb_Dua == false && sCb_Tiga == false)
        { if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "23"; } else { if (TutupColok2 == "") { TutupColok2 = "23"; } else { if (TutupColok3 == "") { TutupColok3 = "23"; } } } sCb_Dua = true; sCb_Tiga = true; }

        if (bDua.Substring(1, 1) == bEmpat.Substring(1, 1) && sCb_Dua == false && sCb_Empat == false)
        { if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "24"; } else { if (TutupColok2 == "") { TutupColok2 = "24"; } else { if (TutupColok3 == "") { TutupColok3 = "24"; } } } sCb_Dua = true; sCb_Empat = true; }

        if (bDua.Substring(1, 1) == bLima.Substring(1, 1) && sCb_Dua == false && sCb_Lima == false)
        { if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "25"; } else { if (TutupColok2 == "") { TutupColok2 = "25"; } else { if (TutupColok3 == "") { TutupColok3 = "25"; } } } sCb_Dua = true; sCb_Lima = true; }

        if (bDua.Substring(1, 1) == bEnam.Substring(1, 1) && sCb_Dua == false && sCb_Enam == false)
        { if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "26"; } else { if (TutupColok2 == "") { TutupColok2 = "26"; } else { if (TutupColok3 == "") { TutupColok3 = "26"; } } } sCb_Dua = true; sCb_Enam = true; }

        if (bDua.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Dua == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "27"; } else { if (TutupColok2 == "") { TutupColok2 = "27"; } else { if (TutupColok3 == "") { TutupColok3 = "27"; } } } sCb_Dua = true; sCb_Tujuh = true; }

        if (bTiga.Substring(1, 1) == bEmpat.Substring(1, 1) && sCb_Tiga == false && sCb_Empat == false)
        { if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "34"; } else { if (TutupColok2 == "") { TutupColok2 = "34"; } else { if (TutupColok3 == "") { TutupColok3 = "34"; } } } sCb_Tiga = true; sCb_Empat = true; }

        if (bTiga.Substring(1, 1) == bLima.Substring(1, 1) && sCb_Tiga == false && sCb_Lima == false)
        { if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "35"; } else { if (TutupColok2 == "") { TutupColok2 = "35"; } else { if (TutupColok3 == "") { TutupColok3 = "35"; } } } sCb_Tiga = true; sCb_Lima = true; }

        if (bTiga.Substring(1, 1) == bEnam.Substring(1, 1) && sCb_Tiga == false && sCb_Enam == false)
        { if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "36"; } else { if (TutupColok2 == "") { TutupColok2 = "36"; } else { if (TutupColok3 == "") { TutupColok3 = "36"; } } } sCb_Tiga = true; sCb_Enam = true; }

        if (bTiga.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Tiga == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "37"; } else { if (TutupColok2 == "") { TutupColok2 = "37"; } else { if (TutupColok3 == "") { TutupColok3 = "37"; } } } sCb_Tiga = true; sCb_Tujuh = true; }

        if (bEmpat.Substring(1, 1) == bLima.Substring(1, 1) && sCb_Empat == false && sCb_Lima == false)
        { if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "45"; } else { if (TutupColok2 == "") { TutupColok2 = "45"; } else { if (TutupColok3 == "") { TutupColok3 = "45"; } } } sCb_Empat = true; sCb_Lima = true; }

        if (bEmpat.Substring(1, 1) == bEnam.Substring(1, 1) && sCb_Empat == false && sCb_Enam == false)
        { if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "46"; } else { if (TutupColok2 == "") { TutupColok2 = "46"; } else { if (TutupColok3 == "") { TutupColok3 = "46"; } } } sCb_Empat = true; sCb_Enam = true; }

        if (bEmpat.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Empat == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "47"; } else { if (TutupColok2 == "") { TutupColok2 = "47"; } else { if (TutupColok3 == "") { TutupColok3 = "47"; } } } sCb_Empat = true; sCb_Tujuh = true; }

        if (bLima.Substring(1, 1) == bEnam.Substring(1, 1) && sCb_Lima == false && sCb_Enam == false)
        { if (Colok1 == "") { Colok1 = bLima.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bLima.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bLima.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "56"; } else { if (TutupColok2 == "") { TutupColok2 = "56"; } else { if (TutupColok3 == "") { TutupColok3 = "56"; } } } sCb_Lima = true; sCb_Enam = true; }

        if (bLima.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Lima == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bLima.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bLima.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bLima.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "57"; } else { if (TutupColok2 == "") { TutupColok2 = "57"; } else { if (TutupColok3 == "") { TutupColok3 = "57"; } } } sCb_Lima = true; sCb_Tujuh = true; }

        // This is the last possible pair. Seven cards allow at most three disjoint pairs, which
        // matches the three Colok and TutupColok slots.
        if (bEnam.Substring(1, 1) == bTujuh.Substring(1, 1) && sCb_Enam == false && sCb_Tujuh == false)
        { if (Colok1 == "") { Colok1 = bEnam.Substring(1, 1); } else { if (Colok2 == "") { Colok2 = bEnam.Substring(1, 1); } else { if (Colok3 == "") { Colok3 = bEnam.Substring(1, 1); } } } if (TutupColok1 == "") { TutupColok1 = "67"; } else { if (TutupColok2 == "") { TutupColok2 = "67"; } else { if (TutupColok3 == "") { TutupColok3 = "67"; } } } sCb_Enam = true; sCb_Tujuh = true; }


        // This is reached only when all seven card strings are distinct.
        lanjutBacaKartuLagi2();
    }

    void lanjutBacaKartuLagi2()
    {
        // eBet is cut into seven two-character codes at offsets 0, 2, …, 12. lSatu takes
        // characters 0–1 and lTujuh takes 12–13, so eBet must be at least 14 characters long.
        lSatu = eBet.Substring(1 - 1, 2);
        lDua = eBet.Substring(3 - 1, 2);
        lTiga = eBet.Substring(5 - 1, 2);
        lEmpat = eBet.Substring(7 - 1, 2);
        lLima = eBet.Substring(9 - 1, 2);
        lEnam = eBet.Substring(11 - 1, 2);
        lTujuh = eBet.Substring(13 - 1, 2);


        eScan = "1";
        // Throws FormatException when bPlay is not an integer string, which stops the rest of this
        // method.
        int.Parse(bPlay);
        NilaiBet();


        // An empty deposit turns coin in off. Nothing here turns it back on when the deposit is
        // non-zero.
        if (Deposit.text == "0") { TombolCoinIn.interactable = false; }


        // Bet/collect and coin out are usable exactly when the credit label is not "0".
        if (AngkaCredit.text == "0")
        {
            TombolBetCollect.interactable = false;
            TombolCoinOut.interactable = false;
        }
        else
        {
            TombolBetCollect.interactable = true;
            TombolCoinOut.interactable = true;
        }

        // With bKlik "0", each higher bMouse value reveals more cards and bet labels. With bKlik
        // "1", all seven cards are drawn.
        if (bKlik == "0")
        {
            // At bMouse "0" no card is drawn. Exit becomes usable and Mati runs only when the
            // credit and all four bet labels are zero; otherwise Hidup runs.
            if (bMouse == "0")
            {
                if (AngkaCredit.text == "0" && BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text == "0" && BetEmpat.text == "0")
                {
                    TombolExit.interactable = true;
                    TombolGantung.interactable = false;
                    Mati();
                }
                else
                {
                    Hidup();
                }
                BackgroundLogo2.gameObject.SetActive(true);
                TombolDeal.interactable = false;
            }
            else if (bMouse == "1")
            {
                // At bMouse "1", cards 1 and 3 are drawn face up and card 2 is shown face down.
                SetHistoriMejaGantung();
                Merah();
                TampilKartu(1, bSatu);
                // Kartu is addressed in blocks of seven per posisiBerapa. For example,
                // posisiBerapa 2 gives index 16, which gets the back sprite for modeBerapa.
                Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa];
                TampilKartu(3, bTiga);
            }
            else if (bMouse == "2")
            {
                SetHistoriMejaGantung();
                // Each later stage shows one more bet label: BetDua from bMouse "2", BetTiga from
                // "3", and BetEmpat only in the bKlik "1" branch.
                BetDua.gameObject.SetActive(true);
                Merah();
                TampilKartu(1, bSatu);
                Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa];
                TampilKartu(3, bTiga);
                Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa];
                TampilKartu(5, bLima);
            }
            else if (bMouse == "3")
            {
                SetHistoriMejaGantung();
                BetDua.gameObject.SetActive(true);
                BetTiga.gameObject.SetActive(true);
                Merah();
                TampilKartu(1, bSatu);
                Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa];
                TampilKartu(3, bTiga);
                Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa];
                TampilKartu(5, bLima);
                // At bMouse "3" card 7 is not drawn; only cards 2 and 4 carry the back sprite.
                TampilKartu(6, bEnam);
            }
        }
        else if (bKlik == "1")
        {
            // Only these bMouse values reveal the hand when bKlik is "1". Any other value falls
            // through to StartCekPesan with no cards drawn.
            if (bMouse == "7" || bMouse == "9" || bMouse == "1" || bMouse == "2" || bMouse == "3")
            {
                SetHistoriMejaGantung();
                BetDua.gameObject.SetActive(true);
                BetTiga.gameObject.SetActive(true);
                BetEmpat.gameObject.SetActive(true);
                Merah();
                TampilKartu(1, bSatu);
                TampilKartu(2, bDua);
                TampilKartu(3, bTiga);
                TampilKartu(4, bEmpat);
                TampilKartu(5, bLima);
                TampilKartu(6, bEnam);
                TampilKartu(7, bTujuh);
                // The royal flush scan is started only after every card has been drawn.
                scanRoyalFlush3();
            }
        }


        // Runs on every path, including bKlik values other than "0" and "1".
        StartCekPesan();
    }

    /// <summary>
    /// Called first in each card-revealing branch of lanjutBacaKartuLagi2. OnOffCoinInOut runs
    /// before Games is turned off, Bank, Chat, Gantung and Deal are turned on, and Pilihan is
    /// cleared.
    /// </summary>
    void SetHistoriMejaGantung()
    {
        OnOffCoinInOut();

        TombolGames.interactable = false;
        TombolBank.interactable = true;
        TombolChat.interactable = true;

        Pilihan = false;
        TombolGantung.interactable = true;
        TombolDeal.interactable = true;
    }    



    /// <summary>
    /// Activates the table, credit and bet labels and the payout labels, but only BetSatu among the
    /// bet labels; the later bet labels are turned on by the stages in lanjutBacaKartuLagi2.
    /// GarisMiring2P and AcePair get no matching Nilai label here. Exit and BigSmall are locked,
    /// and the start menu buttons are swapped for the play menu.
    /// </summary>
    void showing()
    {
        Meja.gameObject.SetActive(true);
        Room.gameObject.SetActive(true);
        Full.gameObject.SetActive(true);
        AngkaFull.gameObject.SetActive(true);
        Credit.gameObject.SetActive(true);
        AngkaCredit.gameObject.SetActive(true);
        Bet.gameObject.SetActive(true);
        BetRoom.gameObject.SetActive(true);
        BetSatu.gameObject.SetActive(true);

        NilaiBonusRoyalFlush.gameObject.SetActive(true);
        NilaiBonus5ofAKing.gameObject.SetActive(true);
        NilaiBonusStraightFlush.gameObject.SetActive(true);
        NilaiBonus4ofAKing.gameObject.SetActive(true);
        NilaiBonusFullHouse.gameObject.SetActive(true);

        RoyalFlush.gameObject.SetActive(true);
        AKingOf5.gameObject.SetActive(true);
        StraightFlush.gameObject.SetActive(true);
        AKingOf4.gameObject.SetActive(true);
        FullHouse.gameObject.SetActive(true);
        Flush.gameObject.SetActive(true);
        Straight.gameObject.SetActive(true);
        AKingOf3.gameObject.SetActive(true);
        Pair2.gameObject.SetActive(true);
        GarisMiring2P.gameObject.SetActive(true);
        AcePair.gameObject.SetActive(true);

        NilaiRoyalFlush.gameObject.SetActive(true);
        NilaiAKingOf5.gameObject.SetActive(true);
        NilaiStraightFlush.gameObject.SetActive(true);
        NilaiAKingOf4.gameObject.SetActive(true);
        NilaiFullHouse.gameObject.SetActive(true);
        NilaiFlush.gameObject.SetActive(true);
        NilaiStraight.gameObject.SetActive(true);
        NilaiAKingOf3.gameObject.SetActive(true);
        NilaiPair2.gameObject.SetActive(true);

        TombolExit.interactable = false;
        TombolBigSmall.interactable = false;

        ButtonMenuAwal.gameObject.SetActive(false);
        ButtonMenuPlay.gameObject.SetActive(true);

    }

    /// <summary>
    /// Locks every table action button before the first message appears. ShowPesanPertama runs as a
    /// coroutine, so StartCekPesan is called without waiting for it to finish.
    /// </summary>
    void AwalKartu()
    {
        TombolColok.interactable = false;
        TombolCoinIn.interactable = false;
        TombolCoinOut.interactable = false;
        TombolGantung.interactable = false;
        TombolBigSmall.interactable = false;
        TombolBetCollect.interactable = false;
        TombolDeal.interactable = false;

        PesanPertamaCanvas.SetActive(true);
        StartCoroutine(ShowPesanPertama());

        StartCekPesan();
    }





    /// <summary>
    /// Acts only when bKlik and bMouse are both 0. Both must parse as integers or this throws
    /// before anything changes.
    /// </summary>
    public void UbahColok()
    {
        int klik = int.Parse(bKlik);
        int mouse = int.Parse(bMouse);
        if (klik == 0 && mouse == 0)
        {
            // Each call advances the rank one step: A → 2 → … → 10 → J → Q → K → A. Text outside
            // this cycle is left unchanged but is still sent and scanned below.
            if (AngkaFull.text == "A")
            {
                AngkaFull.text = "2";
            }
            else if (AngkaFull.text == "2")
            {
                AngkaFull.text = "3";
            }
            else if (AngkaFull.text == "3")
            {
                AngkaFull.text = "4";
            }
            else if (AngkaFull.text == "4")
            {
                AngkaFull.text = "5";
            }
            else if (AngkaFull.text == "5")
            {
                AngkaFull.text = "6";
            }
            else if (AngkaFull.text == "6")
            {
                AngkaFull.text = "7";
            }
            else if (AngkaFull.text == "7")
            {
                AngkaFull.text = "8";
            }
            else if (AngkaFull.text == "8")
            {
                AngkaFull.text = "9";
            }
            else if (AngkaFull.text == "9")
            {
                AngkaFull.text = "10";
            }
            else if (AngkaFull.text == "10")
            {
                AngkaFull.text = "J";
            }
            else if (AngkaFull.text == "J")
            {
                AngkaFull.text = "Q";
            }
            else if (AngkaFull.text == "Q")
            {
                AngkaFull.text = "K";
            }
            else if (AngkaFull.text == "K")
            {
                AngkaFull.text = "A";
            }
            // AngkaFull is updated before StartCoroutine, and a coroutine runs synchronously up to
            // its first yield, so the form in UpdateColok already holds the new rank.
            StartCoroutine(UpdateColok());
            lbGantiColok = "YA";
            eScan = "0";
            scanFullHouse3();
        }
    }

    /// <summary>
    /// Posts meja, user and colok to DataStatic.UbahColok, each passed through AESEncrypt.Encrypt,
    /// and waits for the request; the response is not read. Meja is parsed to int first, so leading
    /// zeros are dropped ("07" becomes "7") and non-numeric text throws when the coroutine starts.
    /// </summary>
    IEnumerator UpdateColok()
    {
        // Create a form object for sending data to the server
        var form = new WWWForm();

        form.AddField("meja", AESEncrypt.Encrypt(int.Parse(Meja.text).ToString()));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));

        var www = new WWW(DataStatic.UbahColok, form);
        yield return www;
    }

    /// <summary>
    /// While the button is held, coinIn runs at once and then every 0.1 s until CoinInUnPressed
    /// cancels it, so each tick moves at most one block.
    /// </summary>
    public void CoinInPressed()
    {
        InvokeRepeating("coinIn", 0f, 0.1f);
    }

    public void CoinInUnPressed()
    {
        CancelInvoke("coinIn");
    }

    /// <summary>
    /// Does nothing while TimerNilai is scheduled, or when bMouse is anything other than "0" to
    /// "4".
    /// </summary>
    private void coinIn()//********************************************************************************
    {
        if (IsInvoking("TimerNilai"))
        {
        }
        else
        {
            if (bMouse == "0" || bMouse == "1" || bMouse == "2" || bMouse == "3" || bMouse == "4")
            {
                if (Deposit.text == "0")
                {
                    // With an empty deposit, Mati runs only when credit and all bets are zero and
                    // KartuFlash is not scheduled.
                    if (AngkaCredit.text == "0" && BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text == "0" && BetEmpat.text == "0" && !IsInvoking("KartuFlash"))
                    {
                        Mati();
                    }

                    TombolCoinIn.interactable = false;
                }
                else
                {
                    Hidup();
                    // Deposit is displayed with thousands separators, so the commas are stripped
                    // before parsing; AngkaCredit and lbKali must be plain integers.
                    deposit = int.Parse(Deposit.text.Replace(",", ""));
                    kredit = int.Parse(AngkaCredit.text);
                    Kali = int.Parse(lbKali);
                    // Each tick takes hasil = 10000 × Kali from the deposit and adds 10000 credit.
                    // For example, with Kali 2 and deposit 50,000, hasil is 20000, credit rises by
                    // 10000 and the deposit shows 30,000.
                    hasil = 10000 * Kali;
                    // When less than one block remains, the three listed rooms add the whole
                    // remaining deposit to credit unchanged and turn coin in off. In any other
                    // room nothing moves.
                    if (deposit < hasil)
                    {
                        if (Room.text == "5000c" | Room.text == "2000c" || Room.text == "1000c")
                        {
                            if (Deposit.text != "0")
                            {
                                MusicManager.instance.SoundCoinIsi();
                            }
                            AngkaCredit.text = Convert.ToString(kredit + deposit);
                            Deposit.text = "0";
                            TombolCoinIn.interactable = false;
                            StartCoroutine(MasukCoin());
                        }
                    }
                    else
                    {
                        MusicManager.instance.SoundCoinIsi();
                        AngkaCredit.text = Convert.ToString(kredit + 10000);

                        deposit = deposit - hasil;
                        // The format "{0:#,#}" turns zero into an empty string, so zero is written
                        // as "0" explicitly.
                        if (deposit == 0)
                        {
                            Deposit.text = "0";
                        }
                        else
                        {
                            Deposit.text = string.Format("{0:#,#}", deposit);
                        }
                        StartCoroutine(MasukCoin());
                    }
                    // These button states are set after every tick with a non-empty deposit, even
                    // when no money moved.
                    TombolCoinOut.interactable = true;

                    TombolExit.interactable = false;
                    TombolGantung.interactable = true;
                    TombolBetCollect.interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while TimerNilai is scheduled, or when bMouse is anything other than "0" to
    /// "4".
    /// </summary>
    public void coinOut()//********************************************************************************
    {
        if (IsInvoking("TimerNilai"))
        {
        }
        else
        {
            if (bMouse == "0" || bMouse == "1" || bMouse == "2" || bMouse == "3" || bMouse == "4")
            {
                deposit = int.Parse(Deposit.text.Replace(",", ""));

                kredit = int.Parse(AngkaCredit.text);
                // Only whole blocks of 10000 credit are cashed out and the remainder stays as
                // credit. For example, credit 25300 with Kali 2 gives cekkredit 5300 and hasil
                // 20000 × 2 = 40000; the deposit grows by 40000 and credit becomes 5300.
                int cekkredit = kredit % 10000;
                Kali = int.Parse(lbKali);
                hasil = (kredit - cekkredit) * Kali;

                // This holds only when credit contains at least one full block, assuming the
                // credit is non-negative.
                if (kredit > cekkredit)
                {
                    MusicManager.instance.SoundCoinAmbil();

                    deposit = deposit + hasil;
                    if (deposit == 0)
                    {
                        Deposit.text = "0";
                    }
                    else
                    {
                        Deposit.text = string.Format("{0:#,#}", deposit);
                    }

                    TombolCoinIn.interactable = true;
                }


                // Credit is set to the remainder on every call, whether or not a block was moved.
                AngkaCredit.text = Convert.ToString(cekkredit);

                if (AngkaCredit.text == "0")
                {
                    TombolBetCollect.interactable = false;
                    // With no credit, no bets and KartuFlash not scheduled, the table goes idle:
                    // Mati runs, Exit is enabled and Gantung is disabled.
                    if (BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text == "0" && BetEmpat.text == "0" && !IsInvoking("KartuFlash"))
                    {
                        Mati();
                        TombolExit.interactable = true;
                        TombolGantung.interactable = false;
                    }
                }

                // Coin out is turned off after each press, and KeluarCoin starts even when no
                // block was moved.
                TombolCoinOut.interactable = false;
                StartCoroutine(KeluarCoin());
            }
        }
    }


}
