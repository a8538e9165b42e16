// The host example: opens the login scene, then reads one command a line from standard input
// (type, select, click, press, release, open, close, wait, show) and prints what changed on screen.
using System;

public static class Program
{
    public static void Main()
    {
        var layar = new Layar();
        Console.Write(layar.Perubahan());
        string baris;
        while ((baris = Console.ReadLine()) != null)
        {
            if (baris.Trim().Length == 0 || baris.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + baris);
            Console.Write(layar.Jalankan(baris));
        }
    }
}
