// Stand-in for the game's server, not the server: an HttpListener that answers the addresses the
// game client calls, from state kept in memory. Form fields arrive encrypted with the project's
// own AESEncrypt; replies are plain words or AESEncrypt-encrypted text/JSON fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
    public partial class GameServerApp
    {
        public static readonly string[] Rooms = { "1000c", "2000c", "5000c", "x2", "x5", "x10", "x20" };
        const int Panjang = 22; // rounds shown in the history lists

        readonly object kunci = new object();
        readonly HttpListener listener = new HttpListener();
        readonly Random rnd;
        readonly Dictionary<string, Func<Dictionary<string, string>, string>> alamat;
        readonly Dictionary<string, Func<Dictionary<string, string>, string>> operatorAlamat;

        readonly Dictionary<string, Pemain> users = new Dictionary<string, Pemain>(StringComparer.Ordinal);
        readonly List<Pesan> pesan = new List<Pesan>();
        readonly List<Meja> meja = new List<Meja>();
        readonly List<string> pengumuman = new List<string>
        {
            "SELAMAT DATANG DI MEJA 7 KARTU",
            "SILAHKAN HUBUNGI OPERATOR UNTUK DEPOSIT",
        };
        readonly List<WinLine> wins = new List<WinLine>();
        int portBerikut = 5001;

        static readonly JsonSerializerOptions JsonOpsi = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        GameServerApp(int? seed)
        {
            rnd = seed.HasValue ? new Random(seed.Value) : new Random();
            for (int r = 0; r < Rooms.Length; r++)
                for (int i = 1; i <= 5; i++)
                    meja.Add(new Meja { Nomor = r * 5 + i, Room = Rooms[r] });
            alamat = Alamat();
            operatorAlamat = new Dictionary<string, Func<Dictionary<string, string>, string>>(StringComparer.Ordinal)
            {
                ["operator/deposit"] = OperatorDeposit,
                ["operator/pesan"] = OperatorPesan,
                ["operator/kiriman"] = OperatorKiriman,
            };
        }

        /// <summary>Starts listening on prefix (e.g. "http://127.0.0.1:5123/"); seed makes dealing repeatable.</summary>
        public static GameServerApp Start(string prefix, int? seed)
        {
            var app = new GameServerApp(seed);
            app.listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            app.listener.Start();
            new Thread(app.Loop) { IsBackground = true, Name = "GameServer" }.Start();
            return app;
        }

        /// <summary>Stops answering, as a server out of reach; Lanjut answers again, with the same state.</summary>
        public void Stop() => listener.Stop();

        public void Lanjut()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // stopped
                ThreadPool.QueueUserWorkItem(_ => Layani(ctx));
            }
        }

        void Layani(HttpListenerContext ctx)
        {
            int status = 200;
            string balas;
            try
            {
                string nama = ctx.Request.Url.AbsolutePath.Trim('/');
                var mentah = BacaField(ctx.Request);
                if (operatorAlamat.TryGetValue(nama, out var op))
                {
                    lock (kunci) balas = op(mentah);
                }
                else if (alamat.TryGetValue(nama, out var h))
                {
                    var f = mentah.ToDictionary(kv => kv.Key, kv => Buka(kv.Value));
                    lock (kunci) balas = h(f);
                }
                else { status = 404; balas = "Not Found"; }
            }
            catch (Exception e) { status = 500; balas = "Error: " + e.Message; }
            try
            {
                byte[] b = Encoding.UTF8.GetBytes(balas);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = b.Length;
                ctx.Response.OutputStream.Write(b, 0, b.Length);
                ctx.Response.Close();
            }
            catch (Exception) { /* client went away */ }
        }

        /// <summary>Query string fields, then form body fields (the body wins).</summary>
        static Dictionary<string, string> BacaField(HttpListenerRequest req)
        {
            var f = new Dictionary<string, string>(StringComparer.Ordinal);
            void Tambah(string teks)
            {
                var nv = HttpUtility.ParseQueryString(teks ?? "");
                foreach (string k in nv.AllKeys)
                    if (k != null) f[k] = nv[k];
            }
            Tambah(req.Url.Query.TrimStart('?'));
            if (req.HasEntityBody)
            {
                using var sr = new System.IO.StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8);
                Tambah(sr.ReadToEnd());
            }
            return f;
        }

        /// <summary>Decrypts one field; null when it is not valid ciphertext.</summary>
        static string Buka(string v)
        {
            if (v == null) return null;
            try { return AESEncrypt.Decrypt(v.Replace(' ', '+')); } // a '+' not url-encoded arrives as a space
            catch (Exception) { return null; }
        }

        static string E(string s) => AESEncrypt.Encrypt(s ?? "");

        static string G(Dictionary<string, string> f, string k) => f.TryGetValue(k, out var v) ? v : null;

        static int? Angka(string s) =>
            s != null && int.TryParse(s.Replace(",", "").Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int n) ? n : null;

        static string Json(JsonNode n) => n.ToJsonString(JsonOpsi);

        Pemain User(string nama) => nama != null && users.TryGetValue(nama, out var p) ? p : null;

        Meja CariMeja(string nomor)
        {
            int? n = Angka(nomor);
            return n.HasValue ? meja.FirstOrDefault(m => m.Nomor == n.Value) : null;
        }

        /// <summary>Space-separated list of up to 22 entries padded with "/", each followed by a space.</summary>
        static string Daftar(IEnumerable<string> isi)
        {
            var l = isi.Take(Panjang).ToList();
            while (l.Count < Panjang) l.Add("/");
            return string.Concat(l.Select(x => x + " "));
        }

        string Bagikan(Meja m, string[] kartu = null)
        {
            m.Data = Kartu.Tangan(kartu ?? Kartu.Acak(rnd), ++m.Ronde);
            return m.Data;
        }

        void Catat(Meja m, string kode, string kartu, string nama, string win, string tutup)
        {
            m.Histori.Insert(0, new Riwayat
            {
                Kode = kode, Kartu = kartu, Nama = (nama ?? "").Replace(" ", "+"), Win = win ?? "0", Tutup = tutup,
                Tanggal = DateTime.Now.ToString("(dd/MM/yyyy)HH:mm:ss", CultureInfo.InvariantCulture),
            });
            if (m.Histori.Count > Panjang) m.Histori.RemoveRange(Panjang, m.Histori.Count - Panjang);
        }

        void SimpanPool(Meja m, Dictionary<string, string> f)
        {
            m.RoyalFlush = G(f, "bnsroyal") ?? m.RoyalFlush;
            m.FiveKing = G(f, "bns5") ?? m.FiveKing;
            m.StrFlush = G(f, "bnsstr") ?? m.StrFlush;
            m.FourKing = G(f, "bns4") ?? m.FourKing;
        }

        void SimpanDeposit(Dictionary<string, string> f)
        {
            var p = User(G(f, "user"));
            int? d = Angka(G(f, "deposit"));
            if (p != null && d.HasValue) p.Deposit = d.Value;
        }

        /// <summary>Next hand for Refresh/RefreshWin: the operator's queued hand if any, else a random one.</summary>
        string TanganBerikut(Meja m)
        {
            if (m.Antrian.Count > 0)
            {
                var k = m.Antrian.Dequeue();
                Bagikan(m, k.Kartu);
                // A "+4K" jackpot marks the hand itself with the combined code (RF4K, 5K4K, STRF4K, 4K4K).
                if (k.Kode != null && k.Kode.EndsWith("+4K"))
                {
                    string[] t = m.Data.Split(' ');
                    t[2] = k.Kode.Replace("+", "");
                    m.Data = string.Join(" ", t);
                }
                return E("KIRIMAN>" + m.Data + ">" + (string.IsNullOrEmpty(k.Kode) ? "B" : k.Kode));
            }
            return E("KARTU>" + Bagikan(m));
        }

        void Bebaskan(string user)
        {
            foreach (var m in meja.Where(m => m.User == user)) m.Kosongkan();
        }
    }
}
