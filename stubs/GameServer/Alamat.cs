// Stand-in for the game's server, not the server: what each address does with the (decrypted)
// fields it gets, and the operator addresses (plain fields) a person or a test uses to play the
// operator's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServerApp
    {
        Dictionary<string, Func<Dictionary<string, string>, string>> Alamat() =>
            new Dictionary<string, Func<Dictionary<string, string>, string>>(StringComparer.Ordinal)
            {
                ["Registrasi"] = Registrasi,
                ["Login"] = Login,
                ["Logout"] = f =>
                {
                    var p = User(G(f, "user"));
                    if (p != null && p.Port != null && p.Port == G(f, "port")) p.Port = null;
                    if (p != null) Bebaskan(p.Username);
                    return "Success";
                },
                ["CekPort"] = f =>
                {
                    var p = User(G(f, "user"));
                    return p != null && p.Port != null && p.Port == G(f, "port") ? "1" : "0";
                },
                ["CekDeposit"] = f =>
                {
                    var p = User(G(f, "user"));
                    int n = p?.Arrived ?? 0;
                    if (p != null) p.Arrived = 0;
                    return E(n.ToString(CultureInfo.InvariantCulture));
                },
                ["CekTanggal"] = f =>
                {
                    var now = DateTime.Now;
                    return E(now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + ">" +
                             now.AddDays(-1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                },
                ["Pengumuman"] = Pengumuman,
                ["PesanPertama"] = f => E("SELAMAT DATANG " + G(f, "user") + "\nSILAHKAN PILIH ROOM DAN MEJA"),
                ["PesanPertamaChat"] = f => E(G(f, "status") == "PLAY"
                    ? "HALO, SILAHKAN KIRIM PESAN KE OPERATOR"
                    : "SELAMAT DATANG, ADA YANG BISA KAMI BANTU?"),
                ["KirimPesanChat"] = f =>
                {
                    if (G(f, "dari") == null || G(f, "ke") == null || G(f, "pesan") == null) return "Fail";
                    pesan.Add(new Pesan { Dari = G(f, "dari"), Ke = G(f, "ke"), Isi = G(f, "pesan") });
                    return E(G(f, "dari") + ">" + G(f, "pesan"));
                },
                ["TerimaPesanChat"] = f =>
                {
                    var m = pesan.FirstOrDefault(x => !x.Dibaca && x.Ke == G(f, "user"));
                    if (m == null) return "null";
                    m.Dibaca = true;
                    return E(m.Isi);
                },
                ["CekPesan"] = f => pesan.Any(x => !x.Dibaca && x.Ke == G(f, "user")) ? "1" : "null",
                ["GantiPassword"] = f =>
                {
                    var p = User(G(f, "username"));
                    if (p == null) return "Fail";
                    if (p.Password != G(f, "passwordlama")) return "Salah";
                    if (string.IsNullOrEmpty(G(f, "passwordbaru"))) return "Fail";
                    p.Password = G(f, "passwordbaru");
                    return "Success";
                },
                ["InformasiRekening"] = f => E("BCA 1234567890 A/N OPERATOR"),
                ["KonfirmasiDeposit"] = f =>
                {
                    var p = User(G(f, "user"));
                    return p == null ? "Fail" : E(p.Bank + ">" + p.NamaRekening + ">" + p.NomerRekening);
                },
                ["KirimKonfirmasiDeposit"] = f =>
                {
                    var p = User(G(f, "user"));
                    int? n = Angka(G(f, "rupiah"));
                    if (p == null || n == null || n <= 0) return "Fail";
                    p.Pending.Add(n.Value);
                    return "Success";
                },
                ["KirimPenarikanDeposit"] = f =>
                {
                    var p = User(G(f, "user"));
                    if (p == null) return "Fail";
                    if (p.Password != G(f, "password")) return "Salah";
                    int? debet = Angka(G(f, "debet")), sisa = Angka(G(f, "deposit"));
                    if (debet == null || sisa == null || debet <= 0 || debet > p.Deposit) return "Fail";
                    p.Deposit = sisa.Value;
                    return "Success";
                },
                ["PenerimaDeposit"] = f =>
                {
                    var lain = users.Keys.Where(u => u != G(f, "user")).ToList();
                    if (lain.Count == 0) return "kosong";
                    var arr = new JsonArray();
                    foreach (var u in lain) arr.Add(new JsonObject { ["username"] = E(u) });
                    return Json(new JsonObject { ["transfer"] = arr });
                },
                ["KirimTransferDeposit"] = f =>
                {
                    var p = User(G(f, "user"));
                    if (p == null) return "Fail";
                    if (p.Password != G(f, "password")) return "Salah";
                    var q = User(G(f, "penerima"));
                    int? n = Angka(G(f, "transfer"));
                    if (q == null || q == p || n == null || n <= 0 || n > p.Deposit) return "Fail";
                    p.Deposit -= n.Value;
                    q.Deposit += n.Value;
                    q.Arrived += n.Value;
                    return "Success";
                },
                ["PilihRoom"] = f =>
                {
                    var arr = new JsonArray();
                    foreach (var m in meja.Where(m => m.Room == G(f, "room")))
                        arr.Add(new JsonObject
                        {
                            ["meja"] = E(m.Nomor.ToString()), ["username"] = E(m.User ?? "null"),
                            ["royalflush"] = E(m.RoyalFlush), ["fiveking"] = E(m.FiveKing),
                            ["strflush"] = E(m.StrFlush), ["fourking"] = E(m.FourKing),
                            ["histori"] = E(Daftar(m.Histori.Select(h => h.Kode))),
                        });
                    return Json(new JsonObject { ["meja"] = arr });
                },
                ["CekHistori"] = f =>
                {
                    var h = CariMeja(G(f, "meja"))?.Histori ?? new List<Riwayat>();
                    var rec = new JsonObject
                    {
                        ["histori"] = E(Daftar(h.Select(x => x.Kode))), ["data"] = E(Daftar(h.Select(x => x.Kartu))),
                        ["nama"] = E(Daftar(h.Select(x => x.Nama))), ["win"] = E(Daftar(h.Select(x => x.Win))),
                        ["tanggal"] = E(Daftar(h.Select(x => x.Tanggal))), ["waktu"] = E(""),
                        ["tutup"] = E(Daftar(h.Select(x => x.Tutup))),
                    };
                    return Json(new JsonObject { ["histori"] = new JsonArray(rec) });
                },
                ["MasukMeja"] = MasukMeja,
                ["MasukTipe"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    if (m == null) return "Fail";
                    m.Tipe = G(f, "room");
                    return "Success";
                },
                ["MasukKartu"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    if (m == null) return "Fail";
                    m.Simpan = new Dictionary<string, string>(f, StringComparer.Ordinal);
                    m.Colok = G(f, "colok") ?? m.Colok;
                    SimpanPool(m, f);
                    m.Data = G(f, "data") ?? m.Data;
                    SimpanDeposit(f);
                    return "Success";
                },
                ["AwalMain"] = AwalMain,
                ["UbahColok"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    if (m == null || G(f, "colok") == null) return "Fail";
                    m.Colok = G(f, "colok");
                    if (m.Simpan != null) m.Simpan["colok"] = m.Colok;
                    return "Success";
                },
                ["KartuBaru"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    return m == null ? "Fail" : E(Bagikan(m));
                },
                ["MasukCoin"] = Coin,
                ["KeluarCoin"] = Coin,
                ["Keluar"] = f =>
                {
                    var p = User(G(f, "user"));
                    if (p == null) return "Fail";
                    p.Deposit += Angka(G(f, "credit")) ?? 0;
                    var m = CariMeja(G(f, "meja"));
                    if (m != null && (m.User == null || m.User == p.Username)) m.Kosongkan();
                    Bebaskan(p.Username);
                    p.Port = null;
                    return "Success";
                },
                ["Refresh"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    if (m == null) return "Fail";
                    var t = (m.Data ?? "").Split(' ');
                    // As RefreshWin's status carries the stage the cards were dealt at (lbKecil),
                    // the code here carries the stage that the table last saved.
                    string tahap = m.Simpan != null && m.Simpan.TryGetValue("mouse", out string s) && "123".Contains(s) && s.Length == 1 ? s : "";
                    if (t.Length >= 4 && t[0].Length >= 14)
                        Catat(m, t[2] + tahap, t[0].Substring(0, 14), G(f, "user"), G(f, "win"), t[3]);
                    SimpanPool(m, f);
                    SimpanDeposit(f);
                    return TanganBerikut(m);
                },
                ["RefreshWin"] = f =>
                {
                    var m = CariMeja(G(f, "meja"));
                    if (m == null) return "Fail";
                    Catat(m, G(f, "status"), G(f, "data"), G(f, "namanya") ?? G(f, "user"), G(f, "coinmenang"), G(f, "tutup"));
                    if (!string.IsNullOrEmpty(G(f, "keterangan")))
                        wins.Add(new WinLine
                        {
                            Nomor = wins.Count + 1,
                            Teks = G(f, "keterangan").Replace("#", DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture)),
                        });
                    SimpanPool(m, f);
                    SimpanDeposit(f);
                    return TanganBerikut(m);
                },
            };

        string Registrasi(Dictionary<string, string> f)
        {
            string[] perlu = { "username", "password", "bank", "namarekening", "nomerrekening", "nomerhandphone", "email", "refrensi" };
            if (perlu.Any(k => G(f, k) == null) || G(f, "username") == "" || G(f, "password") == "") return "0";
            if (users.ContainsKey(G(f, "username"))) return "2";
            if (users.Values.Any(u => u.NomerRekening == G(f, "nomerrekening"))) return "3";
            users[G(f, "username")] = new Pemain
            {
                Username = G(f, "username"), Password = G(f, "password"), Bank = G(f, "bank"),
                NamaRekening = G(f, "namarekening"), NomerRekening = G(f, "nomerrekening"),
                NomerHandphone = G(f, "nomerhandphone"), Email = G(f, "email"),
            };
            return "1";
        }

        string Login(Dictionary<string, string> f)
        {
            var p = User(G(f, "username"));
            if (p == null || p.Password != G(f, "password")) return "Fail";
            p.Port = (portBerikut++).ToString(CultureInfo.InvariantCulture);
            p.Arrived = 0; // the deposit sent now already holds what arrived before
            return E(p.Deposit + ">" + p.Port);
        }

        string Pengumuman(Dictionary<string, string> f)
        {
            int noPeng = Angka(G(f, "NoPeng")) ?? 0, noWin = Angka(G(f, "NoWin")) ?? 0;
            string teks;
            var w = wins.FirstOrDefault(x => x.Nomor > noWin);
            if (w != null) { noWin = w.Nomor; teks = w.Teks; }
            else
            {
                noPeng = ((noPeng % pengumuman.Count) + pengumuman.Count) % pengumuman.Count + 1;
                teks = pengumuman[noPeng - 1];
            }
            return E(noPeng + "#" + noWin + "#" + teks);
        }

        string MasukMeja(Dictionary<string, string> f)
        {
            var m = CariMeja(G(f, "meja"));
            string user = G(f, "user");
            if (m == null || string.IsNullOrEmpty(user)) return "Fail";
            string duduk = "";
            if (m.User == null || m.User == user)
            {
                foreach (var lain in meja.Where(x => x != m && x.User == user)) lain.Kosongkan();
                m.User = user;
                // A hand the operator queued is the next one dealt at this table, here too.
                if (m.Antrian.Count > 0) Bagikan(m, m.Antrian.Dequeue().Kartu);
                else if (m.Data == null) Bagikan(m);
            }
            else duduk = m.User;
            var o = new JsonObject
            {
                ["meja"] = E(m.Nomor.ToString()), ["user"] = E(duduk), ["colok"] = E(m.Colok),
                ["royalflush"] = E(m.RoyalFlush), ["fiveking"] = E(m.FiveKing),
                ["strflush"] = E(m.StrFlush), ["fourking"] = E(m.FourKing),
            };
            for (int i = 0; i < 7; i++) o["l" + (i + 1)] = E(m.L[i]);
            o["data"] = E(m.Data ?? "");
            return Json(new JsonObject { ["Meja"] = new JsonArray(o) });
        }

        static readonly string[] FieldAwal =
        {
            "meja", "colok", "credit", "bet1", "bet2", "bet3", "bet4", "bnsroyal", "bns5", "bnsstr", "bns4", "bnsfull",
            "royalflush", "akindof5", "strflush", "akindof4", "fullhouse", "flush", "straight", "akindof3", "pair2",
            "acepair", "deposit", "play", "data", "mouse", "klik", "coin", "kali", "bet", "jp",
        };

        string AwalMain(Dictionary<string, string> f)
        {
            string user = G(f, "user");
            var m = user == null ? null : meja.FirstOrDefault(x => x.User == user && x.Simpan != null);
            if (m == null) return "null";
            var p = User(user);
            var isi = FieldAwal.Select(k =>
                k == "meja" ? m.Nomor.ToString() :
                k == "deposit" && p != null ? p.Deposit.ToString(CultureInfo.InvariantCulture) :
                G(m.Simpan, k) ?? "");
            return E(string.Join(">", isi));
        }

        string Coin(Dictionary<string, string> f)
        {
            SimpanDeposit(f);
            var m = CariMeja(G(f, "meja"));
            if (m?.Simpan != null && G(f, "kredit") != null) m.Simpan["credit"] = G(f, "kredit");
            return "Success";
        }

        string OperatorDeposit(Dictionary<string, string> f)
        {
            var p = User(G(f, "user"));
            if (p == null) return "Fail";
            if (p.Pending.Count == 0) return "kosong";
            int n = p.Pending[0];
            p.Pending.RemoveAt(0);
            p.Deposit += n;
            p.Arrived += n;
            return "Success";
        }

        string OperatorPesan(Dictionary<string, string> f)
        {
            if (string.IsNullOrEmpty(G(f, "user")) || string.IsNullOrEmpty(G(f, "pesan"))) return "Fail"; // any name: the login chat uses an address
            pesan.Add(new Pesan { Dari = "Operator", Ke = G(f, "user"), Isi = G(f, "pesan") });
            return "Success";
        }

        string OperatorKiriman(Dictionary<string, string> f)
        {
            var m = CariMeja(G(f, "meja"));
            var k = Kartu.Pisah(G(f, "kartu"));
            if (m == null || k == null) return "Fail";
            m.Antrian.Enqueue(new Kiriman { Kartu = k, Kode = string.IsNullOrWhiteSpace(G(f, "kode")) ? null : G(f, "kode").Trim() });
            return "Success";
        }
    }
}
