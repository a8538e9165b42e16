/*
 * Covers the lobby and the table seat. That means listing a room's tables with their players and
 * history, refusing seats that are taken or not allowed, and opening a table's history detail. It
 * also covers restoring a half-played round after a new login, moving money between deposit and
 * credit, the scrolling text, the idle card blinking and the two-hour automatic close. Duduk seats
 * the player and returns the table number, optionally with the hand to deal, and Kiriman queues
 * later hands. Lobby rows are matched to tables by three-digit text, and cards are read as sprite
 * names.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Permainan;

/// <summary>The lobby, a table's history, sitting and restoring, coins, and what runs at the table meanwhile.</summary>
public class LobiTests : Ujian
{
    /// <summary>
    /// Kalah is a hand the x20 history later records with a win of 0. DuaJam is the exact popup
    /// text after the automatic close.
    /// </summary>
    const string Kalah = "c2d5h9sJc4d7h3";
    const string DuaJam = "2 JAM TELAH BERLALU\nGAME DITUTUP OTOMATIS\nSILAHKAN LOGIN ULANG";

    /// <summary>
    /// Finds, among the five TableDetail rows, the one whose number matches the table, so table 7
    /// matches "007". First throws when no row shows that table, which fails the test.
    /// </summary>
    static string Baris(int meja) =>
        Enumerable.Range(1, 5).Select(i => "TableDetail#" + i).First(b => Teks(b + ".meja") == meja.ToString("000"));

    /// <summary>
    /// Unlike the login steps in the other test classes, no wait follows the click.
    /// </summary>
    static void LoginUlang(string nama) =>
        Jalankan("type LoginScript.username " + nama, "type LoginScript.password RAHASIA", "click LoginScript.Login");

    /// <summary>
    /// Closes the first-login message before opening the table list, then picks the room by
    /// selecting option 1 of its entry.
    /// </summary>
    static void Lobi(string room) => Jalankan("close MenuPanel.PesanPertamaCanvas", "open AllTable", "select AllTable." + room + " 1");

    /// <summary>
    /// Cards 1 to 7 joined with commas; an empty slot joins as nothing, as in "club 3,tutup 0,heart
    /// 8,,,,".
    /// </summary>
    static string Kartu17() => string.Join(",", Enumerable.Range(1, 7).Select(Kartu));

    /// <summary>
    /// Returns the text component itself, so a test can take it before a long wait and read it
    /// afterwards.
    /// </summary>
    static TextMeshProUGUI Popup() => Layar.Cari("PeringatanPlay.pesan").GetComponent<TextMeshProUGUI>();

    [Fact]
    public void Lobi_menampilkan_meja_dan_menolak_duduk()
    {
        string a = Masuk(10000);
        int mejaA = Duduk("Room2000c");
        string b = Masuk(30000);
        // Opening the lobby with the connection cut ends on the connection popup, without leaving
        // the loading screen up.
        Putus("close MenuPanel.PesanPertamaCanvas", "open AllTable", "select AllTable.Room1000c 1");
        Assert.Equal("KONEKSI GAGAL\nSILAHKAN COBA LAGI", Popup().text);
        Assert.False(Tampil("Loading"));
        Lobi("Room1000c");
        Jalankan("select AllTable.Room2000c 1");
        var baris = Enumerable.Range(1, 5).Select(i => "TableDetail#" + i).ToList();
        // Room2000c's five rows hold tables 6 to 10. Every row's royal-flush and four-of-a-kind
        // counters parse as integers.
        Assert.Equal(new[] { "006", "007", "008", "009", "010" }, baris.Select(r => Teks(r + ".meja")));
        Assert.Equal(a, Teks(Baris(mejaA) + ".username"));
        Assert.All(baris, r => Assert.True(int.TryParse(Teks(r + ".royalflush"), out _) && int.TryParse(Teks(r + ".fourking"), out _)));
        // A table with no rounds shows its history as 22 slots of " /" plus a trailing space.
        // Clicking that history opens no detail window.
        string kosong = string.Concat(Enumerable.Repeat(" /", 22)) + " ";
        Jalankan("click " + baris.First(r => Teks(r + ".history") == kosong) + ".SelectHistory");
        Assert.False(Tampil("HistoryDetail.WindowToActivate"));

        Putus("click TableDetail#5.SelectMeja");
        Assert.Equal("KONEKSI GAGAL\nSILAHKAN COBA LAGI", Popup().text);
        // A table already held by another player is refused by number.
        Jalankan("click " + Baris(mejaA) + ".SelectMeja");
        Assert.Equal("MEJA " + mejaA + " SEDANG DIPAKAI\nSILAHKAN PILIH MEJA LAIN", Teks("PeringatanPlay.pesan"));
        Jalankan("close AllTable");
        // After sitting at Roomx2 and pressing, the player holds credit, and a seat at another
        // table is refused until the credit is 0.
        Duduk("Roomx2");
        Jalankan("press", "release");
        Lobi("Room2000c");
        Jalankan("click TableDetail#1.SelectMeja");
        Assert.Equal("TIDAK BISA MASUK MEJA\nSILAHKAN 0 KREDIT TERLEBIH DAHULU", Teks("PeringatanPlay.pesan"));

        // A player with no deposit is refused a seat for lack of deposit.
        Masuk(0);
        Lobi("Room2000c");
        Jalankan("click TableDetail#2.SelectMeja");
        Assert.Equal("DEPOSIT TIDAK CUKUP\nSILAHKAN ISI DEPOSIT TERLEBIH DAHULU", Teks("PeringatanPlay.pesan"));
    }

    [Fact]
    public void Histori_meja_x20_membuka_ronde_terbaru_dan_ronde_lain()
    {
        string nama = Masuk(200000);
        // The first round is dealt Kalah and the second the queued four kings with a joker. The
        // long wait lets the second round settle.
        int meja = Duduk("Roomx20", Kalah);
        Kiriman(meja, "sKhKdKcKjBc2d5", "5K+4K");
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 5",
            "click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 70");
        // The win the history should hold is 20 times the credit the screen shows after both
        // rounds.
        int menang = int.Parse(Teks("MenuPanel.AngkaCredit")) * 20;
        Lobi("Roomx20");
        // The lobby history lists the newest round first: the five kings in black, then the lost
        // round as X.
        Assert.StartsWith(" <color=black>5KM¹</color> X¹ ", Teks(Baris(meja) + ".history"));

        // Opening the history twice still leaves 22 active entries, so reopening does not add
        // another 22.
        for (int buka = 1; buka <= 2; buka++)
        {
            Jalankan("click " + Baris(meja) + ".SelectHistory");
            Assert.True(Tampil("HistoryDetail.WindowToActivate"));
            Assert.Equal(22, Engine.Objects.Count(g => g.name == "TableHistory(Clone)" && g.activeInHierarchy));
        }
        Assert.Equal("<color=black>5KM¹</color>", Teks("TableHistory#1.text"));
        Assert.Equal("X¹", Teks("TableHistory#2.text"));
        // Slot 22 is empty, shown as "/", and its button is disabled.
        Assert.Equal("/", Teks("TableHistory#22.text"));
        Assert.False(Layar.Cari("TableHistory#22").GetComponent<Button>().enabled);

        string[] bulan = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        DateTime kini = DateTime.Now;
        // The date is built as dd, an English three-letter month and the year. The time must match
        // hh:mm:ss.
        Assert.Equal(meja.ToString("000") + "|5000c x20|" + nama + "|" + menang + "|x20|" + kini.ToString("dd") + " " + bulan[kini.Month - 1] + " " + kini.Year,
            string.Join("|", new[] { "meja", "room", "username", "win", "kali", "tanggal" }.Select(f => Teks("HistoryDetail." + f))));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Teks("HistoryDetail.waktu"));
        // Cards keep their dealt order. Only cards 6 and 7, outside the five kings, are tinted
        // away from white.
        Assert.Equal("spade 12,heart 12,diamond 12,club 12,joker 0,club 2,diamond 5", Histori());
        Assert.Equal(new[] { false, false, false, false, false, true, true },
            Enumerable.Range(1, 7).Select(i => Layar.Cari("HistoryDetail.kartu" + i).GetComponent<Image>().color != Color.white));

        // Entry 2 loads the earlier lost round, Kalah, with a win of 0. Its "sJ" shows as "spade
        // 10" because J sits at index 10 of the sprite order.
        Jalankan("click TableHistory#2.ButtonClickedFunction");
        Assert.Equal("club 2,diamond 5,heart 9,spade 10,club 4,diamond 7,heart 3", Histori());
        Assert.Equal("0", Teks("HistoryDetail.win"));
    }

    static string Histori() =>
        string.Join(",", Enumerable.Range(1, 7).Select(i => Layar.Cari("HistoryDetail.kartu" + i).GetComponent<Image>().sprite.name));

    [Fact]
    public void Duduk_menampilkan_meja_dan_login_ulang_memulihkan_permainan()
    {
        string nama = Masuk(400000);
        Duduk("Roomx10");
        // The multiplier is spelled with spaces, so x10 reads "x 1 0". A coin room such as
        // Room1000c shows table and room instead, with a called rank from A to K and no multiplier
        // label.
        Assert.Equal("x 1 0", Teks("MenuPanel.BetRoom"));
        Duduk("Roomx5");
        Assert.Equal("x 5", Teks("MenuPanel.BetRoom"));
        int seribu = Duduk("Room1000c");
        Assert.Equal(seribu.ToString("000") + " 1000c", Teks("MenuPanel.Meja") + " " + Teks("MenuPanel.Room"));
        Assert.Contains(Teks("MenuPanel.AngkaFull"), "A 2 3 4 5 6 7 8 9 10 J Q K".Split(' '));
        Assert.False(Tampil("MenuPanel.BetRoom"));

        int meja = Duduk("Roomx20", Kalah);
        Kiriman(meja, "c3d6h8sQc5d9h4", "5K1J");
        // One round at Roomx20 is lost and a second bet placed, then a new login is made
        // mid-round.
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 5", "click MenuPanel.bet", "wait 2");
        Buka();
        LoginUlang(nama);
        // The restore brings back table, room, credit 10000, the 5000 bet and a deposit of 0.
        // Cards 1 and 3 of the queued hand are shown, card 2 closed and the rest empty.
        Assert.Equal(meja.ToString("000") + " 5000c x20 10000 5000 0", string.Join(" ",
            new[] { "Meja", "Room", "AngkaCredit", "BetSatu", "Deposit" }.Select(f => Teks("MenuPanel." + f))));
        Assert.Equal("club 3,tutup 0,heart 8,,,,", Kartu17());
        Assert.True(Tampil("MenuPanel.BetRoom"));
        Assert.Equal("x 2 0", Teks("MenuPanel.BetRoom"));
        Assert.Equal("5K1J", Nilai<string>("lbKodeJP"));
    }

    [Fact]
    public void Coin_masuk_dan_keluar_mengikuti_kali_room()
    {
        string nama = Masuk(65000);
        Jalankan("close AllTable");
        Duduk("Roomx2");
        // Pressing moves 60,000 of the 65,000 deposit in, and it shows as 30000 credit.
        Jalankan("press", "release");
        Assert.Equal("5,000 30000", Teks("MenuPanel.Deposit") + " " + Teks("MenuPanel.AngkaCredit"));
        Jalankan("click MenuPanel.bet", "wait 2");
        // Coin out starts with the connection cut, yet after four seconds the deposit is 45,000
        // and the credit 5000. That is 40,000 back in the deposit, and a new login shows the same
        // amount.
        Putus("click MenuPanel.coinOut");
        Jalankan("wait 4");
        Assert.Equal("45,000 5000", Teks("MenuPanel.Deposit") + " " + Teks("MenuPanel.AngkaCredit"));
        Buka();
        LoginUlang(nama);
        Assert.Equal("45,000", Teks("MenuPanel.Deposit"));

        string kecil = Masuk(1000);
        Duduk("Room1000c", Kalah);
        // With the press cut off, the wait still ends with the whole 1000 as credit and a deposit
        // of 0.
        Putus("press", "release");
        Jalankan("wait 4");
        Assert.Equal("0 1000", Teks("MenuPanel.Deposit") + " " + Teks("MenuPanel.AngkaCredit"));
        Buka();
        LoginUlang(kecil);
        Assert.Equal("0", Teks("MenuPanel.Deposit"));
        // Losing that one bet leaves 0 credit, and TombolGantung stays off.
        Jalankan("click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 5");
        Assert.Equal("0", Teks("MenuPanel.AngkaCredit"));
        Assert.False(Aktif("MenuPanel.TombolGantung"));
    }

    [Fact]
    public void Teks_berjalan_menang_besar_lalu_tutup_otomatis_mengembalikan_kredit()
    {
        string nama = Masuk(20000);
        // A royal flush at Roomx2, given a long wait to settle.
        int meja = Duduk("Roomx2", "cAcKcQcJc0d2h3");
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 70");
        string menang = nama + " on table " + meja.ToString("000") + " (5000c x2) at ";
        var terlihat = new HashSet<string>();
        // Polls the ticker every 2 seconds for at most 300 turns, keeping distinct texts until
        // three match. Since && binds before ||, a match is either this player's win line for this
        // table containing " get RF", or one of the two fixed messages.
        for (int i = 0; i < 300 && terlihat.Count(t => t.StartsWith(menang) && t.Contains(" get RF") || t.StartsWith("SELAMAT DATANG DI") || t.StartsWith("SILAHKAN HUBUNGI")) < 3; i++)
        {
            Jalankan("wait 2");
            terlihat.Add(Teks("MenuPanel.TextBerjalan"));
        }
        Assert.Contains("SELAMAT DATANG DI MEJA 7 KARTU", terlihat);
        Assert.Contains("SILAHKAN HUBUNGI OPERATOR UNTUK DEPOSIT", terlihat);
        Assert.Contains(terlihat, t => t.StartsWith(menang) && t.Contains(" get RF"));

        int kredit = int.Parse(Teks("MenuPanel.AngkaCredit"));
        Assert.True(kredit > 0);
        TextMeshProUGUI popup = Popup();
        // 7201 seconds is just past two hours. The popup taken earlier then holds the close text,
        // and the login screen is up.
        Jalankan("wait 7201");
        Assert.Equal(DuaJam, popup.text);
        Assert.True(Tampil("LoginScript"));
        LoginUlang(nama);
        // Credit goes back to the deposit doubled and cut to whole hundreds by integer division.
        // For example, 50321 gives 100642, then 1006, then 100600, shown as "100,600".
        Assert.Equal((kredit * 2 / 100 * 100).ToString("#,#"), Teks("MenuPanel.Deposit"));
        Assert.False(Tampil("MenuPanel.Meja"));
        Lobi("Roomx2");
        // After the close the player has no table, and the seat in the lobby is empty again.
        Assert.Equal("", Teks(Baris(meja) + ".username"));
    }

    [Fact]
    public void Kartu_berkedip_saat_diam_lalu_tutup_otomatis_tanpa_kredit()
    {
        Masuk(10000);
        Duduk("Room5000c");
        // Without a bet the cards blink. After 0.2 seconds the first card is a joker; a second
        // later the row is joker, closed card, the other joker.
        Jalankan("wait 0.2");
        Assert.Equal("joker 1,,,,,,", Kartu17());
        Jalankan("wait 1");
        Assert.Equal("joker 1,tutup 0,joker 0,,,,", Kartu17());

        TextMeshProUGUI popup = Popup();
        // With no credit the two-hour close still happens.
        Jalankan("wait 7201");
        Assert.Equal(DuaJam, popup.text);
        Assert.True(Tampil("LoginScript"));
    }

    [Fact]
    public void Login_kedua_di_tempat_lain_mengakhiri_sesi_pertama()
    {
        string nama = Masuk(0);
        Jalankan("wait 3.5");
        Assert.Equal(nama, Teks("MenuPanel.Username"));
        // A Login request for the same account sent from outside the game ends this session within
        // 3.5 seconds.
        Kirim("Login", ("username", nama), ("password", "RAHASIA"));
        Jalankan("wait 3.5");
        Assert.True(Tampil("LoginScript"));
    }
}
