/*
 * Drives the registration form through Permainan's typed commands and reads the warning popup
 * after each press of the register button, walking the form's checks in the order they fire and
 * then the server's refusals of a taken account number and a taken name. Other tests cover how
 * typing filters the username, how the bank choice shows, hides and empties the account-number
 * field, and the password show/hide toggle. The last test calls the encryption, hash and IP
 * helpers directly. Deriving from Ujian logs out earlier players and fails any test during which a
 * script threw.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Permainan;

/// <summary>The registration form's rules, and the small helpers the client uses.</summary>
public class RegistrasiTests : Ujian
{
    /// <summary>
    /// The same text appears for a name that is too short or too long, so both cases assert against
    /// it.
    /// </summary>
    const string AturanUsername = "USERNAME YANG DIPERBOLEHKAN\n3 SAMPAI 15 HURUF / ANGKA\nDAN\nMAKSIMUM 1 SPASI";
    const string AturanPassword = "PEMBUATAN PASSWORD\nMINIMAL 6 DIGIT DAN MAKSIMAL 8 DIGIT";

    /// <summary>Closes the popup, presses the register button, and returns what the popup says.</summary>
    static string Cek()
    {
        // Closing the popup first means that seeing it again can only come from this press.
        Jalankan("close PeringatanRegister.panel", "click RegistrasiLoginScript.CekRegistrasi");
        Assert.True(Tampil("PeringatanRegister.panel"));
        return Teks("PeringatanRegister.pesan");
    }

    /// <summary>A paste: the whole text lands at once and the on-change handler runs once.</summary>
    static void Tempel(string teks)
    {
        // Writing the text directly skips the per-keystroke path that the type command takes.
        // Calling UseUsername by hand stands in for the single change event of a paste.
        Layar.Cari("RegistrasiLoginScript.username").GetComponent<InputField>().text = teks;
        Layar.Cari("RegistrasiLoginScript").GetComponent<RegistrasiLoginScript>().UseUsername();
    }

    static InputField Password() => Layar.Cari("RegistrasiLoginScript.password").GetComponent<InputField>();

    [Fact]
    public void Registrasi_ditolak_tiap_aturan_dan_server()
    {
        // lama is registered first to serve as the taken name, while baru should never be stored.
        string lama = NamaBaru(), baru = NamaBaru();
        // Worked example: for a name such as T3X456, removing T and X leaves 3456, so the account
        // number is 93456.
        string rekening = "9" + lama.Replace("T", "").Replace("X", "");
        Buka();
        Daftar(lama, rekening: rekening);

        Jalankan("open RegistrasiLoginScript");
        Assert.Equal("USERNAME BELUM DIISI", Cek());
        Jalankan("type RegistrasiLoginScript.username AB");
        Assert.Equal(AturanUsername, Cek());
        Jalankan("type RegistrasiLoginScript.username ABCDEFGHIJKLMNOP");
        Assert.Equal(AturanUsername, Cek());
        // Typing never lets a second space in; a paste does (only the last character is filtered).
        Tempel("a b c");
        Assert.Equal("A B C", Teks("RegistrasiLoginScript.username"));
        Assert.Equal(AturanUsername, Cek());

        Jalankan("type RegistrasiLoginScript.username " + baru);
        Assert.Equal("PASSWORD BELUM DIISI", Cek());
        Jalankan("type RegistrasiLoginScript.password 12345");
        Assert.Equal(AturanPassword, Cek());
        Jalankan("type RegistrasiLoginScript.password 123456789");
        Assert.Equal(AturanPassword, Cek());

        Jalankan("type RegistrasiLoginScript.password rahasia");
        Assert.Equal("NAMA REKENING BELUM DIISI", Cek());
        Jalankan("type RegistrasiLoginScript.namarekening budi");
        Assert.Equal("NOMER REKENING BELUM DIISI", Cek());
        Jalankan("select RegistrasiLoginScript.bank 1", "type RegistrasiLoginScript.nomerrekening 12345678901");
        Assert.Equal("PENULIASAN NOMER REKENING\nBCA\nHANYA MENGGUNAKAN 10 DIGIT", Cek());
        // This is the number lama registered with. It passes the form's own checks, so the
        // server's refusal comes only once the phone number is filled.
        Jalankan("type RegistrasiLoginScript.nomerrekening " + rekening);
        Assert.Equal("NOMER HP BELUM DIISI", Cek());

        Jalankan("type RegistrasiLoginScript.nomerhandphone 0812");
        Assert.Equal("NOMER REKENING TIDAK BISA DIGUNAKAN\nSILAHKAN MEMILIH NOMER REKENING LAIN", Cek());
        // Swapping the leading 9 for 8 gives a number nobody holds, which leaves the taken
        // username as the only refusal.
        Jalankan("type RegistrasiLoginScript.username " + lama, "type RegistrasiLoginScript.nomerrekening 8" + rekening.Substring(1));
        Assert.Equal("USERNAME SUDAH ADA YANG MENGGUNAKAN\nSILAHKAN MEMILIH USERNAME LAIN", Cek());
        // A refusal leaves the form open with its fields as typed.
        Assert.True(Tampil("RegistrasiLoginScript"));
        Assert.Equal(lama, Teks("RegistrasiLoginScript.username"));

        // Neither refusal stored anything: the new name cannot log in.
        Assert.Equal("Fail", Kirim("Login", ("username", baru), ("password", "RAHASIA")));
    }

    [Fact]
    public void Username_disaring_saat_diketik()
    {
        Buka();
        // Traced from the result: letters are upper-cased and the @ signs are dropped. Only the
        // first dot, space and hyphen after the first letter survive, so "ab.c.d" becomes "AB.CD"
        // and "f-g-h" becomes "F-GH".
        Jalankan("open RegistrasiLoginScript", "type RegistrasiLoginScript.username @.- ab.c.d e f-g-h@i");
        Assert.Equal("AB.CD EF-GHI", Teks("RegistrasiLoginScript.username"));
    }

    [Fact]
    public void Pilih_bank_menyembunyikan_nomer_rekening()
    {
        Buka();
        Jalankan("open RegistrasiLoginScript", "select RegistrasiLoginScript.bank 1", "type RegistrasiLoginScript.nomerrekening 123456");
        Assert.True(Tampil("RegistrasiLoginScript.nomerrekening"));
        // Bank 0 hides the field and empties it. Picking another bank shows the field again, still
        // empty.
        Jalankan("select RegistrasiLoginScript.bank 0");
        Assert.False(Tampil("RegistrasiLoginScript.nomerrekening"));
        Assert.Equal("", Teks("RegistrasiLoginScript.nomerrekening"));
        Jalankan("select RegistrasiLoginScript.bank 2");
        Assert.True(Tampil("RegistrasiLoginScript.nomerrekening"));
        Assert.Equal("", Teks("RegistrasiLoginScript.nomerrekening"));
    }

    [Fact]
    public void Tombol_hint_password_bergantian()
    {
        Buka();
        Jalankan("open RegistrasiLoginScript", "type RegistrasiLoginScript.password rahasia");
        Image mata = Layar.Cari("RegistrasiLoginScript.tombolPassword").GetComponent<Image>();
        Assert.Equal(InputField.ContentType.Password, Password().contentType);
        // Each click flips both the content type and the eye sprite. The text, upper-cased by the
        // field, survives both flips.
        Jalankan("click RegistrasiLoginScript.ShowHintPassword");
        Assert.Equal(InputField.ContentType.Standard, Password().contentType);
        Assert.Equal("mata 1", mata.sprite.name);
        Jalankan("click RegistrasiLoginScript.ShowHintPassword");
        Assert.Equal(InputField.ContentType.Password, Password().contentType);
        Assert.Equal("mata 0", mata.sprite.name);
        Assert.Equal("RAHASIA", Password().text);
    }

    [Fact]
    public void Enkripsi_hash_dan_ip()
    {
        // Encryption is deterministic, and the fixed expected value below depends on that.
        string sandi = AESEncrypt.Encrypt("BUDI 123");
        Assert.Equal(sandi, AESEncrypt.Encrypt("BUDI 123"));
        // CFB with a zero IV and the SHA-256 of the key phrase: the value the server decrypts.
        Assert.Equal("QlMx738W6DMf", sandi);
        Assert.Equal("BUDI 123", AESEncrypt.Decrypt(sandi));
        Assert.Equal("Tidak ada", AESEncrypt.Decrypt(AESEncrypt.Encrypt("Tidak ada")));

        // Both hash helpers must agree and return lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.Encrypt("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Script.Encrypt("abc"));

        // Only the address's shape is checked, because the value depends on the machine.
        string ip = IPManager.GetIpv4();
        Assert.Matches(@"^\d{1,3}(\.\d{1,3}){3}$", ip);
        Assert.True(IPAddress.TryParse(ip, out _));
    }
}
