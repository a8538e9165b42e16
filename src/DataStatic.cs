/*
 * Builds every request address once, the first time the class is used, by appending a fixed path
 * to one base address. Scripts such as LoginScript and MenuPanel post their forms to these fields,
 * so moving the server means changing only the base.
 */
using System;

/// <summary>
/// The game's version and the address of every request to the game server. The server's base
/// address comes from the GAME_SERVER_URL setting, and is this machine when it is not set.
/// </summary>
public static class DataStatic
{
    public const string AplicationVersion = "1.0.0";

    public static readonly string Server = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";

    /// <summary>
    /// Static initializers run in the order written, so Server is set before these are built from
    /// it. Placed above Server, each would be built from null and hold only its path, such as
    /// "Registrasi".
    /// </summary>
    public static readonly string Registrasi = Server + "Registrasi";
    public static readonly string Login = Server + "Login";
    public static readonly string Logout = Server + "Logout";
    public static readonly string CekPort = Server + "CekPort";
    public static readonly string CekDeposit = Server + "CekDeposit";
    public static readonly string CekTanggal = Server + "CekTanggal";
    public static readonly string Pengumuman = Server + "Pengumuman";

    public static readonly string PesanPertama = Server + "PesanPertama";
    public static readonly string PesanPertamaChat = Server + "PesanPertamaChat";
    public static readonly string TerimaPesanChat = Server + "TerimaPesanChat";
    public static readonly string KirimPesanChat = Server + "KirimPesanChat";
    public static readonly string CekPesan = Server + "CekPesan";

    public static readonly string GantiPassword = Server + "GantiPassword";

    public static readonly string InformasiRekening = Server + "InformasiRekening";
    public static readonly string KonfirmasiDeposit = Server + "KonfirmasiDeposit";
    public static readonly string KirimKonfirmasiDeposit = Server + "KirimKonfirmasiDeposit";
    public static readonly string KirimPenarikanDeposit = Server + "KirimPenarikanDeposit";
    public static readonly string PenerimaDeposit = Server + "PenerimaDeposit";
    public static readonly string KirimTransferDeposit = Server + "KirimTransferDeposit";

    public static readonly string PilihRoom = Server + "PilihRoom";
    public static readonly string CekHistori = Server + "CekHistori";
    public static readonly string MasukMeja = Server + "MasukMeja";
    public static readonly string MasukTipe = Server + "MasukTipe";
    public static readonly string AwalMain = Server + "AwalMain";
    public static readonly string MasukKartu = Server + "MasukKartu";
    public static readonly string KartuBaru = Server + "KartuBaru";
    public static readonly string UbahColok = Server + "UbahColok";
    public static readonly string MasukCoin = Server + "MasukCoin";
    public static readonly string KeluarCoin = Server + "KeluarCoin";
    public static readonly string Refresh = Server + "Refresh";
    public static readonly string RefreshWin = Server + "RefreshWin";
    public static readonly string Keluar = Server + "Keluar";
}
