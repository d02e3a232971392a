// Stand-in servers for the game (its servers are not rebuilt): starts the casino web service and the
// Photon relay on 127.0.0.1 and runs until killed.
// Usage: mono CasinoServers.exe [--web PORT] [--relay PORT]   (no option: both, on 8080 and 5055)
// Env: START_CHIPS (default 100000), START_DIAMONDS (default 0): a new player's chips and diamonds.
using System;
using System.Globalization;
using System.Threading;

namespace CasinoServers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int? webPort = null, relayPort = null;
            const string usage = "usage: CasinoServers.exe [--web PORT] [--relay PORT]";
            for (int i = 0; i < args.Length; i += 2)
            {
                int port;
                if (i + 1 >= args.Length || !int.TryParse(args[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port > 65535)
                    return Fail(usage);
                if (args[i] == "--web")
                    webPort = port;
                else if (args[i] == "--relay")
                    relayPort = port;
                else
                    return Fail(usage);
            }
            if (webPort == null && relayPort == null)
            {
                webPort = 8080;
                relayPort = 5055;
            }

            long startChips;
            int startDiamonds;
            if (!long.TryParse(Environment.GetEnvironmentVariable("START_CHIPS") ?? "100000", NumberStyles.None, CultureInfo.InvariantCulture, out startChips))
                return Fail("START_CHIPS must be a whole number");
            if (!int.TryParse(Environment.GetEnvironmentVariable("START_DIAMONDS") ?? "0", NumberStyles.None, CultureInfo.InvariantCulture, out startDiamonds))
                return Fail("START_DIAMONDS must be a whole number");

            if (webPort != null)
            {
                var web = new WebService(webPort.Value, startChips, startDiamonds);
                web.Start();
                Console.WriteLine("web service on 127.0.0.1:" + web.Port);
            }
            if (relayPort != null)
            {
                var relay = new PhotonRelay(relayPort.Value);
                relay.Start();
                Console.WriteLine("photon relay on 127.0.0.1:" + relay.Port);
            }

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            return 2;
        }
    }
}
