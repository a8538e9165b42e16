// Stand-in for the game's server, not the server: the in-memory records it keeps (users, chat,
// tables and their history).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Pemain
    {
        public string Username, Password, Bank, NamaRekening, NomerRekening, NomerHandphone, Email;
        public int Deposit;
        public string Port;                       // current session, null when none
        public int Arrived;                       // deposit arrivals not yet reported by CekDeposit
        public List<int> Pending = new List<int>(); // deposit confirmations waiting for the operator
    }

    public class Pesan
    {
        public string Dari, Ke, Isi;
        public bool Dibaca;
    }

    public class Riwayat
    {
        public string Kode, Kartu, Nama, Win, Tanggal, Tutup;
    }

    public class Kiriman
    {
        public string[] Kartu;
        public string Kode;                       // jackpot code or null
    }

    public class Meja
    {
        public int Nomor;
        public string Room;                       // the room word of PilihRoom (1000c … x20)
        public string Tipe;                       // the room as the seated player's client names it
        public string User;                       // null = free
        public string Colok = "A";
        public string RoyalFlush = "40000", FiveKing = "20000", StrFlush = "10000", FourKing = "5000";
        public string[] L = { "50", "25", "15", "10", "07", "05", "04" };
        public string Data;                       // current dealt hand
        public int Ronde;
        public Queue<Kiriman> Antrian = new Queue<Kiriman>();
        public List<Riwayat> Histori = new List<Riwayat>(); // newest first
        public Dictionary<string, string> Simpan; // fields saved by MasukKartu, null when none

        public void Kosongkan() { User = null; Simpan = null; }
    }

    public class WinLine
    {
        public int Nomor;
        public string Teks;
    }
}
