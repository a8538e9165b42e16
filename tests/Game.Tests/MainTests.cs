/*
 * Plays rounds at a table and checks the money they move: calling a rank (colok), one or more
 * bets, the deal, the pay-out and the record the table keeps. Duduk deals the first hand it is
 * given, and Kiriman queues later hands in order, so each test knows its cards. Riwayat reads the
 * record back, newest round first, and Nilai reads named values such as eData and lbKodeJP. Steps
 * wrapped in Putus show a collect or pay-out still landing after a short wait.
 */
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Permainan;

/// <summary>The table's play: colok, bets, deal, the result scans, pay-outs, the record, the next round.</summary>
public class MainTests : Ujian
{
    /// <summary>
    /// TigaK holds three nines and FullHouse three kings with two nines. Putaran is the order in
    /// which UbahColok steps the called rank.
    /// </summary>
    const string Kalah = "c2d5h9sJc7dKh4", TigaK = "c9d9h9sAd5c2hJ", FullHouse = "sKhKdKc9h9s2d4";
    static readonly string[] Putaran = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    [Fact]
    public void Duduk_colok_bet_deal_bayar_catat_dan_ronde_baru()
    {
        string nama = Masuk(20000);
        int meja = Duduk("Room1000c", TigaK);
        Jalankan("press", "release");
        Assert.Equal(("20000", "0"), (Teks("MenuPanel.AngkaCredit"), Teks("MenuPanel.Deposit")));
        // From A, thirteen clicks walk through 2 to K and wrap back to A.
        Colok("A");
        foreach (string angka in Putaran.Skip(1).Append("A"))
        {
            Jalankan("click MenuPanel.UbahColok");
            Assert.Equal(angka, Teks("MenuPanel.AngkaFull"));
        }
        Colok("Q");
        // The hand data is kept so the next round can be shown to differ and to carry the next
        // number in its second field.
        string tangan = Nilai<string>("eData");

        // After one bet, cards 1 and 3 are face up, card 2 is closed and card 4 is empty. Gambar
        // turns "c9" into "club 9", since 9 sits at index 9 of "0A23456789JQK". The colok button
        // goes off once a bet is in.
        Jalankan("click MenuPanel.bet", "wait 2");
        Assert.Equal(new[] { Gambar("c9"), "tutup 0", Gambar("h9"), null }, new[] { Kartu(1), Kartu(2), Kartu(3), Kartu(4) });
        Assert.Equal("1000", Teks("MenuPanel.BetSatu"));
        Assert.Equal("19000", Teks("MenuPanel.AngkaCredit"));
        Assert.False(Aktif("MenuPanel.TombolColok"));

        // The deal opens all seven cards but pays nothing yet; the collect button lights instead.
        Jalankan("click MenuPanel.deal", "wait 3");
        Assert.Equal(Enumerable.Range(0, 7).Select(i => Gambar(TigaK.Substring(i * 2, 2))), Enumerable.Range(1, 7).Select(Kartu));
        Assert.Equal("19000", Teks("MenuPanel.AngkaCredit"));
        Assert.True(Aktif("MenuPanel.TombolBetCollect"));

        // The collect made with the connection cut still pays after four seconds: 19000 plus 3 x
        // 1000 gives 22000. The bet resets to 0 and the cards clear.
        Putus("click MenuPanel.bet", "wait 2");
        Jalankan("wait 4");
        Assert.Equal("22000", Teks("MenuPanel.AngkaCredit"));
        Assert.Equal("0", Teks("MenuPanel.BetSatu"));
        Assert.All(Enumerable.Range(1, 7), i => Assert.Null(Kartu(i)));
        string baru = Nilai<string>("eData");
        Assert.NotEqual(tangan, baru);
        // The new hand's second space-separated field is one more than the old hand's.
        Assert.Equal(int.Parse(tangan.Split(' ')[1]) + 1, int.Parse(baru.Split(' ')[1]));
        // The record for the table holds "3K1", the hand, the player's name and a win of 3000.
        Assert.Equal(("3K1", TigaK, nama, "3000"), (Riwayat(meja, "histori")[0], Riwayat(meja, "data")[0], Riwayat(meja, "nama")[0], Riwayat(meja, "win")[0]));

        // A new login finds the table as the server kept it: the called rank and the credit.
        Buka();
        Jalankan("type LoginScript.username " + nama, "type LoginScript.password RAHASIA", "click LoginScript.Login", "wait 1");
        Assert.Equal(meja.ToString("000"), Teks("MenuPanel.Meja"));
        Assert.Equal("Q", Teks("MenuPanel.AngkaFull"));
        Assert.Equal("22000", Teks("MenuPanel.AngkaCredit"));
    }

    [Fact]
    public void Bet_bertahap_tabel_hadiah_bonus_pool_lalu_kalah()
    {
        string nama = Masuk(30000);
        int meja = Duduk("Room5000c", Kalah);
        Jalankan("press", "release");
        string[] pool = { "NilaiBonusRoyalFlush", "NilaiBonus5ofAKing", "NilaiBonusStraightFlush", "NilaiBonus4ofAKing" };
        // The four pools are read before betting so their growth can be measured.
        int[] poolAwal = pool.Select(p => int.Parse(Teks("MenuPanel." + p))).ToArray();
        (string, int)[] hadiah = { ("RoyalFlush", 50), ("AKingOf5", 25), ("StraightFlush", 15), ("AKingOf4", 10), ("FullHouse", 7),
            ("Flush", 5), ("Straight", 4), ("AKingOf3", 3), ("Pair2", 2), ("AcePair", 1) };
        // Each bet at Room5000c adds 5000, and every prize is its multiplier times the total.
        // After the second bet, FullHouse shows 7 x 10000 = 70000 and the full-house bonus 10 x
        // 10000.
        for (int n = 1; n <= 4; n++)
        {
            Jalankan("click MenuPanel.bet");
            int total = 5000 * n;
            Assert.All(hadiah, h => Assert.Equal((h.Item2 * total).ToString(), Teks("MenuPanel.Nilai" + h.Item1)));
            Assert.Equal((10 * total).ToString(), Teks("MenuPanel.NilaiBonusFullHouse"));
            // n / 2 * 100 gives 0, 100, 100 and 200 for bets one to four.
            Assert.Equal((30000 - total).ToString(), Teks("MenuPanel.AngkaCredit"));
            // Every full 10000 of bets adds 100 to each pool; 5000 waits for the next bet.
            Assert.Equal(poolAwal.Select(p => (p + n / 2 * 100).ToString()), pool.Select(p => Teks("MenuPanel." + p)));
            Jalankan("wait 1");
        }

        // The fourth bet opened every card: a losing hand pays nothing and a new round starts.
        Jalankan("wait 1");
        // 30000 less four bets of 5000 leaves 10000. The record shows "X1" with a win of 0.
        Assert.Equal("10000", Teks("MenuPanel.AngkaCredit"));
        Assert.Equal("0", Teks("MenuPanel.BetSatu"));
        Assert.Equal(("X1", "0"), (Riwayat(meja, "histori")[0], Riwayat(meja, "win")[0]));
        Assert.True(Aktif("MenuPanel.TombolBetCollect"));
    }

    [Fact]
    public void Royal_flush_murni_dibayar_ganda_dengan_pool_dan_dengan_joker_tidak()
    {
        string nama = Masuk(20000);
        int meja = Duduk("Room1000c", "sAsKsQsJs0h2c3");
        // The first deal is a pure royal flush; the queued hand has a joker where the ten was.
        Kiriman(meja, "sAsKsQsJjRh2c3");
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2");
        // The pool is read after the bet and before the deal.
        int pool = int.Parse(Teks("MenuPanel.NilaiBonusRoyalFlush"));
        Jalankan("click MenuPanel.deal", "wait 3");
        // For a 1000 bet the pure flush shows 100000, twice its 50x.
        Assert.Equal("100000", Teks("MenuPanel.NilaiRoyalFlush"));
        Putus("wait 30");
        Jalankan("wait 6");
        // The pay-out, made with the connection cut, is 19000 + 100000 + the pool, and the pool
        // restarts at 40000.
        Assert.Equal((19000 + 100000 + pool).ToString(), Teks("MenuPanel.AngkaCredit"));
        Assert.Equal("40000", Teks("MenuPanel.NilaiBonusRoyalFlush"));
        Assert.Equal("0", Teks("MenuPanel.BetSatu"));
        Assert.Equal("RFM1", Riwayat(meja, "histori")[0]);

        Jalankan("click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 3");
        Assert.Equal("50000", Teks("MenuPanel.NilaiRoyalFlush"));
        Jalankan("wait 20");
        // The joker flush pays 50 x 1000. The further 40000 equals the pool shown after the first
        // pay-out, and the record shows "RF1" with the joker hand.
        Assert.Equal((19000 + 100000 + pool - 1000 + 50000 + 40000).ToString(), Teks("MenuPanel.AngkaCredit"));
        Assert.Equal(("RF1", "sAsKsQsJjRh2c3"), (Riwayat(meja, "histori")[0], Riwayat(meja, "data")[0]));
    }

    [Fact]
    public void Full_house_dengan_colok_dibayar_langsung_plus_bonus_tanpa_colok_menunggu_collect()
    {
        string nama = Masuk(20000);
        int meja = Duduk("Room2000c", Kalah);
        Kiriman(meja, FullHouse);
        Kiriman(meja, Kalah);
        Kiriman(meja, FullHouse);
        Jalankan("press", "release");
        Colok("9");
        Putar();
        // The first round plays Kalah: 20000 less one 2000 bet.
        Assert.Equal("18000", Teks("MenuPanel.AngkaCredit"));

        // The pair of the full house (K K K 9 9) is the called 9: prize and full-house bonus, no click.
        Jalankan("click MenuPanel.bet", "wait 2");
        // At 2000 a bet the prize is 7 x 2000 = 14000 and the bonus 10 x 2000 = 20000. The deal
        // pays the 34000 at once, so 16000 becomes 50000.
        Assert.Equal(("14000", "20000"), (Teks("MenuPanel.NilaiFullHouse"), Teks("MenuPanel.NilaiBonusFullHouse")));
        Jalankan("click MenuPanel.deal", "wait 10");
        Assert.Equal("50000", Teks("MenuPanel.AngkaCredit"));
        Assert.Equal(("FH1", "34000"), (Riwayat(meja, "histori")[0], Riwayat(meja, "win")[0]));

        // Colok moves to 10, so the next full house's pair no longer matches. The lost round
        // leaves 48000 and the full-house bet 46000, with nothing paid until the collect adds
        // 14000 and no bonus.
        Jalankan("wait 1", "click MenuPanel.UbahColok");
        Assert.Equal("10", Teks("MenuPanel.AngkaFull"));
        Putar();
        Putar();
        Jalankan("wait 5");
        Assert.Equal("46000", Teks("MenuPanel.AngkaCredit"));
        Assert.True(Aktif("MenuPanel.TombolBetCollect"));
        Jalankan("click MenuPanel.bet", "wait 5");
        Assert.Equal("60000", Teks("MenuPanel.AngkaCredit"));
        Assert.Equal(("FH1", "14000"), (Riwayat(meja, "histori")[0], Riwayat(meja, "win")[0]));
    }

    [Fact]
    public void Pair_as_dibayar_setelah_collect_dan_collect_cepat_menghidupkan_coin_out()
    {
        string nama = Masuk(30000);
        Duduk("Room5000c", "cAdAh9s5c2dJh7");
        // After one 5000 bet, coin out moves 20,000 to the deposit and leaves 5000 credit, and the
        // coin-out button is then off.
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2", "click MenuPanel.coinOut");
        Assert.Equal(("5000", "20,000"), (Teks("MenuPanel.AngkaCredit"), Teks("MenuPanel.Deposit")));
        Assert.False(Aktif("MenuPanel.TombolCoinOut"));
        // A second bet takes the credit to 0. The ace pair shows 1 x 10000 and waits for the
        // collect.
        Jalankan("click MenuPanel.bet", "wait 1", "click MenuPanel.deal", "wait 3");
        Assert.Equal(("0", "10000"), (Teks("MenuPanel.AngkaCredit"), Teks("MenuPanel.NilaiAcePair")));
        Assert.True(Tampil("MenuPanel.NilaiAcePair"));

        // The first collect click starts counting the 10000 in, so the credit lies between 100 and
        // 9900. A second click finishes at 10000 and turns coin out back on.
        Jalankan("click MenuPanel.bet");
        Assert.InRange(int.Parse(Teks("MenuPanel.AngkaCredit")), 100, 9900);
        Assert.False(Aktif("MenuPanel.TombolCoinOut"));
        Jalankan("click MenuPanel.bet");
        Assert.Equal("10000", Teks("MenuPanel.AngkaCredit"));
        Assert.True(Aktif("MenuPanel.TombolCoinOut"));
        // Two seconds later the bet is cleared, coin out stays on and the ace-pair prize is
        // hidden.
        Jalankan("wait 2");
        Assert.Equal("0", Teks("MenuPanel.BetSatu"));
        Assert.True(Aktif("MenuPanel.TombolCoinOut"));
        Assert.False(Tampil("MenuPanel.NilaiAcePair"));
    }

    [Fact]
    public void Jackpot_J4K_dari_kiriman_membayar_hadiah_4K_setelah_tangga()
    {
        string nama = Masuk(20000);
        int meja = Duduk("Room1000c", Kalah);
        Kiriman(meja, "sAs9s5s2sJh7d4", "J4K");
        Jalankan("press", "release");
        // Kalah plays first. The queued flush carries the code "J4K", and the code is already set
        // after that first round.
        Putar();
        Assert.Equal("J4K", Nilai<string>("lbKodeJP"));
        Putar();
        // Two lost bets of 1000 leave 18000. After 8 seconds the jackpot logo is up and nothing is
        // paid yet.
        Assert.Equal("18000", Teks("MenuPanel.AngkaCredit"));
        Jalankan("wait 8");
        Assert.True(Tampil("MenuPanel.BackgroundLogoJP"));
        Assert.Equal("18000", Teks("MenuPanel.AngkaCredit"));

        // The ladder stops on four of a kind: its prize (10 x 1000), then the flush the hand holds (5 x 1000).
        Jalankan("wait 15");
        Assert.Equal("33000", Teks("MenuPanel.AngkaCredit"));
        // After the pay-out the code reads "B", the logo is gone, and the record shows "JP4K1"
        // with 15000 won.
        Assert.Equal("B", Nilai<string>("lbKodeJP"));
        Assert.False(Tampil("MenuPanel.BackgroundLogoJP"));
        Assert.Equal(("JP4K1", "15000"), (Riwayat(meja, "histori")[0], Riwayat(meja, "win")[0]));
    }

    [Fact]
    public void Ganti_colok_ke_pasangan_full_house_meminta_kartu_baru_dan_bet_menunggunya()
    {
        string nama = Masuk(20000);
        int meja = Duduk("Room1000c", Kalah);
        Kiriman(meja, FullHouse);
        Jalankan("press", "release");
        Colok("8");
        // With colok on 8, the lost Kalah round is followed by the queued full house as the new
        // hand, and both the colok and collect buttons are on.
        Putar();
        Jalankan("wait 2");
        Assert.StartsWith(FullHouse, Nilai<string>("eData"));
        Assert.True(Aktif("MenuPanel.TombolColok"));
        Assert.True(Aktif("MenuPanel.TombolBetCollect"));

        // Colok to 9 and bet in the same frame: the change asks a new hand, and the bet (step2) opens that hand's cards.
        MenuPanel.instance.UbahColok();
        MenuPanel.instance.bet();
        Jalankan("wait 2");
        // The hand no longer starts with FullHouse, and lbGantiColok reads "TDK". Cards 1 and 3
        // come from characters 0-1 and 4-5 of the new hand, with card 2 closed.
        string baru = Nilai<string>("eData");
        Assert.Equal("9", Teks("MenuPanel.AngkaFull"));
        Assert.False(baru.StartsWith(FullHouse), baru);
        Assert.Equal("TDK", Nilai<string>("lbGantiColok"));
        Assert.Equal(new[] { Gambar(baru.Substring(0, 2)), "tutup 0", Gambar(baru.Substring(4, 2)) }, new[] { Kartu(1), Kartu(2), Kartu(3) });
        // The 1000 bet is in and the deal button is on.
        Assert.Equal("1000", Teks("MenuPanel.BetSatu"));
        Assert.True(Aktif("MenuPanel.TombolDeal"));
    }

    /// <summary>One bet, then the deal; the scan is in when this returns.</summary>
    static void Putar() => Jalankan("click MenuPanel.bet", "wait 2", "click MenuPanel.deal", "wait 3");

    static void Colok(string angka)
    {
        for (int i = 0; i < 13 && Teks("MenuPanel.AngkaFull") != angka; i++)
        {
            Jalankan("click MenuPanel.UbahColok");
        }
        Assert.Equal(angka, Teks("MenuPanel.AngkaFull"));
    }

    /// <summary>The sprite a card shows: "sK" is "spade 12", "c0" (ten) "club 0", "jR" "joker 1".</summary>
    static string Gambar(string k) => k[0] == 'j' ? "joker " + (k[1] == 'B' ? 0 : 1)
        : new[] { "club", "diamond", "heart", "spade" }["cdhs".IndexOf(k[0])] + " " + "0A23456789JQK".IndexOf(k[1]);

    /// <summary>One column of the table's history as the server keeps it, newest round first.</summary>
    static string[] Riwayat(int meja, string kolom) =>
        AESEncrypt.Decrypt((string)JsonNode.Parse(Kirim("CekHistori", ("meja", meja.ToString())))["histori"][0][kolom]).Split(' ');
}
