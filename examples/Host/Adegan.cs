// The host's part of the engine: builds the login scene and the play scene in code, as a Unity
// scene would hold them, with every serialized field wired. Blank sprites and clips, no art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders for the engine. Each builder clears Benda first, so the registry only names the
/// objects of the scene built last, and every later lookup by name depends on the names given here.
/// </summary>
public static class Adegan
{
    /// <summary>The scene's objects by name; a script's own objects are named "Script.field".</summary>
    public static readonly Dictionary<string, GameObject> Benda = new Dictionary<string, GameObject>();

    /// <summary>
    /// Only stores the two builder methods under the scene names "Login" and "Play"; nothing is
    /// built until the engine loads a scene by one of those names.
    /// </summary>
    public static void Pasang()
    {
        Engine.Scenes["Login"] = BangunLogin;
        Engine.Scenes["Play"] = BangunPlay;
    }

    /// <summary>
    /// The order inside a builder matters: Isi wires chosen fields first, and IsiOtomatis then
    /// creates objects only for fields that are still null. Setting "loading" after IsiOtomatis
    /// would leave the script holding its own "LoginScript.loading" object instead of the shared
    /// one.
    /// </summary>
    static void BangunLogin()
    {
        // Without this, names from the other scene would still resolve in Benda to objects of a
        // scene that is no longer built.
        Benda.Clear();
        DataGlobal data = Skrip<DataGlobal>("DataGlobal", null);
        Isi(data, "audioSource", data.gameObject.AddComponent<AudioSource>());
        // Every AudioClip field of DataGlobal gets a blank clip named after the field, so its
        // sound methods have a clip to play.
        SuaraKosong(data);
        // One hidden loading object is created per scene and handed to each script's "loading"
        // field, so every script shows and hides the same object.
        GameObject loading = Obj("Loading", null, false);

        Popup<Peringatan>("Peringatan");
        Popup<PeringatanRegister>("PeringatanRegister");

        LoginScript login = Skrip<LoginScript>("LoginScript", null);
        Isi(login, "loading", loading);
        // The only fields still empty are username and password, so this creates
        // "LoginScript.username" and "LoginScript.password" with an InputField each.
        IsiOtomatis(login);
        // Ambil relies on IsiOtomatis's "Script.field" naming. The Password content type makes
        // Layar print stars instead of the typed text.
        Ambil<InputField>("LoginScript.password").contentType = InputField.ContentType.Password;

        RegistrasiLoginScript registrasi = Skrip<RegistrasiLoginScript>("RegistrasiLoginScript", null, false);
        Isi(registrasi, "loading", loading);
        Isi(registrasi, "registrasiCanvas", registrasi.gameObject);
        // Gambar("mata", 2) gives two sprites named "mata 0" and "mata 1".
        Isi(registrasi, "gambarTombolShowHintPassword", Gambar("mata", 2));
        IsiOtomatis(registrasi);
        Dropdown bank = Ambil<Dropdown>("RegistrasiLoginScript.bank");
        // Ten options. Index 0 is the placeholder shown before a bank is chosen, and a Layar
        // "select" command sets the index directly.
        bank.AddOptions(new List<string> { "PILIH BANK", "BCA", "MANDIRI", "BRI", "MAYBANK", "PERMATA", "NIAGA", "BNI", "DANAMON", "LAINNYA" });
        Ambil<InputField>("RegistrasiLoginScript.password").contentType = InputField.ContentType.Password;
        // This reads Benda directly, so IsiOtomatis must already have created
        // "RegistrasiLoginScript.tombolPassword"; the dictionary indexer throws
        // KeyNotFoundException for a missing name.
        Benda["RegistrasiLoginScript.tombolPassword"].AddComponent<Image>().sprite = new Sprite("mata 0");

        ChatLogin chat = Skrip<ChatLogin>("ChatLogin", null, false);
        Isi(chat, "loading", loading);
        IsiOtomatis(chat);
    }

    static void BangunPlay()
    {
        Benda.Clear();
        GameObject loading = Obj("Loading", null, false);
        Popup<PeringatanPlay>("PeringatanPlay");

        MusicManager musik = Skrip<MusicManager>("MusicManager", null);
        Isi(musik, "audioSource", musik.gameObject.AddComponent<AudioSource>());
        SuaraKosong(musik);

        MenuPanel menu = Skrip<MenuPanel>("MenuPanel", null);
        Isi(menu, "loading", loading);
        // Each Gambar call sets the array's length. "club" gets 13 sprites, "club 0" to "club 12",
        // while "tutup" gets a single one.
        Isi(menu, "club", Gambar("club", 13));
        Isi(menu, "diamond", Gambar("diamond", 13));
        Isi(menu, "heart", Gambar("heart", 13));
        Isi(menu, "spade", Gambar("spade", 13));
        Isi(menu, "tutup", Gambar("tutup", 1));
        Isi(menu, "joker", Gambar("joker", 2));
        Isi(menu, "BackgroundLogoJPSprites", Gambar("logo jp", 2));
        Isi(menu, "BackgroundHasilBigSmallSprites", Gambar("hasil", 2));
        // Eight card slots. Slots 1 to 7 are created shown, and slot 0 is created last and hidden.
        SpriteRenderer[] kartu = new SpriteRenderer[8];
        for (int i = 1; i < kartu.Length; i++)
        {
            kartu[i] = Obj("MenuPanel.Kartu" + i, menu.transform).AddComponent<SpriteRenderer>();
        }
        kartu[0] = Obj("MenuPanel.Kartu0", menu.transform, false).AddComponent<SpriteRenderer>();
        Isi(menu, "Kartu", kartu);

        ChatPlayScript chat = Skrip<ChatPlayScript>("ChatPlayScript", null, false);
        // This must come before IsiOtomatis(menu); otherwise a separate "MenuPanel.ChatCanvas"
        // object would be made. CekPesanCoroutine then opens the hidden chat script's own object.
        Isi(menu, "ChatCanvas", chat.gameObject);
        // Creates every remaining MenuPanel object, such as Username, Chatting and
        // PesanPertamaText. The lines below read them by name, so they must follow this call.
        IsiOtomatis(menu);
        Isi(chat, "loading", loading);
        // Chat gets the same Username component as MenuPanel rather than a copy, so both scripts
        // read one text.
        Isi(chat, "Username", menu.Username);
        Isi(chat, "Chatting", Ambil<TextMeshProUGUI>("MenuPanel.Chatting"));
        // Moved under the chat object so it is hidden and shown with the chat. Its name keeps the
        // "MenuPanel." prefix it was registered under.
        Benda["MenuPanel.Chatting"].transform.SetParent(chat.transform);
        // Placed under PesanPertamaCanvas, which the loop below hides, so the text starts hidden
        // with it.
        Benda["MenuPanel.PesanPertamaText"].transform.SetParent(Benda["MenuPanel.PesanPertamaCanvas"].transform);
        IsiOtomatis(chat);

        // What a scene shows before any script writes to it.
        foreach (string nama in new[] { "Meja", "Room", "Full", "AngkaFull", "Credit", "AngkaCredit", "Bet", "BetRoom", "BetSatu", "BetDua", "BetTiga", "BetEmpat",
            "NilaiBonusRoyalFlush", "NilaiBonus5ofAKing", "NilaiBonusStraightFlush", "NilaiBonus4ofAKing", "NilaiBonusFullHouse", "NilaiBonus",
            "eN", "Je", "eX", "Dua", "RoyalFlush", "AKingOf5", "StraightFlush", "AKingOf4", "FullHouse", "Flush", "Straight", "AKingOf3", "Pair2", "GarisMiring2P", "AcePair",
            "NilaiRoyalFlush", "NilaiAKingOf5", "NilaiStraightFlush", "NilaiAKingOf4", "NilaiFullHouse", "NilaiFlush", "NilaiStraight", "NilaiAKingOf3", "NilaiPair2", "NilaiAcePair",
            "BackgroundRoyalFlush", "Background5ofAKing", "BackgroundSTRFlush", "Background4ofAKing", "BackgroundFullHouse", "BackgroundFlush", "BackgroundStraight",
            "Background3ofAKing", "Background2Pairs", "BackgroundLogo2", "BackgroundLogoJP", "BackgroundHasilBigSmall", "PesanPertamaCanvas", "ButtonMenuPlay",
            "TombolBigSmallExit", "TombolBigSmallBig", "TombolBigSmallSmall", "TombolBigSmallCollect" })
        {
            // Each name must be a MenuPanel field that IsiOtomatis created, or the Benda indexer
            // throws.
            Benda["MenuPanel." + nama].SetActive(false);
        }
        // Arguments alternate between a name and the text it gets: "Full", "FULL" writes "FULL"
        // into "MenuPanel.Full". Each named object must carry a TextMeshProUGUI.
        Tulis("MenuPanel.", "Full", "FULL", "Credit", "CREDIT", "Bet", "BET", "eN", "N", "Je", "J", "eX", "X", "Dua", "2",
            "RoyalFlush", "R O Y A L  F L U S H", "AKingOf5", "5  O F  A  K I N D", "StraightFlush", "S T R  F L U S H", "AKingOf4", "4  O F  A  K I N D",
            "FullHouse", "F U L L H O U S E", "Flush", "F L U S H", "Straight", "S T R A I G H T", "AKingOf3", "3  O F  A  K I N D",
            "Pair2", "2 PAIR 10", "GarisMiring2P", "/", "AcePair", "PAIR AS", "AngkaCredit", "0", "BetSatu", "0", "BetDua", "0", "BetTiga", "0", "BetEmpat", "0",
            "NilaiBonusRoyalFlush", "40000", "NilaiBonus5ofAKing", "20000", "NilaiBonusStraightFlush", "10000", "NilaiBonus4ofAKing", "5000", "NilaiBonusFullHouse", "0", "NilaiBonus", "0",
            "NilaiRoyalFlush", "0", "NilaiAKingOf5", "0", "NilaiStraightFlush", "0", "NilaiAKingOf4", "0", "NilaiFullHouse", "0", "NilaiFlush", "0",
            "NilaiStraight", "0", "NilaiAKingOf3", "0", "NilaiPair2", "0", "NilaiAcePair", "0", "AngkaFull", "A");

        BankScript bank = Skrip<BankScript>("BankScript", null);
        Isi(bank, "loading", loading);
        Isi(bank, "Username", menu.Username);
        Isi(bank, "Deposit", menu.Deposit);
        Isi(bank, "Credit", menu.AngkaCredit);
        Isi(bank, "gambarTombolShowHintPassword", Gambar("mata", 2));
        GameObject kanvas = Obj("BankScript.CanvasBank", bank.transform, false);
        Isi(bank, "CanvasBank", kanvas);
        // All three start pointing at CanvasBank and are replaced below by their own section
        // canvases.
        var bagian = new Dictionary<string, GameObject> { ["Konfirmasi"] = kanvas, ["Penarikan"] = kanvas, ["Transfer"] = kanvas };
        // Walks a ToList copy of the keys, since the body writes into the same dictionary.
        foreach (string b in bagian.Keys.ToList())
        {
            // This gives "BankScript.CanvasKonfirmasiDeposit", "BankScript.CanvasPenarikanDeposit"
            // and "BankScript.CanvasTransferDeposit", each hidden under CanvasBank.
            bagian[b] = Obj("BankScript.Canvas" + b + "Deposit", kanvas.transform, false);
            Isi(bank, "Canvas" + b + "Deposit", bagian[b]);
        }
        // A field goes under the section whose key its name contains: "PasswordPenarikanDeposit"
        // contains "Penarikan" and lands in CanvasPenarikanDeposit. FirstOrDefault yields null
        // when no key matches, and ?? then picks CanvasBank.
        IsiOtomatis(bank, f => bagian.Where(b => f.Contains(b.Key)).Select(b => b.Value.transform).FirstOrDefault() ?? kanvas.transform);
        Ambil<InputField>("BankScript.PasswordPenarikanDeposit").contentType = InputField.ContentType.Password;
        Ambil<InputField>("BankScript.PasswordTransferDeposit").contentType = InputField.ContentType.Password;
        Benda["BankScript.tombolPasswordPenarikanDeposit"].AddComponent<Image>();
        Benda["BankScript.tombolPasswordTransferDeposit"].AddComponent<Image>();

        GantiPasswordScript ganti = Skrip<GantiPasswordScript>("GantiPasswordScript", null, false);
        Isi(ganti, "loading", loading);
        Isi(ganti, "Username", menu.Username);
        Isi(ganti, "gambarTombolShowHintPassword", Gambar("mata", 2));
        IsiOtomatis(ganti);
        // For each name, the InputField is masked and the matching "tombol" object gets an Image.
        // "PasswordLama" touches "GantiPasswordScript.PasswordLama" and
        // "GantiPasswordScript.tombolPasswordLama".
        foreach (string f in new[] { "PasswordLama", "PasswordBaru", "PasswordBaruUlangi" })
        {
            Ambil<InputField>("GantiPasswordScript." + f).contentType = InputField.ContentType.Password;
            Benda["GantiPasswordScript.tombol" + f].AddComponent<Image>();
        }

        InfoScript info = Skrip<InfoScript>("InfoScript", null);
        IsiOtomatis(info);

        // The TableHistory and TableDetail templates sit under this hidden root, so the templates
        // themselves are never shown. Layar.Cari finds their copies by the "(Clone)" suffix.
        GameObject prefab = Obj("Prefab", null, false);

        HistoryDetail histori = Skrip<HistoryDetail>("HistoryDetail", null);
        GameObject jendelaHistori = Obj("HistoryDetail.WindowToActivate", histori.transform, false);
        Isi(histori, "WindowToActivate", jendelaHistori);
        Image[] gambarHistori = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            // Names count from 1 ("kartu1" to "kartu7") while the array counts from 0.
            gambarHistori[i] = Obj("HistoryDetail.kartu" + (i + 1), jendelaHistori.transform).AddComponent<Image>();
        }
        Isi(histori, "kartu", gambarHistori);
        TableHistory baris = Skrip<TableHistory>("TableHistory", prefab.transform);
        baris.gameObject.AddComponent<Image>();
        baris.gameObject.AddComponent<Button>();
        baris.text = Obj("TableHistory.text", baris.transform).AddComponent<TextMeshProUGUI>();
        Isi(histori, "tableToSpawn", baris.gameObject);
        // Every object still to be created for HistoryDetail goes inside WindowToActivate,
        // whatever the field.
        IsiOtomatis(histori, f => jendelaHistori.transform);

        AllTable lobi = Skrip<AllTable>("AllTable", null, false);
        lobi.DetailTable = new List<TableDetail>();
        Isi(lobi, "loading", loading);
        Isi(lobi, "PilihanRoom", Gambar("room", 7));
        TableDetail meja = Skrip<TableDetail>("TableDetail", prefab.transform);
        // The template's own objects are created as its children, so each copy carries them.
        // Layar.Cari looks these up as "TableDetail.x(Clone)" under a copy.
        IsiOtomatis(meja);
        Isi(lobi, "tableToSpawn", meja.gameObject);
        IsiOtomatis(lobi);
        Benda["AllTable.WindowToActivate"].SetActive(false);
        // tableArea and Room go inside the hidden window, so they show only when the window is
        // opened.
        Benda["AllTable.tableArea"].transform.SetParent(Benda["AllTable.WindowToActivate"].transform);
        Benda["AllTable.Room"].transform.SetParent(Benda["AllTable.WindowToActivate"].transform);
    }

    /// <summary>Creates an object, registered under its name, with a script on it.</summary>
    public static T Skrip<T>(string nama, Transform induk, bool aktif = true) where T : Component, new()
    {
        return Obj(nama, induk, aktif).AddComponent<T>();
    }

    /// <summary>
    /// SetParent(null) leaves the object at the root. A second object with the same name replaces
    /// the first in Benda, so only the latest is reachable by name.
    /// </summary>
    public static GameObject Obj(string nama, Transform induk, bool aktif = true)
    {
        var go = new GameObject(nama);
        go.transform.SetParent(induk);
        go.SetActive(aktif);
        Benda[nama] = go;
        return go;
    }

    public static T Ambil<T>(string nama) => Benda[nama].GetComponent<T>();

    /// <summary>
    /// Isi finds "panel" and "pesan" on any Peringatan subclass, because Field walks up the base
    /// types. The panel starts hidden, with the message text inside it.
    /// </summary>
    static void Popup<T>(string nama) where T : Peringatan, new()
    {
        T popup = Skrip<T>(nama, null);
        GameObject panel = Obj(nama + ".panel", popup.transform, false);
        Isi(popup, "panel", panel);
        Isi(popup, "pesan", Obj(nama + ".pesan", panel.transform).AddComponent<TextMeshProUGUI>());
    }

    /// <summary>
    /// Gambar("joker", 2) gives sprites named "joker 0" and "joker 1".
    /// </summary>
    static Sprite[] Gambar(string nama, int jumlah) => Enumerable.Range(0, jumlah).Select(i => new Sprite(nama + " " + i)).ToArray();

    static void SuaraKosong(Component skrip)
    {
        foreach (FieldInfo f in Field(skrip.GetType()).Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(skrip, new AudioClip(f.Name));
        }
    }

    static void Tulis(string awalan, params string[] isi)
    {
        // Steps two at a time, so the argument count must be even; an odd count would read past
        // the end.
        for (int i = 0; i < isi.Length; i += 2)
        {
            Ambil<TextMeshProUGUI>(awalan + isi[i]).text = isi[i + 1];
        }
    }

    public static void Isi(object skrip, string nama, object nilai)
    {
        // First throws InvalidOperationException when the script has no public or [SerializeField]
        // field of that name. Private fields without the attribute can't be set this way.
        Field(skrip.GetType()).First(f => f.Name == nama).SetValue(skrip, nilai);
    }

    /// <summary>Fields that a Unity scene fills: public ones and those marked [SerializeField].</summary>
    static IEnumerable<FieldInfo> Field(Type t)
    {
        // The type must derive from MonoBehaviour, since the walk stops only there. DeclaredOnly
        // takes each level's own fields, which makes a base class's private serialized fields
        // visible too.
        for (; t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                {
                    yield return f;
                }
            }
        }
    }

    /// <summary>
    /// Every serialized object field still empty gets its own object, named "Script.field", under the
    /// script's object (or under the parent that <paramref name="induk"/> names for that field).
    /// </summary>
    static void IsiOtomatis(Component skrip, Func<string, Transform> induk = null)
    {
        foreach (FieldInfo f in Field(skrip.GetType()))
        {
            // Skips fields already set, arrays, and fields that aren't Unity objects, such as
            // strings and numbers.
            if (f.GetValue(skrip) != null || f.FieldType.IsArray || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
            {
                continue;
            }
            // The name uses the script object's name: MenuPanel's field Meja becomes
            // "MenuPanel.Meja".
            GameObject go = Obj(skrip.gameObject.name + "." + f.Name, induk?.Invoke(f.Name) ?? skrip.transform);
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(skrip, go);
            }
            else if (f.FieldType == typeof(Transform))
            {
                f.SetValue(skrip, go.transform);
            }
            else
            {
                // Other field types get a new component of exactly that type, added through the
                // generic AddComponent built for it.
                MethodInfo tambah = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType);
                f.SetValue(skrip, tambah.Invoke(go, null));
            }
        }
    }
}
