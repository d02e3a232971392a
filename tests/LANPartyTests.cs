using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Job 30 and the LANParty rules. LANParty is static and every peer binds UDP port 2300, so these
// tests stay in this one class (never run at the same time). Broadcasts go to the loopback's
// broadcast address only.
public class LANPartyTests
{
    const string BroadcastAddress = "127.255.255.255";

    static Process Example(string arguments)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LANPartyExample.exe");
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.EnvironmentVariables["LANPARTY_BROADCAST"] = BroadcastAddress;
        return Process.Start(start);
    }

    [Fact]
    public void ClientPrintsTheServersAddressAndBothEnd()
    {
        using (Process server = Example("server Job30"))
        {
            Assert.Equal("server ready", server.StandardOutput.ReadLine());
            using (Process client = Example("client Job30"))
            {
                Assert.Equal("server address: 127.0.0.1", client.StandardOutput.ReadLine());
                Assert.True(client.WaitForExit(5000));
                Assert.Equal(0, client.ExitCode);
            }
            server.StandardInput.Close();
            Assert.True(server.WaitForExit(5000));
            Assert.Equal(0, server.ExitCode);
        }
    }

    // LANParty runs here as `role` of game Alpha with a peer: an example process, or this test
    // sending a packet itself ("wire <text>"). `found`: the address the client side stored ("" none).
    // Every packet on port 2300 is recorded meanwhile: an IPReplyAlpha goes out only when one is found.
    [Theory]
    [InlineData("client", "server Alpha", "127.0.0.1")] // the same game is answered; no port kept
    [InlineData("client", "client Alpha", "")] // only a server answers (neither client does)
    [InlineData("server", "client Beta", "")] // a server answers only its own game
    [InlineData("client", "wire IPReplyBeta", "")] // a client takes only its own game's reply
    public void OnlyAServerOfTheSameGameAnswers(string role, string peer, string found)
    {
        IPEndPoint broadcast = new IPEndPoint(IPAddress.Parse(BroadcastAddress), 2300);
        UdpClient wire = new UdpClient { EnableBroadcast = true };
        wire.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        wire.Client.Bind(new IPEndPoint(IPAddress.Any, 2300));
        Process example = null;
        string address = "";
        try
        {
            if (role == "client" && !peer.StartsWith("wire"))
            {
                example = Example(peer + " 3");
                if (peer.StartsWith("server"))
                {
                    Assert.Equal("server ready", example.StandardOutput.ReadLine());
                }
            }
            LANParty.Init("Alpha", 4);
            LANParty.remoteEndPoint = broadcast;
            LANParty.peerType = role;
            if (role == "server")
            {
                example = Example(peer + " 2");
                string line = example.StandardOutput.ReadLine();
                address = line.StartsWith("server address: ") ? line.Substring(16) : "";
            }
            else
            {
                for (int i = 0; i < 20 && LANParty.serverIPAddress.Length == 0; i++)
                {
                    LANParty.Broadcast(LANParty.ipRequestString + "Alpha");
                    if (peer.StartsWith("wire"))
                    {
                        byte[] packet = Encoding.UTF8.GetBytes(peer.Substring(5));
                        wire.Send(packet, packet.Length, broadcast);
                    }
                    Thread.Sleep(100);
                }
                Thread.Sleep(300); // the listening thread writes the address a character at a time
                address = LANParty.serverIPAddress;
            }
        }
        finally
        {
            LANParty.End();
            if (example != null && !example.WaitForExit(6000))
            {
                example.Kill();
            }
            example?.Dispose();
        }
        List<string> packets = new List<string>();
        while (wire.Available > 0)
        {
            IPEndPoint from = null;
            packets.Add(Encoding.UTF8.GetString(wire.Receive(ref from)));
        }
        wire.Close();
        Assert.Contains("IPRequest" + (peer == "client Beta" ? "Beta" : "Alpha"), packets);
        Assert.Equal(found, address);
        Assert.Equal(found.Length > 0, packets.Contains("IPReplyAlpha"));
    }
}
