/*
 * Runs the main menu and table screen of a card game. Start shows the user and deposit from
 * DataGlobal, then chains CekTanggal into AwalMain: the date reply is read first, then the table
 * request either deals fresh cards or restores a saved table from a '>'-separated packet. Update
 * drives three things each frame: a waitTime timer that calls masukExt, a scrolling announcement
 * ticker that fetches new text each time the old text leaves the view, and an interpolationPeriod
 * timer that starts the port check and, when flagged, the deposit check. Requests send
 * AES-encrypted form fields, and replies are decrypted before they are split.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using DG.Tweening;

public partial class MenuPanel : MonoBehaviour
{

    [SerializeField]
    Button TombolOption;
    [SerializeField]
    Button TombolSetting;
    [SerializeField]
    Button TombolChangePassword;
    private int NilaiDeposit, NilaiCredit, gantian5, gantian6, gantian7, gantian8;
    private int PlayRoom;
    private int kredit, deposit;
    private int Kali, bet01, bet02, bet03, bet04;
    private int AcakKartuBigSmall, Acak, KirimanDeposit, Hitung, DepositTotalAwal;
    private int hasil;
    public bool FlashAktifOrNot;

    public string lSatu, lDua, lTiga, lEmpat, lLima, lEnam, lTujuh;

    private string[] ptgKartu, KartuBigSmallDraw, KartuDrawSmallBig;
    [SerializeField]
    private SpriteRenderer[] Kartu;
    public Sprite[] club, diamond, heart, spade;
    public Sprite[] tutup;
    public Sprite[] joker;
    [SerializeField]
    private int posisiBerapa;
    public int modeBerapa;
    public Button TombolColok, TombolCoinIn;
    [SerializeField]
    Button TombolCoinOut;
    public Button TombolGames;
    [SerializeField]
    Button TombolBank, TombolMeja, TombolChat, TombolExit;
    [SerializeField]
    Button TombolGantung, TombolBigSmall;
    [SerializeField]
    Button TombolBetCollect, TombolDeal;
    [SerializeField]
    Button TombolBigSmallExit, TombolBigSmallBig, TombolBigSmallSmall, TombolBigSmallCollect;
    public TextMeshProUGUI Username, Deposit, Meja, Room;

    [SerializeField]
    GameObject BackgroundRoyalFlush, Background5ofAKing, BackgroundSTRFlush, Background4ofAKing, BackgroundFullHouse, BackgroundFlush, BackgroundStraight, Background3ofAKing, Background2Pairs;
    public GameObject BackgroundLogo;
    public GameObject BackgroundLogo2;
    public TextMeshProUGUI Full, AngkaFull, Credit, AngkaCredit, Bet, BetRoom, BetSatu, BetDua, BetTiga, BetEmpat;
    public TextMeshProUGUI NilaiBonusRoyalFlush, NilaiBonus5ofAKing, NilaiBonusStraightFlush, NilaiBonus4ofAKing, NilaiBonusFullHouse, NilaiBonus;

    public TextMeshProUGUI eN, Je, eX, Dua, RoyalFlush, AKingOf5, StraightFlush, AKingOf4, FullHouse, Flush, Straight, AKingOf3, Pair2, GarisMiring2P, AcePair, NilaiRoyalFlush, NilaiAKingOf5, NilaiStraightFlush, NilaiAKingOf4, NilaiFullHouse, NilaiFlush, NilaiStraight, NilaiAKingOf3, NilaiPair2, NilaiAcePair;

    [SerializeField]
    private Image BackgroundLogoJP;
    [SerializeField]
    private Sprite[] BackgroundLogoJPSprites;
    [SerializeField]
    private Image BackgroundHasilBigSmall;
    [SerializeField]
    private Sprite[] BackgroundHasilBigSmallSprites;

    [SerializeField]
    GameObject PesanPertamaCanvas;
    [SerializeField]
    TextMeshProUGUI PesanPertamaText;

    [SerializeField]
    GameObject ChatCanvas;
    [SerializeField]
    TextMeshProUGUI Chatting;

    [SerializeField]
    private GameObject loading;

    #region port

    string Port, Sekarang, Kemarin;
    const float refreshRate = 3f;
    /// <summary>
    /// Static handle set in Awake. If more than one MenuPanel wakes, the last one to wake wins.
    /// </summary>
    public static MenuPanel instance;
    int PosisiKartu, PosisiKartuFlash;
    #endregion port

    #region campaign

    [SerializeField]
    private TextMeshProUGUI TextBerjalan;
    private TextMeshProUGUI m_cloneTextObject;
    private RectTransform m_textRectTransform;
    int tempWinner;
    bool okToScroll;
    /// <summary>
    /// Preferred width of the current announcement. Update uses it to tell when the whole text has
    /// scrolled past.
    /// </summary>
    float lebar;
    /// <summary>
    /// Holds the negated x offset of the ticker. It starts at -326, so the text begins at x = 326.
    /// </summary>
    float scrollPosition;
    Vector3 startPosition;
    #endregion campaign    

    #region klik tombol

    public GameObject ButtonMenuAwal, ButtonMenuPlay;
    float timer;

    #endregion klik tombol

    private void Awake()
    {
        // Awake runs before any Start, so other components can use MenuPanel.instance in their own
        // Start.
        instance = this;
    }
    void Start()
    {
        // Forces the camera aspect to ratioWidth / ratioHeight, whatever the device screen is.
        Camera.main.aspect = ratioWidth / ratioHeight;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Username.text = DataGlobal.instance.Username;
        // Zero is handled apart because the "#,#" format turns 0 into an empty string. For
        // example, 1234567 formats as "1,234,567" with the culture's separator.
        if (DataGlobal.instance.Deposit == "0")
        {
            Deposit.text = "0";
        }
        else
        {
            Deposit.text = string.Format("{0:#,#}", int.Parse(DataGlobal.instance.Deposit));
        }
        Port = DataGlobal.instance.Port;

        // CekTanggal starts AwalMain when it finishes, so the table loads only after the dates are
        // set.
        StartCoroutine(CekTanggal());

        #region Text Scrolling

        m_textRectTransform = TextBerjalan.GetComponent<RectTransform>();

        startPosition = m_textRectTransform.position;
        scrollPosition = 326f;
        // Update places the text at x = -scrollPosition, so the start value puts the text 326
        // units to the right.
        scrollPosition *= -1;
        UpdateAnnouncement();
        #endregion Text Scrolling
    }
    private void UpdateAnnouncement()
    {
        StartCoroutine(getAnnouncement());
    }

    IEnumerator getAnnouncement()
    {
        // Stops Update from moving or showing the ticker while the request is in flight.
        okToScroll = false;

        WWWForm form = new WWWForm();
        // Sends back the announcement and winner ids from the last reply. Both are replaced from
        // the next reply, so each request carries the latest pair.
        form.AddField("NoPeng", AESEncrypt.Encrypt(tempPengumuman.ToString()));
        form.AddField("NoWin", AESEncrypt.Encrypt(tempWinner.ToString()));
        WWW www = new WWW(DataStatic.Pengumuman, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // The old text scrolls again, and the next pass asks once more.
            okToScroll = true;
            yield break;
        }

        // The reply must have at least three '#' parts: announcement id, winner id and text.
        // int.Parse throws if either id is not numeric.
        string[] Packets = AESEncrypt.Decrypt(www.text).Split('#');
        tempPengumuman = int.Parse(Packets[0]);
        tempWinner = int.Parse(Packets[1]);
        TextBerjalan.text = Packets[2];

        // Win sounds play only when MusicWin is false. The checks run in order, so text holding
        // both " get STRM " and "RF" plays only the first sound.
        if (!DataGlobal.instance.MusicWin)
        {
            if (TextBerjalan.text.Contains(" get STRM "))
            {
                DataGlobal.instance.SoundWinStrf(false);
            }
            else if (TextBerjalan.text.Contains("5K"))
            {
                DataGlobal.instance.SoundWin5k(false);
            }
            else if (TextBerjalan.text.Contains("RF"))
            {
                DataGlobal.instance.SoundWinRf(false);
            }
        }

        // Measured after the new text is assigned, so the width matches what will scroll.
        lebar = TextBerjalan.preferredWidth;

        okToScroll = true;
    }

    void Update()
    {
        timer += Time.deltaTime;

        // Once timer passes waitTime it resets to zero and calls masukExt, so any overshoot is
        // dropped.
        if (timer > waitTime)
        {
            timer = 0f;
            masukExt();
        }


        if (okToScroll)
        {
            // Activate the text object when we need it.
            if (!TextBerjalan.gameObject.active)
            {
                TextBerjalan.gameObject.SetActive(true);
            }

            // Set the position of the new text object.
            m_textRectTransform.localPosition = new Vector3(-scrollPosition, 152f, startPosition.z);

            // Increment the scroll position variable by the specific amount of pixels and the time that has passed since last update call.
            scrollPosition += scrollSpeed * 10 * Time.deltaTime;

            // Check if the text object has moved entirely off screen to the left.
            if (scrollPosition > lebar + 326)
            {
                // Matches the condition in getAnnouncement, so only a sound the ticker could have
                // started is stopped.
                if (!DataGlobal.instance.MusicWin)
                {
                    DataGlobal.instance.StopSound();
                }

                // Set the previous object position back to starting line.
                scrollPosition = -326;

                // De-activate the previous text object.
                TextBerjalan.gameObject.SetActive(false);

                // StartCoroutine runs getAnnouncement up to its first yield at once, which sets
                // okToScroll to false before this frame ends. With lebar 500, the reset happens
                // once scrollPosition passes 826.
                UpdateAnnouncement();

            }
        }
        #region ngecek jalur


        time += Time.deltaTime;
        if (time >= interpolationPeriod)
        {
            // Subtracting the period instead of zeroing keeps the leftover time, so the checks
            // stay on a steady interval.
            time -= interpolationPeriod;
            StartCoroutine(CekPortCoroutine());
            if (CekKirimanDeposit)
            {
                // The flag is cleared before the coroutine starts, so each time it is set only one
                // deposit check runs.
                CekKirimanDeposit = false;
                StartCoroutine(CekDepositCoroutine());
            }
        }
        #endregion ngecek jalur
    }
    #region flashing
    /// <summary>
    /// Cancels the repeating KartuFlash, resets the flash and sets FlashAktifOrNot to true so
    /// KartuFlashStart can run again. FormMain is cleared even when no flash was running.
    /// </summary>
    public void KartuFlashStop()
    {
        if (IsInvoking("KartuFlash"))
        {
            CancelInvoke("KartuFlash");
            ResetFlash();
            FlashAktifOrNot = true;
        }
        FormMain = false;
    }
    /// <summary>
    /// Hides the first-message canvas. It starts the flash only when KartuFlash isn't already
    /// repeating and FlashAktifOrNot is true, from card position 0, with the first call after one
    /// second.
    /// </summary>
    public void KartuFlashStart()
    {
        if (PesanPertamaCanvas.active)
        {
            PesanPertamaCanvas.SetActive(false);
        }
        if (!IsInvoking("KartuFlash") && FlashAktifOrNot)
        {
            PosisiKartuFlash = 0;
            InvokeRepeating("KartuFlash", 1f, KecepatanBukaanKartuFlash);
            FlashAktifOrNot = true;
        }
        FormMain = true;
    }
    #endregion flashing

    public IEnumerator CekTanggal()
    {
        WWW www = new WWW(DataStatic.CekTanggal);
        yield return www;
        string[] cektanggal = AESEncrypt.Decrypt(www.text).Split('>');
        // Part 0 is read like yyyy-MM-dd (year at 0, month at 5, day at 8), and part 1 like a
        // compact yyyyMMdd. Both become "dd-MM-yyyy".
        Sekarang = cektanggal[0].Substring(8, 2) + "-" + cektanggal[0].Substring(5, 2) + "-" + cektanggal[0].Substring(0, 4);
        Kemarin = cektanggal[1].Substring(6, 2) + "-" + cektanggal[1].Substring(4, 2) + "-" + cektanggal[1].Substring(0, 4);

        yield return null;
        StartCoroutine(AwalMain());
    }
    public IEnumerator AwalMain()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        WWW www = new WWW(DataStatic.AwalMain, form);
        yield return www;

        // The raw reply is compared before decryption. The literal "null" means there is no saved
        // table, so fresh cards are dealt.
        if (www.text == "null")
        {
            AwalKartu();
        }
        else
        {
            DataGlobal.instance.MusicWin = false;
            DataGlobal.instance.StopSound();

            string[] acak = AESEncrypt.Decrypt(www.text).Split('>');

            // Pads the table number to three digits: 7 becomes "007", 42 becomes "042", and 150
            // stays "150".
            if (int.Parse(acak[0]) < 10)
            {
                Meja.text = "00" + acak[0];
            }
            else if (int.Parse(acak[0]) > 9 && int.Parse(acak[0]) < 100)
            {
                Meja.text = "0" + acak[0];
            }
            else
            {
                Meja.text = acak[0];
            }

            // The decrypted packet must hold at least 31 '>' fields. Index 1–2 are full and
            // credit, 3–6 the four bets, 7–11 bonus values, 12–21 payout values, 22 deposit, 23
            // room, and 24–30 card and state strings.
            AngkaFull.text = acak[1];
            AngkaCredit.text = acak[2];

            BetSatu.text = acak[3];
            BetDua.text = acak[4];
            BetTiga.text = acak[5];
            BetEmpat.text = acak[6];

            NilaiBonusRoyalFlush.text = acak[7];
            NilaiBonus5ofAKing.text = acak[8];
            NilaiBonusStraightFlush.text = acak[9];
            NilaiBonus4ofAKing.text = acak[10];
            NilaiBonusFullHouse.text = acak[11];

            NilaiRoyalFlush.text = acak[12];
            NilaiAKingOf5.text = acak[13];
            NilaiStraightFlush.text = acak[14];
            NilaiAKingOf4.text = acak[15];
            NilaiFullHouse.text = acak[16];
            NilaiFlush.text = acak[17];
            NilaiStraight.text = acak[18];
            NilaiAKingOf3.text = acak[19];
            NilaiPair2.text = acak[20];
            NilaiAcePair.text = acak[21];

            // Same zero special case as in Start, because "#,#" prints nothing for 0.
            if (acak[22] == "0")
            {
                Deposit.text = "0";
            }
            else
            {
                Deposit.text = string.Format("{0:#,#}", int.Parse(acak[22]));
            }

            Room.text = acak[23];

            // eData must be set before lanjutBacaKartuLagi runs, because that method cuts the
            // cards out of it.
            eData = acak[24];
            bMouse = acak[25];
            bKlik = acak[26];
            bPlay = acak[27];
            lbKali = acak[28];
            // The multiplier label is only shown when it is not 1; 10 and 20 are spelled with spaces
            // as "x 1 0" and "x 2 0".
            if (acak[28] != "1")
            {
                if (acak[28] == "20")
                {
                    BetRoom.text = "x 2 0";
                }
                else if (acak[28] == "10")
                {
                    BetRoom.text = "x 1 0";
                }
                else
                {
                    BetRoom.text = "x " + acak[28];
                }
                BetRoom.gameObject.SetActive(true);
            }

            eBet = acak[29];
            lbKodeJP = acak[30];

            // Called only on the restore path; the "null" path calls AwalKartu instead.
            lanjutBacaKartuLagi();
        }
        yield return null;
    }
    private void lanjutBacaKartuLagi()
    {
        // showing runs before the logo is hidden and the card strings are read.
        showing();
        BackgroundLogo.gameObject.SetActive(false);
        // Reads seven 2-character codes at offsets 0, 2, …, 12, so eData needs at least 14
        // characters or Substring throws.
        bSatu = eData.Substring(0, 2);
        bDua = eData.Substring(2, 2);
        bTiga = eData.Substring(4, 2);
        bEmpat = eData.Substring(6, 2);
        bLima = eData.Substring(8, 2);
        bEnam = eData.Substring(10, 2);
        bTujuh = eData.Substring(12, 2);
        // The same string is also split on spaces. Exactly four pieces go to
        // scanKembarlanjutBacaKartuLagi, and any other count goes to lanjutBacaKartuLagi2.
        ptgKartu = eData.Split(' ');
        // The Colok and TutupColok strings are cleared before branching, so values from an earlier
        // hand don't carry into the restored one.
        Colok1 = "";
        Colok2 = "";
        Colok3 = "";
        TutupColok1 = "";
        TutupColok2 = "";
        TutupColok3 = "";

        if (ptgKartu.Length == 4)
        {
            scanKembarlanjutBacaKartuLagi();
        }
        else
        {
            lanjutBacaKartuLagi2();
        }
    }
}
