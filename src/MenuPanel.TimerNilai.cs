/*
 * Pays a displayed win into the credit counter a little at a time. Each call of TimerNilai moves
 * 100 from a prize label to AngkaCredit and schedules itself again with Invoke, until the prize
 * label reads 0. lbKodeJP picks one of two paths. For the six listed codes, bType picks the hand
 * and bonus labels may be drained too. Otherwise lbType picks the hand and only its prize label is
 * drained; at 0, lbKodeJP becomes "B" so the next call runs the first path. The label texts, with
 * the kredit, bMouse and bet fields, carry the state from call to call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Each call is one tick of the payout. The running amounts live only in label text, and every
    /// tick reads them back with int.Parse, so non-numeric text in any label read here throws and
    /// the chain stops. Invoke schedules by method name, so renaming this method breaks every
    /// reschedule below without a compile error. A tick that matches no case and does not reach a
    /// finishing step schedules nothing, which silently ends the chain.
    /// </summary>
    private void TimerNilai()
    {
        // lbKodeJP selects the path. In a C# string switch a null value matches no case label and
        // goes to default, like any unlisted code. Default later rewrites lbKodeJP to "B", so a
        // jackpot countdown always hands over to this first path when its prize reaches 0.
        switch (lbKodeJP)
        {
            case "B":
            case "RF+4K":
            case "5K1J":
            case "5K+4K":
            case "STRF+4K":
            case "4K+4K":
                // bType is parsed again on every tick. Values 1 to 10 pick a hand below. Any other
                // value matches nothing, so the tick ends without rescheduling.
                int ti = int.Parse(bType);

                // Cases 10 down to 7 share one shape: in the 1000c and 2000c rooms the hand's
                // bonus label drains before its prize label, while in other rooms the four bet
                // fields decide whether NilaiBonus is paid as well. Cases 6 to 1 are simpler.
                switch (ti)
                {
                    case 10:
                        // All three amounts are read at the start of the tick. Only one of them
                        // changes per tick, by exactly 100.
                        int NBnRF = int.Parse(NilaiBonus.text);
                        int NBRF = int.Parse(NilaiBonusRoyalFlush.text);
                        int NRF = int.Parse(NilaiRoyalFlush.text);
                        // kredit is a field, but it is overwritten from AngkaCredit on each tick.
                        // The label, not the field, carries the credit total between ticks.
                        kredit = int.Parse(AngkaCredit.text);
                        // bPlay is the value that each of bet01 to bet04 must equal for the
                        // NilaiBonus branch further down.
                        int b3RF = int.Parse(bPlay);
                        string romRF = Room.text;
                        // NilaiBet runs on every tick before the bet fields are compared below. It
                        // runs even in the 1000c and 2000c rooms, where the bet fields are not
                        // read at all.
                        NilaiBet();
                        // Only these two room texts have their own prize delays and skip the bet
                        // check. Every other room text takes the else branch.
                        if (romRF == "1000c" || romRF == "2000c")
                        {
                            // A prize at 0 means the payout is over. Example: NilaiRoyalFlush
                            // "200", credit "500" and an empty bonus give 100/600 on the first
                            // tick and 0/700 on the second. The third tick lands here.
                            if (NRF == 0)
                            {
                                // With bMouse "7" the finishing tick changes nothing and schedules
                                // nothing, so the countdown simply stops with the labels as they
                                // are. The prize steps below set bMouse to "5" each time.
                                if (bMouse != "7")
                                {
                                    // Finishing writes a fixed amount back into the bonus label.
                                    // It also cancels the hand's own repeating TimerRoyalFlush and
                                    // rewrites the hand's title text.
                                    NilaiBonusRoyalFlush.text = "40000";
                                    CancelInvoke("TimerRoyalFlush");
                                    RoyalFlush.text = "R O Y A L  F L U S H";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    // lanjutMasukHistori is called only after the sound is stopped
                                    // and TombolCoinOut is enabled again.
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                // The bonus label drains first. While NilaiBonusRoyalFlush is
                                // above 0 it loses 100 per tick and the prize stays untouched;
                                // only once it reads 0 does the prize begin to drain.
                                if (NBRF == 0)
                                {
                                    // Prize step: bMouse and TombolBetCollect are set again on
                                    // every such tick, not just the first.
                                    NilaiRoyalFlush.text = (NRF - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    // The prize delay depends on the room. One of the two branches
                                    // always runs, because the enclosing check admits only these
                                    // two texts. Both delays are tiny compared with a typical
                                    // frame.
                                    if (romRF == "1000c")
                                    {
                                        Invoke("TimerNilai", 0.0000514605f);
                                    }
                                    else if (romRF == "2000c")
                                    {
                                        Invoke("TimerNilai", 0.0000205835f);
                                    }
                                }
                                else
                                {
                                    // Bonus step: only the two labels change. bMouse and
                                    // TombolBetCollect are left alone, and the delay is the same
                                    // 0.00007 in both rooms.
                                    NilaiBonusRoyalFlush.text = (NBRF - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    Invoke("TimerNilai", 0.00007f);
                                }
                            }
                        }
                        else
                        {
                            // Other rooms: the finishing step is the same as above, but the
                            // draining order depends on the bets.
                            if (NRF == 0)
                            {
                                if (bMouse != "7")
                                {
                                    NilaiBonusRoyalFlush.text = "40000";
                                    CancelInvoke("TimerRoyalFlush");
                                    RoyalFlush.text = "R O Y A L  F L U S H";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                // NilaiBonus takes part only when all four bet fields equal bPlay.
                                // Otherwise NilaiBonus is never read or changed on this path.
                                if (bet01 == b3RF && bet02 == b3RF && bet03 == b3RF && bet04 == b3RF)
                                {
                                    // If NilaiBonus reads 0, the tick drains the prize directly
                                    // and hides NilaiBonus, whatever NilaiBonusRoyalFlush still
                                    // holds. If NilaiBonus is above 0, the order is
                                    // NilaiBonusRoyalFlush, then NilaiBonus, then the prize.
                                    if (NBnRF == 0)
                                    {
                                        NilaiBonus.gameObject.SetActive(false);
                                        NilaiRoyalFlush.text = (NRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        // This prize delay is the same one the default path uses
                                        // for case 10 in rooms other than 1000c and 2000c.
                                        Invoke("TimerNilai", 0.00000214375f);
                                    }
                                    else
                                    {
                                        if (NBRF == 0)
                                        {
                                            // NilaiBonus is made visible on each of its own steps.
                                            // It is hidden again once it reads 0 and the prize
                                            // takes over.
                                            NilaiBonus.gameObject.SetActive(true);
                                            NilaiBonus.text = (NBnRF - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.00007f);
                                        }
                                        else
                                        {
                                            NilaiBonusRoyalFlush.text = (NBRF - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.00007f);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without matching bets the order matches the 1000c and 2000c
                                    // rooms: bonus label first, then the prize. The prize steps
                                    // use one fixed delay.
                                    if (NBRF == 0)
                                    {
                                        NilaiRoyalFlush.text = (NRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.00000214375f);
                                    }
                                    else
                                    {
                                        NilaiBonusRoyalFlush.text = (NBRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.00007f);
                                    }
                                }
                            }
                        }
                        // Ends case 10; the outer break below then ends the whole tick.
                        break;

                    // Same shape as case 10, using the five-of-a-kind labels, timer
                    // TimerLimaofAkind and reset value 20000. Bonus steps here wait 0.0001, and
                    // the prize delays are this hand's own.
                    case 9:
                        int NB5oK = int.Parse(NilaiBonus5ofAKing.text);
                        int NBn5oK = int.Parse(NilaiBonus.text);
                        int N5oK = int.Parse(NilaiAKingOf5.text);
                        kredit = int.Parse(AngkaCredit.text);
                        int b35oK = int.Parse(bPlay);
                        string rom5oK = Room.text;
                        NilaiBet();

                        // The 1000c and 2000c rooms again drain NilaiBonus5ofAKing fully before
                        // NilaiAKingOf5 and never touch NilaiBonus.
                        if (rom5oK == "1000c" || rom5oK == "2000c")
                        {
                            if (N5oK == 0)
                            {
                                // As in case 10, bMouse "7" leaves the finished countdown without
                                // any final step.
                                if (bMouse != "7")
                                {
                                    NilaiBonus5ofAKing.text = "20000";
                                    CancelInvoke("TimerLimaofAkind");
                                    AKingOf5.text = "5  O F  A  K I N D";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                if (NB5oK == 0)
                                {
                                    NilaiAKingOf5.text = (N5oK - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    if (rom5oK == "1000c")
                                    {
                                        Invoke("TimerNilai", 0.0001314700f);
                                    }
                                    else if (rom5oK == "2000c")
                                    {
                                        Invoke("TimerNilai", 0.0000525850f);
                                    }
                                }
                                else
                                {
                                    NilaiBonus5ofAKing.text = (NB5oK - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    Invoke("TimerNilai", 0.0001f);
                                }
                            }
                        }
                        else
                        {
                            if (N5oK == 0)
                            {
                                if (bMouse != "7")
                                {
                                    NilaiBonus5ofAKing.text = "20000";
                                    CancelInvoke("TimerLimaofAkind");
                                    AKingOf5.text = "5  O F  A  K I N D";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                // With matching bets the order is NilaiBonus5ofAKing, then
                                // NilaiBonus, then NilaiAKingOf5. If NilaiBonus already reads 0,
                                // the prize drains at once and NilaiBonus5ofAKing is skipped.
                                if (bet01 == b35oK && bet02 == b35oK && bet03 == b35oK && bet04 == b35oK)
                                {
                                    if (NBn5oK == 0)
                                    {
                                        NilaiBonus.gameObject.SetActive(false);
                                        NilaiAKingOf5.text = (N5oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0000140000f);
                                    }
                                    else
                                    {
                                        if (NB5oK == 0)
                                        {
                                            NilaiBonus.gameObject.SetActive(true);
                                            NilaiBonus.text = (NBn5oK - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0001f);
                                        }
                                        else
                                        {
                                            NilaiBonus5ofAKing.text = (NB5oK - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0001f);
                                        }
                                    }

                                }
                                else
                                {
                                    // Bets that differ: bonus label first, then the prize, with
                                    // NilaiBonus left as it is.
                                    if (NB5oK == 0)
                                    {
                                        NilaiAKingOf5.text = (N5oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0000140000f);
                                    }
                                    else
                                    {
                                        NilaiBonus5ofAKing.text = (NB5oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.0001f);
                                    }
                                }
                            }
                        }
                        break;

                    // Same shape with the straight-flush labels, timer TimerSTRFlush and reset
                    // value 10000. Bonus steps wait 0.0002.
                    case 8:
                        int NBStRF = int.Parse(NilaiBonusStraightFlush.text);
                        int NBn8 = int.Parse(NilaiBonus.text);
                        int NStRF = int.Parse(NilaiStraightFlush.text);
                        kredit = int.Parse(AngkaCredit.text);
                        int b38 = int.Parse(bPlay);
                        string rom8 = Room.text;
                        NilaiBet();

                        // In these two rooms NilaiBonusStraightFlush drains before
                        // NilaiStraightFlush, and the prize delay is picked per room.
                        if (rom8 == "1000c" || rom8 == "2000c")
                        {
                            if (NStRF == 0)
                            {
                                if (bMouse != "7")
                                {
                                    NilaiBonusStraightFlush.text = "10000";
                                    CancelInvoke("TimerSTRFlush");
                                    StraightFlush.text = "S T R  F L U S H";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                if (NBStRF == 0)
                                {
                                    NilaiStraightFlush.text = (NStRF - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    if (rom8 == "1000c")
                                    {
                                        Invoke("TimerNilai", 0.000369140000f);
                                    }
                                    else if (rom8 == "2000c")
                                    {
                                        Invoke("TimerNilai", 0.000147650000f);
                                    }
                                }
                                else
                                {
                                    NilaiBonusStraightFlush.text = (NBStRF - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    Invoke("TimerNilai", 0.0002f);
                                }
                            }
                        }
                        else
                        {
                            if (NStRF == 0)
                            {
                                if (bMouse != "7")
                                {
                                    NilaiBonusStraightFlush.text = "10000";
                                    CancelInvoke("TimerSTRFlush");
                                    StraightFlush.text = "S T R  F L U S H";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                // The matching-bet order again runs NilaiBonusStraightFlush,
                                // NilaiBonus, then the prize. NilaiBonus at 0 sends the tick
                                // straight to the prize.
                                if (bet01 == b38 && bet02 == b38 && bet03 == b38 && bet04 == b38)
                                {
                                    if (NBn8 == 0)
                                    {
                                        NilaiBonus.gameObject.SetActive(false);
                                        NilaiStraightFlush.text = (NStRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0000470000f);
                                    }
                                    else
                                    {
                                        if (NBStRF == 0)
                                        {
                                            NilaiBonus.gameObject.SetActive(true);
                                            NilaiBonus.text = (NBn8 - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0002f);
                                        }
                                        else
                                        {
                                            NilaiBonusStraightFlush.text = (NBStRF - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0002f);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without matching bets the bonus label drains before the
                                    // prize.
                                    if (NBStRF == 0)
                                    {
                                        NilaiStraightFlush.text = (NStRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0000470000f);
                                    }
                                    else
                                    {
                                        NilaiBonusStraightFlush.text = (NBStRF - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.0002f);
                                    }
                                }
                            }
                        }
                        break;

                    // Same shape with the four-of-a-kind labels, timer TimerEmpatofAkind and reset
                    // value 5000. Bonus steps wait 0.0002.
                    case 7:
                        int NB4oK = int.Parse(NilaiBonus4ofAKing.text);
                        int NBn4oK = int.Parse(NilaiBonus.text);
                        int N4oK = int.Parse(NilaiAKingOf4.text);
                        kredit = int.Parse(AngkaCredit.text);
                        int b34oK = int.Parse(bPlay);
                        string rom4oK = Room.text;
                        NilaiBet();

                        if (rom4oK == "1000c" || rom4oK == "2000c")
                        {
                            if (N4oK == 0)
                            {
                                if (bMouse != "7")
                                {
                                    // The bonus label is set back to its fixed value only on this
                                    // finishing step, not while it drains.
                                    NilaiBonus4ofAKing.text = "5000";
                                    CancelInvoke("TimerEmpatofAkind");
                                    AKingOf4.text = "4  O F  A  K I N D";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                if (NB4oK == 0)
                                {
                                    NilaiAKingOf4.text = (N4oK - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    if (rom4oK == "1000c")
                                    {
                                        Invoke("TimerNilai", 0.00087581f);
                                    }
                                    else if (rom4oK == "2000c")
                                    {
                                        Invoke("TimerNilai", 0.00035032f);
                                    }
                                }
                                else
                                {
                                    NilaiBonus4ofAKing.text = (NB4oK - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    Invoke("TimerNilai", 0.0002f);
                                }
                            }
                        }
                        else
                        {
                            if (N4oK == 0)
                            {
                                if (bMouse != "7")
                                {
                                    NilaiBonus4ofAKing.text = "5000";
                                    CancelInvoke("TimerEmpatofAkind");
                                    AKingOf4.text = "4  O F  A  K I N D";
                                    TombolCoinOut.interactable = true;
                                    DataGlobal.instance.MusicWin = false;
                                    DataGlobal.instance.StopSound();
                                    lanjutMasukHistori();
                                }
                            }
                            else
                            {
                                // Matching bets: NilaiBonus4ofAKing, then NilaiBonus, then
                                // NilaiAKingOf4, with the same skip when NilaiBonus already reads
                                // 0.
                                if (bet01 == b34oK && bet02 == b34oK && bet03 == b34oK && bet04 == b34oK)
                                {
                                    if (NBn4oK == 0)
                                    {
                                        NilaiBonus.gameObject.SetActive(false);
                                        NilaiAKingOf4.text = (N4oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0001600f);
                                    }
                                    else
                                    {
                                        if (NB4oK == 0)
                                        {
                                            NilaiBonus.gameObject.SetActive(true);
                                            NilaiBonus.text = (NBn4oK - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0002f);
                                        }
                                        else
                                        {
                                            NilaiBonus4ofAKing.text = (NB4oK - 100).ToString();
                                            AngkaCredit.text = (kredit + 100).ToString();
                                            Invoke("TimerNilai", 0.0002f);
                                        }
                                    }
                                }
                                else
                                {
                                    // Differing bets: bonus label, then prize.
                                    if (NB4oK == 0)
                                    {
                                        NilaiAKingOf4.text = (N4oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0001600f);
                                    }
                                    else
                                    {
                                        NilaiBonus4ofAKing.text = (NB4oK - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.0002f);
                                    }
                                }
                            }
                        }
                        break;

                    // Full house has no room or bet split. The Colok fields, compared with
                    // AngkaFull, decide whether NilaiBonusFullHouse is paid at all.
                    case 6:
                        int NBFH = int.Parse(NilaiBonusFullHouse.text);
                        int NFH = int.Parse(NilaiFullHouse.text);
                        kredit = int.Parse(AngkaCredit.text);

                        // Unlike cases 10 to 7, finishing here writes nothing back to
                        // NilaiBonusFullHouse; it keeps whatever it holds.
                        if (NFH == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerFullHouse");
                                FullHouse.text = "F U L L H O U S E";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            // When both Colok3 and TutupColok3 are empty, only Colok1 and Colok2
                            // are compared. If either one holds text, Colok3 joins the comparison
                            // in the else branch.
                            if (Colok3 == "" && TutupColok3 == "")
                            {
                                string getAngkaWin2 = AngkaFull.text;
                                // AngkaFull text "10" is compared as "0". Example: AngkaFull "10"
                                // with Colok2 "0" counts as a match, so the bonus is paid before
                                // the prize.
                                if (getAngkaWin2 == "10") { getAngkaWin2 = "0"; }
                                if (getAngkaWin2 == Colok1 || getAngkaWin2 == Colok2)
                                {
                                    // On a match NilaiBonusFullHouse drains to 0 first, then
                                    // NilaiFullHouse. Every step moves 100 and waits 0.0002.
                                    if (NBFH == 0)
                                    {
                                        NilaiFullHouse.text = (NFH - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0002f);
                                    }
                                    else
                                    {
                                        NilaiBonusFullHouse.text = (NBFH - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.0002f);
                                    }

                                }
                                else
                                {
                                    // No match: only NilaiFullHouse drains, and the bonus label
                                    // keeps its amount for good.
                                    NilaiFullHouse.text = (NFH - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    Invoke("TimerNilai", 0.0002f);
                                }
                            }
                            else
                            {
                                // Same test and same "10" to "0" mapping, widened to include
                                // Colok3.
                                string getAngkaWin2 = AngkaFull.text;
                                if (getAngkaWin2 == "10") { getAngkaWin2 = "0"; }
                                if (getAngkaWin2 == Colok1 || getAngkaWin2 == Colok2 || getAngkaWin2 == Colok3)
                                {
                                    if (NBFH == 0)
                                    {
                                        NilaiFullHouse.text = (NFH - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        bMouse = "5";
                                        TombolBetCollect.interactable = true;
                                        Invoke("TimerNilai", 0.0002f);
                                    }
                                    else
                                    {
                                        NilaiBonusFullHouse.text = (NBFH - 100).ToString();
                                        AngkaCredit.text = (kredit + 100).ToString();
                                        Invoke("TimerNilai", 0.0002f);
                                    }

                                }
                                else
                                {
                                    // No match among the three: the prize drains alone.
                                    NilaiFullHouse.text = (NFH - 100).ToString();
                                    AngkaCredit.text = (kredit + 100).ToString();
                                    bMouse = "5";
                                    TombolBetCollect.interactable = true;
                                    Invoke("TimerNilai", 0.0002f);
                                }
                            }
                        }
                        break;

                    // Cases 5 down to 1 have no bonus labels. Each tick moves 100 out of the
                    // hand's one prize label, and at 0 the tick finishes with that hand's timer
                    // and title.
                    case 5:
                        int NFl = int.Parse(NilaiFlush.text);
                        kredit = int.Parse(AngkaCredit.text);
                        // Finishing follows the same rule as above, with nothing done when bMouse
                        // is "7".
                        if (NFl == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerFlush");
                                Flush.text = "F L U S H";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            NilaiFlush.text = (NFl - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.0002f);
                        }
                        break;

                    // Straight: one label, one delay, with the same finish.
                    case 4:
                        int NS = int.Parse(NilaiStraight.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (NS == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerStraight");
                                Straight.text = "S T R A I G H T";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            NilaiStraight.text = (NS - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.0002f);
                        }
                        break;

                    // Three of a kind: the same single-label countdown.
                    case 3:
                        int N3 = int.Parse(NilaiAKingOf3.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (N3 == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerTigaofAkind");
                                AKingOf3.text = "3  O F  A  K I N D";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            NilaiAKingOf3.text = (N3 - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.0002f);
                        }
                        break;

                    // Two pair: the same countdown, and finishing writes back the fixed title text
                    // shown.
                    case 2:
                        int NP2 = int.Parse(NilaiPair2.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (NP2 == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerDuaPair");
                                Pair2.text = "2 PAIR 10";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            NilaiPair2.text = (NP2 - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.0002f);
                        }
                        break;

                    // Ace pair: the same countdown; finishing cancels TimerAcePair and rewrites
                    // its title.
                    case 1:
                        int NPP = int.Parse(NilaiAcePair.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (NPP == 0)
                        {
                            if (bMouse != "7")
                            {
                                CancelInvoke("TimerAcePair");
                                AcePair.text = "PAIR AS";
                                TombolCoinOut.interactable = true;
                                DataGlobal.instance.MusicWin = false;
                                DataGlobal.instance.StopSound();
                                lanjutMasukHistori();
                            }
                        }
                        else
                        {
                            NilaiAcePair.text = (NPP - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.0002f);
                        }
                        break;
                }
                // Leaves the outer switch once the hand case has run.
                break;

            // Jackpot path: lbType, not bType, picks the hand, and only hands 10 to 7 exist here.
            // No bonus labels or bet fields are read, and there is no finishing step with
            // lanjutMasukHistori.
            default:
                string ricJP = Room.text;
                // Any lbType outside 7 to 10 matches no case, so the tick ends without scheduling
                // another.
                int ngJP = int.Parse(lbType);

                switch (ngJP)
                {
                    case 10:
                        int N10 = int.Parse(NilaiRoyalFlush.text);
                        kredit = int.Parse(AngkaCredit.text);

                        // At 0 the jackpot countdown hands over: its JP timer is cancelled, the
                        // hand's background object is shown, and the method reschedules under code
                        // "B". If bType names the same hand, its prize already reads 0, so the
                        // next tick finishes at once unless bMouse is "7".
                        if (N10 == 0)
                        {
                            CancelInvoke("TimerRoyalFlushJP");
                            BackgroundRoyalFlush.SetActive(true);
                            // This must be set before the Invoke. Without it the next tick would
                            // land in default again and repeat this handover without end.
                            lbKodeJP = "B";
                            Invoke("TimerNilai", 0.00007f);
                        }
                        else
                        {
                            // Jackpot steps move 100 from the prize alone; there is no bonus label
                            // to drain first.
                            NilaiRoyalFlush.text = (N10 - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            // Jackpot steps set bMouse to "8" rather than "5". The handover leaves
                            // it at "8", so the first path's check against "7" still lets the
                            // finish run.
                            bMouse = "8";
                            TombolBetCollect.interactable = true;
                            if (ricJP == "1000c")
                            {
                                Invoke("TimerNilai", 0.0000514605f);
                            }
                            else if (ricJP == "2000c")
                            {
                                Invoke("TimerNilai", 0.0000205835f);
                            }
                            else
                            {
                                Invoke("TimerNilai", 0.00000214375f);
                            }

                        }
                        break;

                    // Same as case 10 with NilaiAKingOf5, TimerLimaofAkindJP and
                    // Background5ofAKing. The handover waits 0.0001.
                    case 9:
                        int N95F = int.Parse(NilaiAKingOf5.text);
                        kredit = int.Parse(AngkaCredit.text);

                        // Hands over to the first path, where bType picks the case.
                        if (N95F == 0)
                        {
                            CancelInvoke("TimerLimaofAkindJP");
                            Background5ofAKing.SetActive(true);
                            lbKodeJP = "B";
                            Invoke("TimerNilai", 0.0001f);
                        }
                        else
                        {
                            NilaiAKingOf5.text = (N95F - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "8";
                            TombolBetCollect.interactable = true;
                            if (ricJP == "1000c")
                            {
                                Invoke("TimerNilai", 0.0001314700f);
                            }
                            else if (ricJP == "2000c")
                            {
                                Invoke("TimerNilai", 0.0000525850f);
                            }
                            else
                            {
                                Invoke("TimerNilai", 0.0000140000f);
                            }
                        }
                        break;

                    // Same as case 10 with the straight-flush labels and TimerSTRFlushJP. The
                    // handover waits 0.0002.
                    case 8:
                        int N8StRF = int.Parse(NilaiStraightFlush.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (N8StRF == 0)
                        {
                            CancelInvoke("TimerSTRFlushJP");
                            BackgroundSTRFlush.SetActive(true);
                            lbKodeJP = "B";
                            Invoke("TimerNilai", 0.0002f);
                        }
                        else
                        {
                            NilaiStraightFlush.text = (N8StRF - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "8";
                            TombolBetCollect.interactable = true;
                            if (ricJP == "1000c")
                            {
                                Invoke("TimerNilai", 0.000369140000f);
                            }
                            else if (ricJP == "2000c")
                            {
                                Invoke("TimerNilai", 0.000147650000f);
                            }
                            else
                            {
                                Invoke("TimerNilai", 0.0000470000f);
                            }
                        }
                        break;

                    // Same as case 10 with the four-of-a-kind labels and TimerEmpatofAkindJP. The
                    // handover waits 0.0002.
                    case 7:
                        int N74oK = int.Parse(NilaiAKingOf4.text);
                        kredit = int.Parse(AngkaCredit.text);

                        if (N74oK == 0)
                        {
                            CancelInvoke("TimerEmpatofAkindJP");
                            Background4ofAKing.SetActive(true);
                            lbKodeJP = "B";
                            // The next tick runs the first path under code "B".
                            Invoke("TimerNilai", 0.0002f);
                        }
                        else
                        {
                            NilaiAKingOf4.text = (N74oK - 100).ToString();
                            AngkaCredit.text = (kredit + 100).ToString();
                            bMouse = "8";
                            TombolBetCollect.interactable = true;
                            if (ricJP == "1000c")
                            {
                                Invoke("TimerNilai", 0.00087581f);
                            }
                            else if (ricJP == "2000c")
                            {
                                Invoke("TimerNilai", 0.00035032f);
                            }
                            else
                            {
                                Invoke("TimerNilai", 0.0001600f);
                            }
                        }
                        break;
                }
                // Ends the jackpot path for this tick; any reschedule was already set up above.
                break;
        }
    }

}
