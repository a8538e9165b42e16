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
            var r = new int[5];
            var s = new char[5];
            int n = 0;
            foreach (var c in lima)
                if (!IsJoker(c)) { r[n] = Nilai(c[1]); s[n] = c[0]; n++; }
            bool joker = n < 5;
            int best = Urutan.Length - 1;
            if (n == 5) return Kategori(r, s, false);
            for (int i = 0; i < 52; i++)
            {
                r[n] = Nilai(Biasa[i][1]); s[n] = Biasa[i][0];
                if (n == 4) best = Math.Min(best, Kategori(r, s, joker));
                else
                    for (int j = i; j < 52; j++) // the two jokers are interchangeable
                    {
                        r[4] = Nilai(Biasa[j][1]); s[4] = Biasa[j][0];
                        best = Math.Min(best, Kategori(r, s, joker));
                    }
            }
            return best;
        }

        static int Nilai(char r) => r == 'A' ? 14 : r == 'K' ? 13 : r == 'Q' ? 12 : r == 'J' ? 11 : r == '0' ? 10 : r - '0';

        /// <summary>Category of five concrete cards (ranks 2..14, suits); joker tells which variant to name.</summary>
        static int Kategori(int[] r, char[] s, bool joker)
        {
            var hitung = new int[15];
            int aces = 0, min = 15, max = 0, beda = 0;
            bool flush = true;
            for (int i = 0; i < 5; i++)
            {
                if (hitung[r[i]]++ == 0) beda++;
                if (r[i] == 14) aces++;
                min = Math.Min(min, r[i]); max = Math.Max(max, r[i]);
                if (s[i] != s[0]) flush = false;
            }
            int a = 0, b = 0; // the two largest group sizes
            for (int v = 2; v <= 14; v++)
                if (hitung[v] > a) { b = a; a = hitung[v]; } else if (hitung[v] > b) b = hitung[v];
            bool straight = beda == 5 && (max - min == 4 || (max == 14 && hitung[2] + hitung[3] + hitung[4] + hitung[5] == 4));
            bool royal = straight && min == 10;
            string kode;
            if (royal && flush) kode = joker ? "RF" : "RFNJ";
            else if (a == 5) kode = "5K";
            else if (straight && flush) kode = joker ? "STRF" : "STRFNJ";
            else if (a == 4) kode = joker ? "4K" : "4KNJ";
            else if (a == 3 && b == 2) kode = "FH";
            else if (flush) kode = "F";
            else if (straight) kode = "S";
            else if (a == 3) kode = "3K";
            else if (a == 2 && b == 2) kode = "2P";
            else if (aces == 2) kode = "1P";
            else kode = "X";
            return Array.IndexOf(Urutan, kode);
        }
    }
}
