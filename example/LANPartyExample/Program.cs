using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

/// <summary>
/// A caller of the LANParty library, and no more:
///   LANPartyExample server &lt;game name&gt; [seconds]   answers clients of that game until standard
///                                                   input closes (or for that many seconds)
///   LANPartyExample client &lt;game name&gt; [seconds]   asks for a server of that game and prints its
///                                                   address (gives up after 10 seconds by default)
/// The broadcast goes to the address in LANPARTY_BROADCAST (default 127.255.255.255, the
/// loopback's broadcast address: every peer on this machine bound to port 2300).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2 || args.Length > 3 || (args[0] != "server" && args[0] != "client"))
        {
            Console.Error.WriteLine("usage: LANPartyExample server|client <game name> [seconds]");
            return 2;
        }
        string gameName = args[1];
        double seconds = args.Length > 2 ? double.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture) : -1;
        string broadcast = Environment.GetEnvironmentVariable("LANPARTY_BROADCAST");
        if (string.IsNullOrEmpty(broadcast))
        {
            broadcast = "127.255.255.255";
        }

        LANParty.Init(gameName, 4);
        // Init aims at 255.255.255.255; the setting replaces that before anything is sent.
        LANParty.remoteEndPoint = new IPEndPoint(IPAddress.Parse(broadcast), 2300);

        if (args[0] == "server")
        {
            LANParty.peerType = "server";
            Console.WriteLine("server ready");
            Console.Out.Flush();
            if (seconds >= 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
            }
            else
            {
                Console.In.ReadToEnd();
            }
            LANParty.End();
            return 0;
        }

        LANParty.peerType = "client";
        var clock = Stopwatch.StartNew();
        double timeout = seconds >= 0 ? seconds : 10;
        while (LANParty.serverIPAddress.Length == 0 && clock.Elapsed.TotalSeconds < timeout)
        {
            LANParty.Broadcast(LANParty.ipRequestString + gameName);
            Thread.Sleep(200);
        }
        // The listening thread writes the address a character at a time; read it once it is steady.
        string address = LANParty.serverIPAddress;
        if (address.Length > 0)
        {
            while (true)
            {
                Thread.Sleep(50);
                string again = LANParty.serverIPAddress;
                if (again.Length > 0 && again == address)
                {
                    break;
                }
                address = again;
            }
        }
        LANParty.End();
        if (address.Length == 0)
        {
            Console.WriteLine("no server of " + gameName + " found");
            return 1;
        }
        Console.WriteLine("server address: " + address);
        return 0;
    }
}
