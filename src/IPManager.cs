/*
 * Returns the first IPv4 address that DNS resolves for the local host name, as text, or null if
 * none of those addresses is IPv4.
 */
using System.Net;
using System.Net.Sockets;

public class IPManager
{
    public static string GetIpv4()
    {
        return GetIpv4Mobile();
    }
    private static string GetIpv4Mobile()
    {
        foreach (var ip in Dns.GetHostAddresses(Dns.GetHostName()))
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return ip.ToString();
            }
        }
        return null;
    }
}
