/*
 * Drives the play screen's services by running command strings in order through Jalankan (type,
 * click, open, select, wait) and then checking the texts, visibility and enabled state that
 * follow. Each test first calls Masuk, which returns the username it is logged in with; some pass
 * a starting deposit. Operator acts from the operator side, for chat replies and deposit
 * approvals. Steps run through Putus are expected to end on the connection-failed popup. Short
 * waits give the screen time to take in changes made from outside, such as an operator reply or an
 * approved deposit.
 */
using UnityEngine.UI;
using Xunit;
using static Permainan;

/// <summary>The play screen's services: chat, change password, bank, version label, option buttons.</summary>
public class LayananTests : Ujian
{
    /// <summary>
    /// Buka brings up the login screen again; the final one-second wait gives the login reply time
    /// to reach the screen before the caller reads it.
    /// </summary>
    static void Login(string nama, string password)
    {
        Buka();
        Jalankan("type LoginScript.username " + nama, "type LoginScript.password " + password, "click LoginScript.Login", "wait 1");
    }

    /// <summary>
    /// Every refusal and confirmation on the play screen is read from this one popup text, so each
    /// check sees only the latest message.
    /// </summary>
    static string Popup() => Teks("PeringatanPlay.pesan");

    [Fact]
    public void Chat_main_dengan_operator()
    {
        string nama = Masuk();
        // Opening the chat shows the operator greeting followed by a blank line. Sending while the
        // message field is empty is refused by the popup and adds nothing to the chat.
        Jalankan("open ChatPlayScript", "click ChatPlayScript.PesanChat");
        Assert.Equal("HALO, SILAHKAN KIRIM PESAN KE OPERATOR\n\n", Teks("MenuPanel.Chatting"));
        Jalankan("click ChatPlayScript.KirimPesanChat");
        Assert.Equal("PESAN BELUM DIISI\nTERIMA KASIH", Popup());

        // A sent line appears as the username, a colon and the text, and the input is emptied so
        // the next message starts blank.
        Jalankan("type ChatPlayScript.Pesan minta bonus", "click ChatPlayScript.KirimPesanChat");
        Assert.EndsWith(nama + " : minta bonus\n", Teks("MenuPanel.Chatting"));
        Assert.Equal("", Teks("ChatPlayScript.Pesan"));

        // The reply is addressed to the player's username. It is checked only after a four-second
        // wait, which lets the screen take it in by itself.
        Operator("operator/pesan", ("user", nama), ("pesan", "sedang diproses"));
        Jalankan("wait 4");
        Assert.EndsWith("Operator : sedang diproses\n", Teks("MenuPanel.Chatting"));
    }

    [Fact]
    public void Pesan_operator_membuka_chat_sendiri()
    {
        string nama = Masuk();
        // With no message waiting, the chat stays closed. After an operator message, one wait
        // opens it, and a second wait is needed before the reply text shows.
        Jalankan("wait 4");
        Assert.False(Tampil("ChatPlayScript"));
        Operator("operator/pesan", ("user", nama), ("pesan", "ada promo"));
        Jalankan("wait 4");
        Assert.True(Tampil("ChatPlayScript"));
        Jalankan("wait 4");
        Assert.EndsWith("Operator : ada promo\n", Teks("MenuPanel.Chatting"));
    }

    [Fact]
    public void Ganti_password_berlaku_di_login_berikutnya()
    {
        string nama = Masuk();
        // The change needs the old password, the new one and the new one repeated. On success the
        // new-password field is cleared.
        Jalankan("open GantiPasswordScript",
            "type GantiPasswordScript.PasswordLama rahasia",
            "type GantiPasswordScript.PasswordBaru baru123",
            "type GantiPasswordScript.PasswordBaruUlangi baru123",
            "click GantiPasswordScript.GantiPassword");
        Assert.Equal("CHANGE PASSWORD SUCCESS", Popup());
        Assert.Equal("", Teks("GantiPasswordScript.PasswordBaru"));

        // The old password now gets the login refusal. Retyping only the password works, because
        // the username field keeps its text.
        Login(nama, "rahasia");
        Assert.Equal("LOGIN GAGAL\nUSERNAME ATAU PASSWORD SALAH", Teks("Peringatan.pesan"));
        Jalankan("type LoginScript.password baru123", "click LoginScript.Login", "wait 1");
        Assert.Equal(nama, Teks("MenuPanel.Username"));
    }

    [Fact]
    public void Ganti_password_penolakannya_dan_hint()
    {
        Masuk();
        Jalankan("open GantiPasswordScript");
        (string lama, string baru, string ulangi, string pesan)[] kasus =
        {
            ("", "baru123", "baru123", "PASSWORD LAMA BELUM DIISI"),
            ("rahasia", "", "baru123", "PASSWORD BARU BELUM DIISI"),
            ("rahasia", "baru1", "baru1", "PASSWORD BARU < 6"),
            ("rahasia", "baru123456789", "baru123456789", "PASSWORD BARU > 12"),
            ("rahasia", "baru123", "", "PASSWORD VERIFIKASI BELUM DIISI"),
            ("rahasia", "baru123", "baru124", "PASSWORD VERIFIKASI SALAH"),
            ("salah99", "baru123", "baru123", "PASSWORD LAMA SALAH"),
        };
        // Each row fills all three fields afresh and breaks one rule, and the popup names that
        // rule. 'baru1' has 5 characters, below 6; 'baru123456789' has 13, above 12. The
        // wrong-old-password row is valid in every other field.
        foreach (var k in kasus)
        {
            Jalankan("type GantiPasswordScript.PasswordLama " + k.lama,
                "type GantiPasswordScript.PasswordBaru " + k.baru,
                "type GantiPasswordScript.PasswordBaruUlangi " + k.ulangi,
                "click GantiPasswordScript.GantiPassword");
            Assert.Equal(k.pesan, Popup());
        }

        // The hint button toggles the repeat field between plain and hidden entry: Standard after
        // one click, Password after two. The old-password field is Password after both clicks.
        var field = Layar.Cari("GantiPasswordScript.PasswordBaruUlangi").GetComponent<InputField>();
        Jalankan("click GantiPasswordScript.ShowHintPassword");
        Assert.Equal(InputField.ContentType.Standard, field.contentType);
        Jalankan("click GantiPasswordScript.ShowHintPassword");
        Assert.Equal(InputField.ContentType.Password, field.contentType);
        Assert.Equal(InputField.ContentType.Password, Layar.Cari("GantiPasswordScript.PasswordLama").GetComponent<InputField>().contentType);
    }

    [Fact]
    public void Bank_informasi_dan_konfirmasi_deposit_yang_tiba()
    {
        string nama = Masuk(100000);
        // With the connection cut, confirming a deposit ends on the connection popup, and neither
        // the loading screen nor the chat is left open.
        Putus("open BankScript.CanvasBank", "open BankScript.CanvasKonfirmasiDeposit", "click BankScript.KonfirmasiDeposit");
        Assert.Equal("KONEKSI GAGAL\nSILAHKAN COBA LAGI", Popup());
        Assert.False(Tampil("Loading"));
        Assert.False(Tampil("ChatPlayScript"));
        Jalankan("click BankScript.InformasiRekening");
        Assert.Equal("BCA 1234567890 A/N OPERATOR", Teks("BankScript.InfoRekening"));

        // The confirmation form is prefilled with the bank and the holder's name. A typed amount
        // is shown with thousands separators, so 500000 becomes 500,000.
        Jalankan("open BankScript.CanvasKonfirmasiDeposit", "click BankScript.KonfirmasiDeposit");
        Assert.Equal("BCA", Teks("BankScript.BankKonfirmasiDeposit"));
        Assert.Equal("NAMA " + nama, Teks("BankScript.NamaRekeningKonfirmasiDeposit"));
        Jalankan("type BankScript.NilaiRupiahKonfirmasiDeposit 500000");
        Assert.Equal("500,000", Teks("BankScript.NilaiRupiahKonfirmasiDeposit"));
        // Sending closes the bank and leaves the deposit at 100,000. Only after the operator
        // approves and four seconds pass does it reach 600,000, which is 100,000 plus 500,000.
        Jalankan("click BankScript.KirimKonfirmasiDeposit");
        Assert.Equal("KONFIRMASI DEPOSIT BERHASIL", Popup());
        Assert.False(Tampil("BankScript.CanvasBank"));
        Assert.Equal("100,000", Teks("MenuPanel.Deposit"));

        Assert.Equal("Success", Operator("operator/deposit", ("user", nama)));
        Jalankan("wait 4");
        Assert.Equal("600,000", Teks("MenuPanel.Deposit"));
    }

    [Fact]
    public void Bank_tarik_deposit_dan_penolakannya()
    {
        string nama = Masuk(500000);
        // The withdraw form shows the current deposit as its balance.
        Jalankan("open BankScript.CanvasBank", "open BankScript.CanvasPenarikanDeposit", "click BankScript.PenarikanDeposit");
        Assert.Equal("500,000", Teks("BankScript.SaldoPenarikanDeposit"));
        (string nilai, string password, string pesan)[] kasus =
        {
            ("550000", "rahasia", "WITHDRAW GAGAL! NILAI MELEBIHI BALANCE"),
            ("70000", "rahasia", "WITHDRAW HARUS KELIPATAN 50,000"),
            ("100000", "", "PASSWORD BELUM DIISI"),
            ("100000", "salah99", "PASSWORD SALAH"),
        };
        // Each row types both fields. 550000 exceeds the 500,000 balance, 70000 is not a multiple
        // of 50,000, and the last two rows fail on the password. None of them changes the deposit.
        foreach (var k in kasus)
        {
            Jalankan("type BankScript.PenarikanSaldoDeposit " + k.nilai, "type BankScript.PasswordPenarikanDeposit " + k.password,
                "click BankScript.KirimPenarikanDeposit");
            Assert.Equal(k.pesan, Popup());
        }
        Assert.Equal("500,000", Teks("MenuPanel.Deposit"));

        // Only the password is retyped: the amount field still holds 100000 from the last row. So
        // 500,000 drops to 400,000, and a new login shows the same figure.
        Jalankan("type BankScript.PasswordPenarikanDeposit rahasia", "click BankScript.KirimPenarikanDeposit");
        Assert.Equal("WITHDRAW DEPOSIT BERHASIL!\nNEW BALANCE : <color=green><size=16>400,000</size></color>", Popup());
        Assert.Equal("400,000", Teks("MenuPanel.Deposit"));
        Assert.False(Tampil("BankScript.CanvasBank"));

        Login(nama, "rahasia");
        Assert.Equal("400,000", Teks("MenuPanel.Deposit"));
    }

    [Fact]
    public void Bank_transfer_deposit_dan_penolakannya()
    {
        // The first account is the receiver. The second, logged in last, does the sending.
        string penerima = Masuk(100000);
        string nama = Masuk(500000);
        Jalankan("open BankScript.CanvasBank", "open BankScript.CanvasTransferDeposit", "click BankScript.PenerimaDeposit");
        Assert.Equal("500,000", Teks("BankScript.SaldoTransferDeposit"));
        // The receiver list leaves out the sender's own name, and the receiver must sit above
        // index 0. While the list is still at index 0, sending is refused with the pick-a-receiver
        // popup.
        var daftar = Layar.Cari("BankScript.NamaPenerimaTransferDeposit").GetComponent<Dropdown>().options;
        Assert.DoesNotContain(daftar, o => o.text == nama);
        int ke = daftar.FindIndex(o => o.text == penerima);
        Assert.True(ke > 0);

        Jalankan("type BankScript.TransferSaldoDeposit 100000", "type BankScript.PasswordTransferDeposit rahasia", "click BankScript.KirimTransferDeposit");
        Assert.Equal("SILAHKAN PILIH USER TUJUAN", Popup());
        Jalankan("select BankScript.NamaPenerimaTransferDeposit " + ke);
        (string nilai, string password, string pesan)[] kasus =
        {
            ("550000", "rahasia", "TRANSFER GAGAL! NILAI MELEBIHI BALANCE"),
            ("120000", "rahasia", "TRANSFER HARUS KELIPATAN 50,000"),
            ("100000", "salah99", "PASSWORD SALAH"),
        };
        // 550000 exceeds the balance and 120000 is not a multiple of 50,000. After the last row
        // the amount field holds 100000.
        foreach (var k in kasus)
        {
            Jalankan("type BankScript.TransferSaldoDeposit " + k.nilai, "type BankScript.PasswordTransferDeposit " + k.password,
                "click BankScript.KirimTransferDeposit");
            Assert.Equal(k.pesan, Popup());
        }

        // Retyping the password sends that 100000. The sender goes from 500,000 to 400,000, and
        // the receiver, once logged in, holds 100,000 plus 100,000.
        Jalankan("type BankScript.PasswordTransferDeposit rahasia", "click BankScript.KirimTransferDeposit");
        Assert.Equal("TRANSFER DEPOSIT BERHASIL!\nNEW BALANCE : <color=green><size=16>400,000</size></color>", Popup());
        Assert.Equal("400,000", Teks("MenuPanel.Deposit"));

        Login(penerima, "rahasia");
        Assert.Equal("200,000", Teks("MenuPanel.Deposit"));
        Login(nama, "rahasia");
        Assert.Equal("400,000", Teks("MenuPanel.Deposit"));
    }

    [Fact]
    public void Label_versi()
    {
        Masuk();
        Jalankan("click InfoScript.SetVersi");
        // The label is "Version" followed by DataStatic.AplicationVersion.
        Assert.Equal("Version " + DataStatic.AplicationVersion, Teks("InfoScript.Versi"));
    }

    [Fact]
    public void Tombol_pilihan_mati_selama_ronde()
    {
        Masuk(500000);
        // CekPilihan shows the option buttons: on before any bet, off once a bet is placed at a
        // table, and on again after the deal settles and the bet is back to 0.
        Jalankan("click MenuPanel.CekPilihan");
        Assert.True(Aktif("MenuPanel.TombolSetting"));
        Assert.True(Aktif("MenuPanel.TombolChangePassword"));

        Duduk("Room1000c", "c2d4h6s8c0dQh3");
        Jalankan("press", "release", "click MenuPanel.bet", "wait 2", "click MenuPanel.CekPilihan");
        Assert.False(Aktif("MenuPanel.TombolSetting"));
        Assert.False(Aktif("MenuPanel.TombolChangePassword"));

        Jalankan("click MenuPanel.deal", "wait 5", "click MenuPanel.CekPilihan");
        Assert.Equal("0", Teks("MenuPanel.BetSatu"));
        Assert.True(Aktif("MenuPanel.TombolSetting"));
        Assert.True(Aktif("MenuPanel.TombolChangePassword"));
    }
}
