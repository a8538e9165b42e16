using System.Net.Http;
using System.Reflection;
using GameServer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player meets it: the server stand-in on a free loopback port, the host's scenes,
/// typed commands, and what the screen shows.
/// </summary>
public static class Permainan
{
    public static readonly string Alamat;
    static readonly HttpClient klien = new HttpClient();
    static int nomor;
    static Layar layar;
    static GameServerApp server;
    static readonly List<string> pemain = new List<string>();

    static Permainan()
    {
        Alamat = "http://127.0.0.1:" + GameServerApp.FreePort() + "/";
        System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", Alamat);
        server = GameServerApp.Start(Alamat, 7);
    }

    /// <summary>Runs the commands while the server is out of reach, then the server answers again.</summary>
    public static string Putus(params string[] perintah)
    {
        server.Stop();
        try
        {
            return Jalankan(perintah);
        }
        finally
        {
            server.Lanjut();
        }
    }

    /// <summary>The players of earlier tests leave, so their tables are free again.</summary>
    public static void Bersihkan()
    {
        foreach (string nama in pemain)
        {
            Kirim("Logout", ("user", nama));
        }
        pemain.Clear();
    }

    /// <summary>A fresh login screen.</summary>
    public static Layar Buka()
    {
        if (layar == null)
        {
            layar = new Layar();
        }
        else
        {
            Engine.LoadScene("Login");
            Engine.Run(Layar.Jeda);
        }
        layar.Perubahan();
        return layar;
    }

    public static string Jalankan(params string[] perintah)
    {
        string hasil = "";
        foreach (string p in perintah)
        {
            hasil += layar.Jalankan(p);
        }
        return hasil;
    }

    /// <summary>A name no other test uses.</summary>
    public static string NamaBaru() => "T" + (++nomor) + "X" + System.Environment.ProcessId % 1000;

    /// <summary>Registers an account through the registration form.</summary>
    public static void Daftar(string nama, string password = "RAHASIA", string rekening = null)
    {
        Jalankan("open RegistrasiLoginScript",
            "type RegistrasiLoginScript.username " + nama,
            "type RegistrasiLoginScript.password " + password,
            "select RegistrasiLoginScript.bank 1",
            "type RegistrasiLoginScript.namarekening NAMA " + nama,
            "type RegistrasiLoginScript.nomerrekening " + (rekening ?? (1000000000 + nomor * 7919 + System.Environment.ProcessId % 997).ToString()),
            "type RegistrasiLoginScript.nomerhandphone 0812345678",
            "click RegistrasiLoginScript.CekRegistrasi",
            "close PeringatanRegister.panel");
    }

    /// <summary>A new account, with a deposit the operator approved, logged in on the play screen.</summary>
    public static string Masuk(int deposit = 0)
    {
        string nama = NamaBaru();
        pemain.Add(nama);
        Buka();
        Daftar(nama);
        if (deposit > 0)
        {
            Kirim("KirimKonfirmasiDeposit", ("user", nama), ("namarekening", "NAMA " + nama), ("nomerrekening", "1"), ("rupiah", deposit.ToString()), ("deposit", ""));
            Operator("operator/deposit", ("user", nama));
        }
        Jalankan("type LoginScript.username " + nama, "type LoginScript.password RAHASIA", "click LoginScript.Login");
        return nama;
    }

    /// <summary>Sits at the first table of a room that nobody holds; returns its number.</summary>
    public static int Duduk(string toggle = "Room1000c", string kartu = null, string kode = null)
    {
        Jalankan("close MenuPanel.PesanPertamaCanvas", "open AllTable", "select AllTable." + toggle + " 1");
        for (int i = 1; ; i++)
        {
            if (Teks("TableDetail#" + i + ".username") == "")
            {
                int meja = int.Parse(Teks("TableDetail#" + i + ".meja"));
                if (kartu != null)
                {
                    Kiriman(meja, kartu, kode);
                }
                Jalankan("click TableDetail#" + i + ".SelectMeja");
                return meja;
            }
        }
    }

    public static void Kiriman(int meja, string kartu, string kode = null) =>
        Operator("operator/kiriman", ("meja", meja.ToString()), ("kartu", kartu), ("kode", kode ?? ""));

    public static string Teks(string nama)
    {
        GameObject go = Layar.Cari(nama);
        return go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>().text;
    }

    public static bool Tampil(string nama) => Layar.Cari(nama).activeInHierarchy;

    public static bool Aktif(string tombol) => Layar.Cari(tombol).GetComponent<Button>().interactable;

    public static string Kartu(int i) => Layar.Cari("MenuPanel.Kartu" + i).GetComponent<SpriteRenderer>().sprite?.name;

    /// <summary>A private field of the table's script, for what the screen does not show.</summary>
    public static T Nilai<T>(string field) =>
        (T)typeof(MenuPanel).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(MenuPanel.instance);

    /// <summary>A request as the client makes it: every field encrypted.</summary>
    public static string Kirim(string alamat, params (string, string)[] isian)
    {
        var form = new FormUrlEncodedContent(isian.Select(i => new KeyValuePair<string, string>(i.Item1, AESEncrypt.Encrypt(i.Item2))));
        return klien.PostAsync(Alamat + alamat, form).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>A request of the operator's: plain fields.</summary>
    public static string Operator(string alamat, params (string, string)[] isian)
    {
        var form = new FormUrlEncodedContent(isian.Select(i => new KeyValuePair<string, string>(i.Item1, i.Item2)));
        return klien.PostAsync(Alamat + alamat, form).Result.Content.ReadAsStringAsync().Result;
    }
}

/// <summary>Each test starts with every table free, and fails if a script threw on the way.</summary>
public abstract class Ujian : System.IDisposable
{
    protected Ujian()
    {
        Permainan.Bersihkan();
        Engine.Errors.Clear();
    }

    public void Dispose() => Assert.Empty(Engine.Errors);
}
