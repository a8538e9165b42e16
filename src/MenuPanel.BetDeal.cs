/*
 * Runs the betting and card-reveal flow of the table. bet() and deal() branch on the string state
 * fields bKlik and bMouse. play() moves the stake for the current stage from credit into the next
 * of four bet boxes. Timer-driven reveal methods then show one card per tick and advance bMouse to
 * the next stage; all of them share the PosisiKartu step counter, and each resets it to zero and
 * cancels its own repeating invoke when done, so only one sequence can run at a time. TampilKartu
 * turns two-character card codes into sprites, and coroutines post the table state as encrypted
 * form fields to server endpoints, retrying the coin transfers after network errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.Rendering;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Posts credit, deposit, bonus values, room, game choice and port as encrypted fields to
    /// DataStatic.KeluarCoin. Int32.Parse throws before anything is sent if the credit label,
    /// lbKali or the table number is not a whole number.
    /// </summary>
    private IEnumerator KeluarCoin()
    {
        // NilaiCredit and Kali are stored on the instance as well; kreditakhir is their product,
        // so credit 25 with multiplier 4 sends 100.
        NilaiCredit=Int32.Parse(AngkaCredit.text);
        Kali=Int32.Parse(lbKali);
        WWWForm form=new WWWForm();
        form.AddField("user",AESEncrypt.Encrypt(Username.text));
        form.AddField("kredit",AESEncrypt.Encrypt(AngkaCredit.text));
        // Thousands separators are stripped, so a deposit shown as "1,250,000" is sent as
        // "1250000".
        form.AddField("deposit",AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));
        form.AddField("kreditakhir",AESEncrypt.Encrypt(System.Convert.ToString(NilaiCredit*Kali)));
        // Parsing and formatting again normalises the table number, so "07" is sent as "7".
        form.AddField("meja",AESEncrypt.Encrypt(System.Convert.ToString(Int32.Parse(Meja.text))));
        form.AddField("ipuser",AESEncrypt.Encrypt(IPManager.GetIpv4()));
        form.AddField("bnsroyal",AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5",AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr",AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4",AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("room",AESEncrypt.Encrypt(Room.text));
        form.AddField("colok",AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu",AESEncrypt.Encrypt(PilihanGame));
        form.AddField("port",AESEncrypt.Encrypt(Port));
        WWW www=new WWW(DataStatic.KeluarCoin,form);
        yield return www;
        // On a network error the coroutine waits interpolationPeriod seconds and starts a fresh
        // copy of itself. That copy rereads every label, so a retry sends the values current at
        // that moment, and retries go on until one succeeds; the reply body is never read.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(interpolationPeriod);
            StartCoroutine(KeluarCoin());
            yield break;
        }
    }
    /// <summary>
    /// Sends the same set of fields to DataStatic.MasukCoin, with the same parsing and the same
    /// retry-until-success loop as KeluarCoin.
    /// </summary>
    private IEnumerator MasukCoin()
    {
        NilaiCredit=Int32.Parse(AngkaCredit.text);
        Kali=Int32.Parse(lbKali);
        WWWForm form=new WWWForm();
        form.AddField("user",AESEncrypt.Encrypt(Username.text));
        form.AddField("kredit",AESEncrypt.Encrypt(AngkaCredit.text));
        form.AddField("kreditakhir",AESEncrypt.Encrypt(System.Convert.ToString(NilaiCredit*Kali)));
        form.AddField("meja",AESEncrypt.Encrypt(System.Convert.ToString(Int32.Parse(Meja.text))));
        form.AddField("ipuser",AESEncrypt.Encrypt(IPManager.GetIpv4()));
        form.AddField("bnsroyal",AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5",AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr",AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4",AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("room",AESEncrypt.Encrypt(Room.text));
        form.AddField("deposit",AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));
        form.AddField("colok",AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu",AESEncrypt.Encrypt(PilihanGame));
        form.AddField("port",AESEncrypt.Encrypt(Port));
        WWW www=new WWW(DataStatic.MasukCoin,form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(interpolationPeriod);
            StartCoroutine(MasukCoin());
            yield break;
        }
    }
    
    /// <summary>
    /// Colours the hand-name and payout labels in alternating yellow and white. Only while FormMain
    /// is true does it also restart the KartuFlash animation, first after one second and then every
    /// KecepatanBukaanKartuFlash seconds, and set FlashAktifOrNot.
    /// </summary>
    private void Mati()
    {
        eN.color=Color.yellow;
        Je.color=Color.white;
        eX.color=Color.yellow;
        Dua.color=Color.white;
        RoyalFlush.color=Color.yellow;
        AKingOf5.color=Color.white;
        StraightFlush.color=Color.yellow;
        AKingOf4.color=Color.white;
        NilaiRoyalFlush.color=Color.yellow;
        NilaiAKingOf5.color=Color.white;
        NilaiStraightFlush.color=Color.yellow;
        NilaiAKingOf4.color=Color.white;

        if (FormMain==true)
        {
            PosisiKartuFlash=0;
            InvokeRepeating("KartuFlash", 1f, KecepatanBukaanKartuFlash);
            FlashAktifOrNot=true;
        }
    }
    /// <summary>
    /// Stops KartuFlash only when it is scheduled, and only then runs ResetFlash and clears
    /// FlashAktifOrNot; the labels are painted red through Merah whether or not a flash was
    /// running.
    /// </summary>
    private void Hidup()
    {        
        if (IsInvoking("KartuFlash"))
        {
            CancelInvoke("KartuFlash");
            ResetFlash();
            FlashAktifOrNot=false;
        }

        Merah();       
    }
    /// <summary>
    /// Paints red the same twelve labels that Mati colours yellow and white.
    /// </summary>
    private void Merah()
    {
        eN.color=Color.red;
        Je.color=Color.red;
        eX.color=Color.red;
        Dua.color=Color.red;
        RoyalFlush.color=Color.red;
        AKingOf5.color=Color.red;
        StraightFlush.color=Color.red;
        AKingOf4.color=Color.red;
        NilaiRoyalFlush.color=Color.red;
        NilaiAKingOf5.color=Color.red;
        NilaiStraightFlush.color=Color.red;
        NilaiAKingOf4.color=Color.red;
    }
    /// <summary>
    /// Clears the sprite of every image in Kartu, across all positions, while leaving the image
    /// objects in place.
    /// </summary>
    private void HapusKartu()
    {
        foreach(var item in Kartu)
        {
            item.sprite=null;
        }
    }
    /// <summary>
    /// Deactivates BackgroundLogo2, and BackgroundNonAktif activates it again; Kartu123 calls this
    /// on its first step.
    /// </summary>
    private void BackgroundAktif()
    {
        BackgroundLogo2.gameObject.SetActive(false);
    }
    private void BackgroundNonAktif()
    {
        BackgroundLogo2.gameObject.SetActive(true);
    }
    /// <summary>
    /// Entry point for the bet button. With bKlik "0" it either ends play, when credit and the
    /// first bet are both zero and no flash runs, or forwards to play for stages "0" to "3" while
    /// credit remains. With bKlik "1" it handles the win-collection states of bMouse, and any other
    /// combination does nothing.
    /// </summary>
    public void bet()
    {
        if (bKlik == "0")
        {
            // Credit "0" with BetSatu not "0", or with KartuFlash already scheduled, falls through
            // to the final return without changes.
            if (AngkaCredit.text == "0")
            {
                if (BetSatu.text == "0" && IsInvoking("KartuFlash")!=true)
                {
                    // Exit becomes available, TombolGantung is locked, and Mati starts the idle
                    // flash.
                    TombolExit.interactable=true;
                    TombolGantung.interactable=false;
                    Mati();
                    return;
                }
            }            
            else
            {
                // Stage strings outside "0" to "3" return without betting.
                if (bMouse == "0" || bMouse == "1" || bMouse == "2" || bMouse=="3" )
                {
                    play();
                }
                return;
            }
        }
        else if (bKlik == "1")
        {            
            // In state "9" the current sound is stopped first when the scrolling text mentions RF,
            // 5K or " get STRM ". Then the win sound plays, the bet, collect and deal buttons are
            // locked, and TimerNilai runs after 0.0002 seconds.
            if (bMouse == "9")
            {
                DataGlobal.instance.MusicWin = true;
                if (TextBerjalan.text.Contains("RF") || TextBerjalan.text.Contains("5K") || TextBerjalan.text.Contains(" get STRM "))
                {
                    DataGlobal.instance.StopSound();
                }
                DataGlobal.instance.SoundWinHarian();
                TombolBigSmall.interactable = false;
                TombolBetCollect.interactable = false;
                TombolDeal.interactable = false;
                Invoke("TimerNilai", 0.0002f);
            }
            else if (bMouse == "5")
            {
                // bMouse moves to "7" before Nilaicepat runs, so a second press cannot enter this
                // branch again.
                bMouse = "7";
                Nilaicepat();
            }
            //JP Instan
            else if(bMouse == "8")
            {                
                // State "8" hands off to NilaicepatJP and leaves bMouse unchanged.
                NilaicepatJP();
            }
        }
        return;
    }
    /// <summary>
    /// Entry point for the deal button while bKlik is "0". For stages "1" to "3" it shows that
    /// stage's bet box only when its value is above zero, then starts the repeating reveal of every
    /// remaining card; other states do nothing.
    /// </summary>
    public void deal()
    {
        if (bKlik == "0")
        {
            //deal karu
            if (bMouse == "1")
            {
                // Int32.Parse throws if the bet box text is not a number, and in that case no
                // reveal starts.
                if (Int32.Parse(BetDua.text) > 0)
                {
                    BetDua.gameObject.SetActive(true);
                }
                InvokeRepeating("KartuKanan56724", 0f, KecepatanBukaanKartu);
            }
            else if (bMouse == "2")
            {
                if (Int32.Parse(BetTiga.text) > 0)
                {
                    BetTiga.gameObject.SetActive(true);
                }
                // Stages "2" and "3" use their own reveal methods, KartuKanan6724 and
                // KartuKanan724, at the same interval.
                InvokeRepeating("KartuKanan6724", 0f, KecepatanBukaanKartu);
            }
            else if (bMouse == "3")
            {
                if (Int32.Parse(BetEmpat.text) > 0)
                {
                    BetEmpat.gameObject.SetActive(true);
                }
                InvokeRepeating("KartuKanan724", 0f, KecepatanBukaanKartu);
            }
        }
    }
    /// <summary>
    /// Moves the stake for the current stage from credit into the matching bet box and starts that
    /// stage's reveal. Stage "0" takes bPlay, or all remaining credit when credit is smaller. Later
    /// stages follow the same rule when the previous box equals bPlay, and otherwise copy the
    /// previous box's amount. NilaiBonusFullHouse grows by ten times each stake and lbABonus sums
    /// the stakes; a stage runs only while its own box still reads "0", so a repeated press does
    /// not bet twice.
    /// </summary>
    private void play()
    {
        if (bKlik == "0")
        {
            kredit=Int32.Parse(AngkaCredit.text);
            if (bMouse == "0")
            {
                if (BetSatu.text == "0")
                {
                    int Sementara=Int32.Parse(bPlay);
                    // Example: with bPlay 100 and credit 50, credit becomes "0", the bet 50 and
                    // the full-house bonus 500. With credit 300 the bet is 100 and the bonus 1000,
                    // and this branch leaves AngkaCredit to Kurang instead of writing it.
                    if (kredit < Sementara)
                    {
                        AngkaCredit.text="0";
                        BetSatu.text=System.Convert.ToString(kredit);      
                        NilaiBonusFullHouse.text=System.Convert.ToString((kredit*10));
                    }
                    else
                    {
                        Kurang();
                        BetSatu.text=System.Convert.ToString(Sementara);
                        NilaiBonusFullHouse.text=System.Convert.ToString((Sementara*10));
                    }
                    Tambah1();
                    // lbABonus is a running total kept as a string, so "150" plus a bet of 50
                    // becomes "200".
                    int Abonus=Int32.Parse(lbABonus);
                    int SatuAksi=Int32.Parse(BetSatu.text);
                    lbABonus=System.Convert.ToString(Abonus+SatuAksi);
                    Bonus();
                    // When lbGantiColok is "YA", the step2 coroutine runs instead of the first
                    // reveal; otherwise TombolColok is locked and Kartu123 starts.
                    if (lbGantiColok == "YA")
                    {
                        StartCoroutine(step2());
                    }
                    else
                    {
                        TombolColok.interactable=false;
                        InvokeRepeating ("Kartu123" ,0f,KecepatanBukaanKartu);
                    }
                }
            }
            else if (bMouse=="1")
            {
                if (BetDua.text == "0")
                {
                    int Satu=Int32.Parse(BetSatu.text);
                    int Sementara=Int32.Parse(bPlay);
                    int bns=Int32.Parse(NilaiBonusFullHouse.text);                    
                    BetDua.gameObject.SetActive(true);
                    // A fresh stake is drawn from credit only when the first bet equals the full
                    // coin value; a smaller first bet is matched instead. Example: BetSatu 50,
                    // bPlay 100 and credit 200 give credit 150, BetDua 50, and a bonus of 500 plus
                    // the earlier bonus.
                    if (Satu==Sementara)
                    {
                        if (kredit < Sementara)
                        {
                            AngkaCredit.text="0";
                            BetDua.text=System.Convert.ToString(kredit);      
                            NilaiBonusFullHouse.text=System.Convert.ToString((kredit*10+bns));
                        }
                        else
                        {
                            Kurang();
                            BetDua.text=System.Convert.ToString(Sementara);
                            NilaiBonusFullHouse.text=System.Convert.ToString((Sementara*10+bns));
                        }
                    }
                    else
                    {
                        AngkaCredit.text=System.Convert.ToString(kredit-Satu);
                        BetDua.text=System.Convert.ToString(Satu);
                        NilaiBonusFullHouse.text=System.Convert.ToString((Satu*10+bns));
                    }
                    Tambah1();
                    int Abonus=Int32.Parse(lbABonus);
                    int DuaAksi=Int32.Parse(BetDua.text);
                    lbABonus=System.Convert.ToString(Abonus+DuaAksi);
                    Bonus();
                    // Kartu45 reveals slots 4 and 5 and then advances bMouse to "2".
                    InvokeRepeating ("Kartu45" ,0f,KecepatanBukaanKartu);
                }
            }

            else if (bMouse=="2")
            {
                if (BetTiga.text == "0")
                {
                    int Dua=Int32.Parse(BetDua.text);
                    int Sementara=Int32.Parse(bPlay);
                    int bns=Int32.Parse(NilaiBonusFullHouse.text);
                    BetTiga.gameObject.SetActive(true);
                    // Same matching rule as the second box, now measured against BetDua.
                    if (Dua==Sementara)
                    {
                        if (kredit < Sementara)
                        {
                            AngkaCredit.text="0";
                            BetTiga.text=System.Convert.ToString(kredit);      
                            NilaiBonusFullHouse.text=System.Convert.ToString((kredit*10+bns));
                        }
                        else
                        {
                            Kurang();
                            BetTiga.text=System.Convert.ToString(Sementara);
                            NilaiBonusFullHouse.text=System.Convert.ToString((Sementara*10+bns));
                        }
                    }
                    else
                    {
                        AngkaCredit.text=System.Convert.ToString(kredit-Dua);
                        BetTiga.text=System.Convert.ToString(Dua);
                        NilaiBonusFullHouse.text=System.Convert.ToString((Dua*10+bns));
                    }
                    Tambah1();
                    int Abonus=Int32.Parse(lbABonus);
                    int TigaAksi=Int32.Parse(BetTiga.text);
                    lbABonus=System.Convert.ToString(Abonus+TigaAksi);
                    Bonus();
                    // Kartu6 reveals slot 6 and then advances bMouse to "3".
                    InvokeRepeating ("Kartu6" ,0f,KecepatanBukaanKartu);
                }
            }

            else if (bMouse=="3")
            {
                if (BetEmpat.text == "0")
                {
                    int Tiga=Int32.Parse(BetTiga.text);
                    int Sementara=Int32.Parse(bPlay);
                    int bns=Int32.Parse(NilaiBonusFullHouse.text);                    
                    BetEmpat.gameObject.SetActive(true);
                    // Same matching rule again, measured against BetTiga for the fourth box.
                    if (Tiga==Sementara)
                    {
                        if (kredit < Sementara)
                        {
                            AngkaCredit.text="0";
                            BetEmpat.text=System.Convert.ToString(kredit);      
                            NilaiBonusFullHouse.text=System.Convert.ToString((kredit*10+bns));
                        }
                        else
                        {
                            Kurang();
                            BetEmpat.text=System.Convert.ToString(Sementara);
                            NilaiBonusFullHouse.text=System.Convert.ToString((Sementara*10+bns));
                        }
                    }
                    else
                    {
                        AngkaCredit.text=System.Convert.ToString(kredit-Tiga);
                        BetEmpat.text=System.Convert.ToString(Tiga);
                        NilaiBonusFullHouse.text=System.Convert.ToString((Tiga*10+bns));
                    }
                    Tambah1();
                    int Abonus=Int32.Parse(lbABonus);
                    int EmpatAksi=Int32.Parse(BetEmpat.text);
                    lbABonus=System.Convert.ToString(Abonus+EmpatAksi);
                    Bonus();                    
                    // Kartu7 reveals the last three slots and hands over to scanRoyalFlush3 with
                    // bKlik "1".
                    InvokeRepeating ("Kartu7" ,0f,KecepatanBukaanKartu);
                }
            }

        }
        return;
    }

    /// <summary>
    /// Sets the sprite of slot Nomer inside the current position's block of seven Kartu images. The
    /// first character of the code picks the suit array c, d, h or s, or the joker array for j.
    /// Ranks A, J, Q and K map to 1, 10, 11 and 12, and any other character is parsed as one digit,
    /// offset by modeBerapa*13. Example: posisiBerapa 1, Nomer 3, code "hK" and modeBerapa 2 set
    /// Kartu[10] to heart[38]. An unknown suit letter leaves the image unchanged, and a non-digit
    /// rank throws FormatException.
    /// </summary>
    private void TampilKartu(int Nomer, string Data) 
    {
        // Only the first two characters are read, and Substring throws for codes shorter than two
        // characters.
        string a = Data.Substring(0, 1);
        string b = Data.Substring(1, 1);
        if (a == "c")
        {
            if (b == "A") { Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa*13) + 1]; }
            else if (b == "J") { Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 10]; }
            else if (b == "Q") { Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 11]; }
            else if (b == "K") { Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 12]; }
            else { Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + int.Parse(b)]; }
        }
        else if (a == "d")
        {
            if (b == "A") { Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 1]; }
            else if (b == "J") { Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 10]; }
            else if (b == "Q") { Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 11]; }
            else if (b == "K") { Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 12]; }
            else { Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + int.Parse(b)]; }
        }
        else if (a == "h")
        {
            if (b == "A") { Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 1]; }
            else if (b == "J") { Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 10]; }
            else if (b == "Q") { Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 11]; }
            else if (b == "K") { Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 12]; }
            else { Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + int.Parse(b)]; }
        }
        else if (a == "s")
        {
            if (b == "A") { Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 1]; }
            else if (b == "J") { Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 10]; }
            else if (b == "Q") { Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 11]; }
            else if (b == "K") { Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 12]; }
            else { Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + int.Parse(b)]; }
        }
        else if (a == "j")
        {
            // Jokers have two sprites per mode, B at offset 0 and R at offset 1; any other second
            // letter leaves the image unchanged.
            if (b == "B") { Kartu[(posisiBerapa * 7) + Nomer].sprite = joker[(modeBerapa * 2) + 0]; }
            else if (b == "R") { Kartu[(posisiBerapa * 7) + Nomer].sprite = joker[(modeBerapa * 2) + 1]; }
        }        
    }

    /// <summary>
    /// Chooses the values to report, then starts masukKartuCoroutine. The jackpot code is passed on
    /// only when it is one of the nine listed combinations, and "B" otherwise. The mouse and click
    /// states are sent as "0" when all four bet boxes read "0", and as the live bMouse and bKlik
    /// otherwise.
    /// </summary>
    private void masukKartu()
    {
        string SementaraJP;
        if(lbKodeJP == "J4K" || lbKodeJP == "JSTRF" || lbKodeJP == "J5K" || lbKodeJP == "JRF"
        || lbKodeJP == "RF+4K" || lbKodeJP == "5K1J" || lbKodeJP == "5K+4K" || lbKodeJP == "STRF+4K" || lbKodeJP == "4K+4K"){
            SementaraJP=lbKodeJP;            
        }else{
            SementaraJP="B";
        }


        string SementaraMouse, SementaraKlik;
        if(BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text=="0" && BetEmpat.text == "0"){
            SementaraMouse="0";
            SementaraKlik="0";
        }else{
            SementaraMouse=bMouse;
            SementaraKlik=bKlik;
        }
        StartCoroutine(masukKartuCoroutine(SementaraMouse,SementaraKlik,SementaraJP));
    }
    /// <summary>
    /// Posts the whole table state as encrypted fields to DataStatic.MasukKartu: credit, the four
    /// bets, the bonus and payout labels, the deposit without commas, the room, eData, the coin
    /// value, the multiplier and the given states. The reply and any error are ignored, and no
    /// retry is made.
    /// </summary>
    private IEnumerator masukKartuCoroutine(string Mouse, string Klik, string Jp) 
    {
        WWWForm form = new WWWForm();
        form.AddField("meja",AESEncrypt.Encrypt(System.Convert.ToString(Int32.Parse(Meja.text))));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("credit", AESEncrypt.Encrypt(AngkaCredit.text));
        form.AddField("bet1", AESEncrypt.Encrypt(BetSatu.text));
        form.AddField("bet2", AESEncrypt.Encrypt(BetDua.text));
        form.AddField("bet3", AESEncrypt.Encrypt(BetTiga.text));
        form.AddField("bet4", AESEncrypt.Encrypt(BetEmpat.text));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("bnsfull", AESEncrypt.Encrypt(NilaiBonusFullHouse.text));
        form.AddField("royalflush", AESEncrypt.Encrypt(NilaiRoyalFlush.text));
        form.AddField("akindof5", AESEncrypt.Encrypt(NilaiAKingOf5.text));
        form.AddField("strflush", AESEncrypt.Encrypt(NilaiStraightFlush.text));
        form.AddField("akindof4", AESEncrypt.Encrypt(NilaiAKingOf4.text));
        form.AddField("fullhouse", AESEncrypt.Encrypt(NilaiFullHouse.text));
        form.AddField("flush", AESEncrypt.Encrypt(NilaiFlush.text));
        form.AddField("straight", AESEncrypt.Encrypt(NilaiStraight.text));
        form.AddField("akindof3", AESEncrypt.Encrypt(NilaiAKingOf3.text));
        form.AddField("pair2", AESEncrypt.Encrypt(NilaiPair2.text));
        form.AddField("acepair", AESEncrypt.Encrypt(NilaiAcePair.text));
        form.AddField("deposit", AESEncrypt.Encrypt(Deposit.text.Replace(",", "")));
        form.AddField("play", AESEncrypt.Encrypt(Room.text));
        form.AddField("data", AESEncrypt.Encrypt(eData));
        form.AddField("mouse", AESEncrypt.Encrypt(Mouse));
        form.AddField("klik", AESEncrypt.Encrypt(Klik));
        form.AddField("coin", AESEncrypt.Encrypt(bPlay));
        form.AddField("kali", AESEncrypt.Encrypt(lbKali));
        // The seven strings lSatu to lTujuh are joined with no separator into one field.
        form.AddField("bet", AESEncrypt.Encrypt(lSatu+lDua+lTiga+lEmpat+lLima+lEnam+lTujuh));
        form.AddField("jp", AESEncrypt.Encrypt(Jp));
        WWW www = new WWW(DataStatic.MasukKartu, form);
        yield return www;
    }

    /// <summary>
    /// Stops the card flash and shows the same fixed popup in both branches. With credit "0" it
    /// goes straight to LogoutCoroutine; otherwise it converts credit at the multiplier and passes
    /// the result to KeluarCoroutine.
    /// </summary>
    private void masukExt()
    {
        if (AngkaCredit.text == "0")
        {
            KartuFlashStop();
            PeringatanPlay.instance.PopupText("2 JAM TELAH BERLALU\nGAME DITUTUP OTOMATIS\nSILAHKAN LOGIN ULANG");
            StartCoroutine(LogoutCoroutine());
        }
        else
        {
            KartuFlashStop();
            PeringatanPlay.instance.PopupText("2 JAM TELAH BERLALU\nGAME DITUTUP OTOMATIS\nSILAHKAN LOGIN ULANG");
            kredit = Int32.Parse(AngkaCredit.text);
            Kali = Int32.Parse(lbKali);
            int sementara = kredit*Kali;
            // Subtracting the remainder rounds down to a whole hundred: credit 37 at multiplier 10
            // gives 370, and 300 is sent.
            hasil = sementara - (sementara % 100);
            StartCoroutine(KeluarCoroutine(hasil));
        }        
    }

    /// <summary>
    /// First-stage reveal, run every KecepatanBukaanKartu seconds by InvokeRepeating, with each
    /// call advancing PosisiKartu by one. Step 1 shows the labels and locks the table and game
    /// buttons. Steps 2 to 4 show slot 1 face up, slot 2 face down and slot 3 face up, and step 5
    /// moves bMouse to "1" and reports the hand. Step 6 cancels the repeat, re-enables the buttons
    /// and resets the counter.
    /// </summary>
    private void Kartu123() 
    {
        PosisiKartu++;
        if (PosisiKartu == 1) 
        {
            // If a step throws, its catch keeps PosisiKartu on that step, so the next tick moves
            // on to the following step instead of repeating it; every reveal method below works
            // the same way.
            try
            {
                eN.gameObject.SetActive(true);
                Je.gameObject.SetActive(true);
                eX.gameObject.SetActive(true);
                Dua.gameObject.SetActive(true);
                TombolMeja.interactable=false;
                TombolGames.interactable=false;
                Pilihan=false;
                BackgroundAktif();
            }
            catch (Exception)
            {
                PosisiKartu=1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {                                           
                TampilKartu(1, bSatu);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                // Slot 2 receives the face-down sprite for the current mode; Kartu7 and
                // KartuKanan56724 later give it its face from bDua.
                Kartu[(posisiBerapa * 7) + 2].sprite = tutup[modeBerapa];
                MusicManager.instance.SoundKartuBuka();
            } 
            catch (Exception)
            {
                PosisiKartu=3;
            }
        }
        else if (PosisiKartu == 4) 
        {
            try
            {                               
                TampilKartu(3, bTiga);
                MusicManager.instance.SoundKartuBuka();
            } 
            catch (Exception)
            {
                PosisiKartu=4;
            }
        }
        else if (PosisiKartu == 5)
        { 
            try
            {   
                // bMouse becomes "1" before masukKartu runs, so the reported state is already the
                // next stage unless all four bets are zero.
                bMouse = "1";
                masukKartu();                
            }
            catch (Exception)
            {
                PosisiKartu=5;
            }
        }
        else if (PosisiKartu == 6)
        {     
            try
            {       
                CancelInvoke("Kartu123");
                timer=0;      
                // Collect is offered only while credit is not "0"; deal is always re-enabled.
                if (AngkaCredit.text != "0") { TombolBetCollect.interactable=true; }
                TombolDeal.interactable=true;
                PosisiKartu=0;
            }
            catch (Exception)
            {
                PosisiKartu=6;
            }
        }
    }

    /// <summary>
    /// Second-stage reveal: slot 4 face down, then slot 5 face up. It then stops, sets bMouse to
    /// "2" and restores the buttons as Kartu123 does.
    /// </summary>
    private void Kartu45() 
    {
        PosisiKartu++;
        if (PosisiKartu == 1)
        {
            try
            {
                Kartu[(posisiBerapa * 7) + 4].sprite = tutup[modeBerapa];
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {                                           
                TampilKartu(5, bLima);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=2;
            }
        }
        else if (PosisiKartu == 3)
        {  
            try
            {    
                CancelInvoke("Kartu45");
                bMouse="2";
                timer=0;
                if (AngkaCredit.text != "0") { TombolBetCollect.interactable=true; }
                TombolDeal.interactable=true;
                PosisiKartu=0;
            }
            catch (Exception)
            {
                PosisiKartu=3;
            }
        }
    }  

    /// <summary>
    /// Third-stage reveal: slot 6 face up, then it stops and sets bMouse to "3".
    /// </summary>
    private void Kartu6() 
    {
        PosisiKartu++;
        if (PosisiKartu == 1)
        {
            try
            {                                           
                TampilKartu(6, bEnam);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                CancelInvoke("Kartu6");
                bMouse="3";
                timer=0;
                if (AngkaCredit.text != "0") { TombolBetCollect.interactable=true; }
                TombolDeal.interactable=true;
                PosisiKartu=0;
            }
            catch (Exception)
            {
                PosisiKartu=2;
            }
        }
    }

    /// <summary>
    /// Final-stage reveal: slot 7 first, then slots 2 and 4 turned face up from bDua and bEmpat. On
    /// the fourth tick it stops, switches to bKlik "1" with bMouse "7", sets eScan, and calls
    /// scanRoyalFlush3.
    /// </summary>
    private void Kartu7() 
    {
        PosisiKartu++;
        if (PosisiKartu == 1)
        {
            try
            {                                           
                TampilKartu(7, bTujuh);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {                                           
                TampilKartu(2, bDua);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {                                           
                TampilKartu(4, bEmpat);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=3;
            }
        }
        else if (PosisiKartu == 4) 
        {
            try
            {            
                CancelInvoke("Kartu7");
                bKlik="1";
                bMouse="7";
                eScan="1";
                PosisiKartu=0;
                scanRoyalFlush3();
            }
            catch (Exception)
            {
                // A failure on this step also resets the counter to zero, so the next reveal
                // sequence starts from step one.
                PosisiKartu=0;
            }
        }
    }

    /// <summary>
    /// Started from deal() at stage "1", it reveals everything still hidden in one run. Slot 4 goes
    /// face down, slots 5, 6 and 7 face up, and then slots 2 and 4 face up. Finally it switches to
    /// bKlik "1" and calls scanRoyalFlush3, leaving bMouse at "1" rather than "7" as Kartu7 does.
    /// </summary>
    private void KartuKanan56724() 
    {
        PosisiKartu++;
        if (PosisiKartu == 1)
        {
            try
            {
                Kartu[(posisiBerapa * 7) + 4].sprite = tutup[modeBerapa];
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {                                           
                TampilKartu(5, bLima);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {                                           
                TampilKartu(6, bEnam);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {                                           
                TampilKartu(7, bTujuh);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=4;
            }
        }
        else if (PosisiKartu == 5)
        {
            try
            {                                           
                TampilKartu(2, bDua);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=5;
            }
        }
        else if (PosisiKartu == 6)
        {
            try
            {                                           
                // Slot 4 was given the face-down sprite on step 1 and now receives its face from
                // bEmpat.
                TampilKartu(4, bEmpat);
                MusicManager.instance.SoundKartuBuka();
            }
            catch (Exception)
            {
                PosisiKartu=6;
            }
        }
        else if (PosisiKartu == 7) 
        {
            try
            {
                CancelInvoke("KartuKanan56724");
                bKlik="1";
                bMouse="1";
                eScan="1";
                PosisiKartu=0;
                scanRoyalFlush3();
            }
            catch (Exception)
            {
                PosisiKartu=0;
            }
        }
    }  
}
