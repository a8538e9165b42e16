/*
 * Checks the login screen by typed commands: registering and then logging in, the order of login
 * refusals, and the chat with the operator before login. Chat lines sent from here are labelled
 * with the machine's IPv4 address, and operator replies are addressed to that same address.
 */
using Xunit;
using static Permainan;

/// <summary>The login screen: registration, login, chat with the operator.</summary>
public class LoginTests : Ujian
{
    [Fact]
    public void Registrasi_lalu_login_membuka_layar_main()
    {
        string nama = NamaBaru();
        Buka();
        // The name is typed in lower case, and the account number is "55", then the name's length,
        // then "123". The later login types nama as given, and the screen shows it that way.
        Jalankan("open RegistrasiLoginScript",
            "type RegistrasiLoginScript.username " + nama.ToLower(),
            "type RegistrasiLoginScript.password rahasia",
            "select RegistrasiLoginScript.bank 1",
            "type RegistrasiLoginScript.namarekening budi",
            "type RegistrasiLoginScript.nomerrekening 55" + nama.Length + "123",
            "type RegistrasiLoginScript.nomerhandphone 0812",
            "click RegistrasiLoginScript.CekRegistrasi");
        Assert.Equal("REGISTRASI BERHASIL\nSILAHKAN LOGIN BEBERAPA SAAT LAGI", Teks("PeringatanRegister.pesan"));
        Assert.False(Tampil("RegistrasiLoginScript"));

        // After login the name is on screen and in DataGlobal.instance, the deposit starts at 0,
        // and the first message greets the player by name.
        Jalankan("type LoginScript.username " + nama, "type LoginScript.password rahasia", "click LoginScript.Login", "wait 1");
        Assert.Equal(nama, Teks("MenuPanel.Username"));
        Assert.Equal("0", Teks("MenuPanel.Deposit"));
        Assert.Equal("SELAMAT DATANG " + nama + "\nSILAHKAN PILIH ROOM DAN MEJA", Teks("MenuPanel.PesanPertamaText"));
        Assert.Equal(nama, DataGlobal.instance.Username);
    }

    [Fact]
    public void Login_ditolak_dan_field_kosong()
    {
        string nama = NamaBaru();
        Buka();
        Daftar(nama);
        // The checks come in order: empty username first, then empty password, then a wrong
        // password, each leaving the login screen up.
        Jalankan("click LoginScript.Login");
        Assert.Equal("USERNAME BELUM DIISI", Teks("Peringatan.pesan"));
        Jalankan("type LoginScript.username " + nama, "click LoginScript.Login");
        Assert.Equal("PASSWORD BELUM DIISI", Teks("Peringatan.pesan"));
        Jalankan("type LoginScript.password salah", "click LoginScript.Login");
        Assert.Equal("LOGIN GAGAL\nUSERNAME ATAU PASSWORD SALAH", Teks("Peringatan.pesan"));
        Assert.True(Tampil("LoginScript"));
    }

    [Fact]
    public void Chat_login_dengan_operator()
    {
        Buka();
        Jalankan("open ChatLogin");
        Assert.Equal("Operator : SELAMAT DATANG, ADA YANG BISA KAMI BANTU?\n", Teks("ChatLogin.Chatting"));
        Jalankan("click ChatLogin.KirimPesanChat");
        Assert.Equal("PESAN BELUM DIISI\nTERIMA KASIH", Teks("Peringatan.pesan"));

        Jalankan("type ChatLogin.Pesan lupa password", "click ChatLogin.KirimPesanChat");
        // The sender label is what IPManager.GetIpv4 returns, and the operator reply is sent to
        // that address.
        string ip = IPManager.GetIpv4();
        Assert.EndsWith(ip + " : lupa password\n", Teks("ChatLogin.Chatting"));
        Assert.Equal("", Teks("ChatLogin.Pesan"));

        Operator("operator/pesan", ("user", ip), ("pesan", "silahkan daftar ulang"));
        Jalankan("wait 4");
        Assert.EndsWith("Operator : silahkan daftar ulang\n", Teks("ChatLogin.Chatting"));
    }
}
