// The host's screen: runs typed commands against the scenes' scripts as a player's clicks and typing
// would, runs the frame loop, and tells what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into calls on the scenes' scripts by method name, found with reflection. It
/// keeps the last snapshot of the screen so that each command reports only differences.
/// </summary>
public class Layar
{
    /// <summary>Simulated seconds that run after each command, so that replies and short animations land.</summary>
    public static float Jeda = 1f;

    /// <summary>What a field's on-change event calls in the scenes, as the Unity scenes would wire it.</summary>
    static readonly Dictionary<string, string> Pengubah = new Dictionary<string, string>
    {
        ["RegistrasiLoginScript.username"] = "UseUsername",
        ["RegistrasiLoginScript.password"] = "UsePassword",
        ["RegistrasiLoginScript.namarekening"] = "UseNamaRekening",
        ["RegistrasiLoginScript.email"] = "UseEmail",
        ["RegistrasiLoginScript.bank"] = "PilihBank",
        ["GantiPasswordScript.PasswordLama"] = "UsePasswordLama",
        ["GantiPasswordScript.PasswordBaru"] = "UsePasswordBaru",
        ["GantiPasswordScript.PasswordBaruUlangi"] = "UsePasswordBaruUlangi",
        ["BankScript.NilaiRupiahKonfirmasiDeposit"] = "NilaiCoin",
        ["BankScript.PenarikanSaldoDeposit"] = "NilaiCoinWithdraw",
        ["BankScript.TransferSaldoDeposit"] = "NilaiCoinTransfer",
        ["BankScript.PasswordPenarikanDeposit"] = "UsePasswordPenarikanDeposit",
        ["BankScript.PasswordTransferDeposit"] = "UsePasswordTransferDeposit",
    };

    /// <summary>The table's buttons: a click does nothing while its button is not usable.</summary>
    static readonly Dictionary<string, string> Tombol = new Dictionary<string, string>
    {
        ["MenuPanel.bet"] = "MenuPanel.TombolBetCollect",
        ["MenuPanel.deal"] = "MenuPanel.TombolDeal",
        ["MenuPanel.UbahColok"] = "MenuPanel.TombolColok",
        ["MenuPanel.coinOut"] = "MenuPanel.TombolCoinOut",
        ["MenuPanel.CoinInPressed"] = "MenuPanel.TombolCoinIn",
    };

    /// <summary>
    /// The last snapshot from Perubahan. It starts empty, so the first report lists everything
    /// shown.
    /// </summary>
    Dictionary<string, string> sebelum = new Dictionary<string, string>();

    /// <summary>Registers the two scenes and opens the login scene.</summary>
    public Layar()
    {
        // Registers the builders, loads Login and runs Jeda simulated seconds, so the first report
        // sees the scene after its scripts have run.
        Adegan.Pasang();
        Engine.LoadScene("Login");
        Engine.Run(Jeda);
    }

    public string Jalankan(string baris)
    {
        // Splitting into at most three parts keeps spaces in the text: "type LoginScript.password
        // abc def" gives the target "LoginScript.password" and the text "abc def".
        string[] kata = baris.Trim().Split(' ', 3);
        string perintah = kata[0];
        string sasaran = kata.Length > 1 ? kata[1] : "";
        string isi = kata.Length > 2 ? kata[2] : "";
        string catatan = "";
        try
        {
            switch (perintah)
            {
                case "type":
                    var field = Cari(sasaran).GetComponent<InputField>();
                    // The field is emptied, then filled one character at a time with the on-change
                    // method after each. Typing "ab" calls it twice, as a keyboard would.
                    field.text = "";
                    foreach (char c in isi)
                    {
                        field.text += c;
                        Ubah(sasaran);
                    }
                    break;
                case "select":
                    GameObject pilih = Cari(sasaran);
                    if (pilih.GetComponent<Dropdown>() is Dropdown d)
                    {
                        // The index is set as given; the screen shows an empty "[]" when it is
                        // past the options.
                        d.value = int.Parse(isi);
                    }
                    else
                    {
                        // Only turning a room on clears the others; turning one off touches it
                        // alone.
                        if (isi != "0" && sasaran.StartsWith("AllTable.Room"))
                        {
                            // The room toggles are one toggle group in the scene: turning one on turns the others off.
                            foreach (KeyValuePair<string, GameObject> ruang in Adegan.Benda.Where(b => b.Key.StartsWith("AllTable.Room")))
                            {
                                if (ruang.Value.GetComponent<Toggle>() is Toggle lain)
                                {
                                    lain.isOn = false;
                                }
                            }
                        }
                        pilih.GetComponent<Toggle>().isOn = isi != "0";
                    }
                    // Dropdowns and toggles both go through Ubah, which acts only for names that
                    // have an on-change method.
                    Ubah(sasaran);
                    break;
                case "click":
                    // Splits at the last dot: "MenuPanel.deal" calls deal on the "MenuPanel"
                    // object.
                    int titik = sasaran.LastIndexOf('.');
                    catatan = Klik(sasaran.Substring(0, titik), sasaran.Substring(titik + 1));
                    break;
                case "press":
                    // "press" is checked against TombolCoinIn through Tombol. "release" has no
                    // entry there, so it always runs.
                    catatan = Klik("MenuPanel", "CoinInPressed");
                    break;
                case "release":
                    catatan = Klik("MenuPanel", "CoinInUnPressed");
                    break;
                case "open":
                case "close":
                    Cari(sasaran).SetActive(perintah == "open");
                    break;
                case "wait":
                    // Invariant culture, so "0.5" parses the same in every locale. No extra Jeda
                    // runs after a wait.
                    Engine.Run(float.Parse(sasaran, CultureInfo.InvariantCulture));
                    return catatan + Perubahan();
                case "show":
                    // Emptying the snapshot makes the report list the whole screen again.
                    sebelum = new Dictionary<string, string>();
                    return Perubahan();
                default:
                    return "  (perintah tidak dikenal: " + perintah + ")\n";
            }
        }
        catch (Exception)
        {
            // A name, row or method that isn't in the scene; errors inside the scripts go to Engine.Errors in Panggil.
            return "  (tidak dikenal: " + sasaran + ")\n";
        }
        // Every other command gets Jeda seconds of frames before the report.
        Engine.Run(Jeda);
        return catatan + Perubahan();
    }

    void Ubah(string sasaran)
    {
        // All room toggles share AllTable.ActivateWindow. Other names map to a method on the
        // object named before the first dot.
        if (sasaran.StartsWith("AllTable.Room"))
        {
            Panggil(Cari("AllTable"), "ActivateWindow");
        }
        else if (Pengubah.TryGetValue(sasaran, out string metode))
        {
            Panggil(Cari(sasaran.Substring(0, sasaran.IndexOf('.'))), metode);
        }
    }

    string Klik(string nama, string metode)
    {
        // Only buttons listed in Tombol are checked; a click on anything else always calls its
        // method.
        if (Tombol.TryGetValue(nama + "." + metode, out string tombol) && !Cari(tombol).GetComponent<Button>().interactable)
        {
            return "  (" + tombol + " tidak aktif)\n";
        }
        Panggil(Cari(nama), metode);
        return "";
    }

    /// <summary>
    /// Calls the first component that has a public, parameterless instance method of that name. An
    /// exception thrown inside it is recorded, not rethrown, so the command still reports the
    /// screen. No match throws, and Jalankan reports the name as unknown.
    /// </summary>
    static void Panggil(GameObject go, string metode)
    {
        foreach (Component c in go.Components)
        {
            MethodInfo m = c.GetType().GetMethod(metode, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (m != null)
            {
                try
                {
                    m.Invoke(c, null);
                }
                catch (TargetInvocationException e)
                {
                    Engine.Errors.Add(e.InnerException);
                    Console.Error.WriteLine(e.InnerException);
                }
                return;
            }
        }
        throw new ArgumentException("no method " + metode + " on " + go.name);
    }

    /// <summary>
    /// An object by its name in the scene, or "Name#i" for the i-th shown copy of a prefab
    /// (TableDetail#1 is the first table row, TableHistory#3 the third round), shown or not.
    /// </summary>
    public static GameObject Cari(string nama)
    {
        // "TableDetail#2.Nama" gives the base "TableDetail", the number 2, and the child
        // "TableDetail.Nama(Clone)" under the second copy. Copies are counted in Engine.Objects
        // order. "#0" or a number past the last copy makes ElementAt throw.
        int pagar = nama.IndexOf('#');
        if (pagar < 0)
        {
            return Adegan.Benda[nama];
        }
        int titik = nama.IndexOf('.', pagar);
        string dasar = nama.Substring(0, pagar);
        int ke = int.Parse(titik < 0 ? nama.Substring(pagar + 1) : nama.Substring(pagar + 1, titik - pagar - 1));
        GameObject baris = Engine.Objects.Where(g => g.name == dasar + "(Clone)").ElementAt(ke - 1);
        if (titik < 0)
        {
            return baris;
        }
        string anak = dasar + nama.Substring(titik) + "(Clone)";
        return baris.transform.Children.Select(t => t.gameObject).First(g => g.name == anak);
    }

    /// <summary>What each shown object shows now, in scene order.</summary>
    public static Dictionary<string, string> Potret()
    {
        var hasil = new Dictionary<string, string>();
        var nomor = new Dictionary<string, int>();
        foreach (GameObject go in Engine.Objects)
        {
            // Top-level copies are numbered before the hidden ones are skipped, so a hidden row
            // still takes its number. Without that, Cari and the screen would number rows
            // differently.
            if (go.name.EndsWith("(Clone)") && (go.transform.parent == null || !go.transform.parent.gameObject.name.EndsWith("(Clone)")))
            {
                nomor[go.name] = nomor.TryGetValue(go.name, out int n) ? n + 1 : 1;
            }
            if (!go.activeInHierarchy)
            {
                continue;
            }
            // Keyed by the name shown; a second object with the same shown name replaces the
            // first.
            hasil[NamaTampil(go, nomor)] = Isi(go);
        }
        return hasil;
    }

    /// <summary>
    /// A child of a copy uses its parent's current count. That number is right only when the
    /// children follow their parent in Engine.Objects before the next copy. Parent
    /// "TableDetail(Clone)" as copy 2 and child "TableDetail.Nama(Clone)" give
    /// "TableDetail#2.Nama".
    /// </summary>
    static string NamaTampil(GameObject go, Dictionary<string, int> nomor)
    {
        if (!go.name.EndsWith("(Clone)"))
        {
            return go.name;
        }
        GameObject induk = go.transform.parent?.gameObject;
        if (induk != null && induk.name.EndsWith("(Clone)"))
        {
            string dasar = induk.name.Replace("(Clone)", "");
            return dasar + "#" + nomor[induk.name] + go.name.Replace("(Clone)", "").Substring(dasar.Length);
        }
        return go.name.Replace("(Clone)", "") + "#" + nomor[go.name];
    }

    /// <summary>
    /// Joins what each component shows. A password of four characters shows "[****]". A button
    /// shows "&lt;mati&gt;" when it is either not interactable or disabled. An Image counts only
    /// with a sprite or a non-white tint, so plain backgrounds add nothing. An object with none of
    /// these shows "tampil".
    /// </summary>
    static string Isi(GameObject go)
    {
        var bagian = new List<string>();
        foreach (Component c in go.Components)
        {
            switch (c)
            {
                case TextMeshProUGUI t:
                    bagian.Add(t.text);
                    break;
                case Text t:
                    bagian.Add(t.text);
                    break;
                case InputField f:
                    bagian.Add("[" + (f.contentType == InputField.ContentType.Password ? new string('*', f.text.Length) : f.text) + "]");
                    break;
                case Dropdown d:
                    bagian.Add("[" + (d.options.Count > d.value ? d.options[d.value].text : "") + "]");
                    break;
                case Toggle t:
                    bagian.Add(t.isOn ? "(x)" : "( )");
                    break;
                case Button b:
                    bagian.Add(b.interactable && b.enabled ? "<aktif>" : "<mati>");
                    break;
                case SpriteRenderer s:
                    bagian.Add((s.sprite?.name ?? "kosong") + (s.color == Color.white ? "" : " (gelap)"));
                    break;
                case Image i when i.sprite != null || i.color != Color.white:
                    bagian.Add((i.sprite?.name ?? "kosong") + (i.color == Color.white ? "" : " (gelap)"));
                    break;
            }
        }
        return bagian.Count == 0 ? "tampil" : string.Join(" ", bagian).Replace("\n", " / ");
    }

    /// <summary>Lines for what appeared or changed since the last look ("-" for what is hidden now).</summary>
    public string Perubahan()
    {
        // First lists entries that are new or differ, then entries gone since the last look with
        // "-". A label changing from "0" to "5" prints once with "5"; an object just hidden prints
        // with "-".
        Dictionary<string, string> sekarang = Potret();
        var teks = new StringBuilder();
        foreach (KeyValuePair<string, string> b in sekarang)
        {
            if (!sebelum.TryGetValue(b.Key, out string lama) || lama != b.Value)
            {
                teks.Append("  ").Append(b.Key).Append(": ").Append(b.Value).Append('\n');
            }
        }
        foreach (string lama in sebelum.Keys.Where(k => !sekarang.ContainsKey(k)))
        {
            teks.Append("  ").Append(lama).Append(": -\n");
        }
        sebelum = sekarang;
        return teks.ToString();
    }
}
