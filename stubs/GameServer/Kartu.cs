// Stand-in for the game's server, not the server: the card deck, dealing, and the hand evaluator
// that names the best five of seven cards (jokers wild).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class Kartu
    {
        public const string Suits = "cdhs";
        public const string Ranks = "A234567890JQK";

        /// <summary>Codes from best to worst; X is a losing hand.</summary>
        public static readonly string[] Urutan =
            { "RFNJ", "RF", "5K", "STRFNJ", "STRF", "4KNJ", "4K", "FH", "F", "S", "3K", "2P", "1P", "X" };

        /// <summary>The 54 cards: 52 as suit+rank, then the jokers jB and jR.</summary>
        public static readonly string[] Dek = BuatDek();

        static readonly string[] Biasa = Dek.Take(52).ToArray();

        static string[] BuatDek()
        {
            var d = new List<string>();
            foreach (char s in Suits)
                foreach (char r in Ranks)
                    d.Add(s.ToString() + r);
            d.Add("jB");
            d.Add("jR");
            return d.ToArray();
        }

        public static bool IsJoker(string c) => c == "jB" || c == "jR";

        public static bool Valid(string c) => c != null && c.Length == 2 &&
            (IsJoker(c) || (Suits.IndexOf(c[0]) >= 0 && Ranks.IndexOf(c[1]) >= 0));

        /// <summary>Splits 14 chars into 7 distinct valid cards, or null.</summary>
        public static string[] Pisah(string kartu14)
        {
            if (kartu14 == null || kartu14.Length != 14) return null;
            var k = Enumerable.Range(0, 7).Select(i => kartu14.Substring(i * 2, 2)).ToArray();
            if (!k.All(Valid) || k.Distinct().Count() != 7) return null;
            return k;
        }

        public static string[] Acak(Random rnd)
        {
            var d = (string[])Dek.Clone();
            for (int i = 0; i < 7; i++)
            {
                int j = rnd.Next(i, d.Length);
                (d[i], d[j]) = (d[j], d[i]);
            }
            return d.Take(7).ToArray();
        }

        /// <summary>"cards14 round code tutup", e.g. "cAdKjB0h7s9c2hQ 12 1P 37".</summary>
        public static string Tangan(string[] tujuh, int ronde)
        {
            string kode = Nilai(tujuh, out string tutup);
            return string.Concat(tujuh) + " " + ronde + " " + kode + " " + tutup;
        }

        /// <summary>
        /// Best code of the seven cards; tutup gets the 1-based positions of the two cards left out
        /// of the chosen five, ascending, as two digits ("67" for a losing hand).
        /// </summary>
        public static string Nilai(string[] tujuhKartu, out string tutup)
        {
            if (tujuhKartu == null || tujuhKartu.Length != 7) throw new ArgumentException("need 7 cards");
            int best = Urutan.Length - 1;
            tutup = "67";
            for (int a = 5; a >= 0; a--)
                for (int b = 6; b > a; b--)
                {
                    var lima = new List<string>();
                    for (int i = 0; i < 7; i++) if (i != a && i != b) lima.Add(tujuhKartu[i]);
                    int n = NilaiLima(lima.ToArray());
                    if (n < best) { best = n; tutup = (a + 1).ToString() + (b + 1); }
                }
            return Urutan[best];
        }

        /// <summary>Index into Urutan of the best reading of five cards, jokers standing for any card.</summary>
        static int NilaiLima(string[] lima)
        {
            var asli = lima.Where(c => !IsJoker(c)).ToList();
            int jml = lima.Length - asli.Count;
            int best = Urutan.Length - 1;
            if (jml == 0) best = Kategori(asli, false);
            else if (jml == 1)
                foreach (var s in Biasa) best = Math.Min(best, Kategori(asli.Append(s).ToList(), true));
            else
                foreach (var s1 in Biasa)
                    foreach (var s2 in Biasa)
                        best = Math.Min(best, Kategori(asli.Append(s1).Append(s2).ToList(), true));
            return best;
        }

        static int Nilai(char r) => r == 'A' ? 14 : r == 'K' ? 13 : r == 'Q' ? 12 : r == 'J' ? 11 : r == '0' ? 10 : r - '0';

        static int Kategori(List<string> k, bool joker)
        {
            var nilai = k.Select(c => Nilai(c[1])).ToList();
            var grup = nilai.GroupBy(v => v).Select(g => g.Count()).OrderByDescending(x => x).ToList();
            bool flush = k.All(c => c[0] == k[0][0]);
            var urut = nilai.Distinct().OrderBy(v => v).ToList();
            bool straight = urut.Count == 5 && (urut[4] - urut[0] == 4 || urut.SequenceEqual(new[] { 2, 3, 4, 5, 14 }));
            bool royal = straight && urut[0] == 10;
            string kode;
            if (royal && flush) kode = joker ? "RF" : "RFNJ";
            else if (grup[0] == 5) kode = "5K";
            else if (straight && flush) kode = joker ? "STRF" : "STRFNJ";
            else if (grup[0] == 4) kode = joker ? "4K" : "4KNJ";
            else if (grup[0] == 3 && grup[1] == 2) kode = "FH";
            else if (flush) kode = "F";
            else if (straight) kode = "S";
            else if (grup[0] == 3) kode = "3K";
            else if (grup[0] == 2 && grup[1] == 2) kode = "2P";
            else if (nilai.Count(v => v == 14) == 2) kode = "1P";
            else kode = "X";
            return Array.IndexOf(Urutan, kode);
        }
    }
}
