// Stand-in for the Photon PUN classic client (not rebuilt): the hidden main-thread handler and the
// connection to the relay (stubs/Servers/PhotonRelay.cs), which speaks newline-delimited JSON over TCP.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Photon
{
    /// <summary>
    /// Lives on a hidden DontDestroyOnLoad object; each frame it hands what the relay sent to
    /// PhotonNetwork, on the main thread.
    /// </summary>
    public class PhotonHandler : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            PhotonNetwork.DispatchIncoming();
        }
    }

    /// <summary>One TCP connection to the relay. A reader thread queues every message it receives.</summary>
    internal sealed class RelayConnection
    {
        internal struct Incoming
        {
            public RelayConnection Connection;
            public JObject Message;
        }

        /// <summary>Filled by the reader threads, drained by PhotonHandler.Update.</summary>
        internal static readonly ConcurrentQueue<Incoming> Queue = new ConcurrentQueue<Incoming>();

        private readonly string host;
        private readonly int port;
        private readonly TcpClient tcp = new TcpClient();
        private readonly object writeLock = new object();
        private StreamWriter writer;
        private volatile bool closedByClient;

        /// <summary>Set once the relay's welcome (with the user id) arrived.</summary>
        public volatile bool Welcomed;

        /// <summary>Set when the connection failed, was lost or was closed by Close.</summary>
        public volatile bool Closed;

        public RelayConnection(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public void Start()
        {
            var thread = new Thread(Run) { IsBackground = true, Name = "Photon relay reader" };
            thread.Start();
        }

        /// <summary>Closes the connection without reporting it as lost.</summary>
        public void Close()
        {
            lock (writeLock)
            {
                closedByClient = true;
                Closed = true;
                tcp.Close();
            }
        }

        public void Send(JObject message)
        {
            string line = message.ToString(Formatting.None);
            lock (writeLock)
            {
                if (writer == null || Closed)
                    return;
                try
                {
                    writer.Write(line + "\n");
                    writer.Flush();
                }
                catch (Exception)
                {
                    // the reader thread notices the lost connection
                }
            }
        }

        private void Run()
        {
            StreamReader reader;
            try
            {
                tcp.NoDelay = true;
                tcp.Connect(host, port);
                NetworkStream stream = tcp.GetStream();
                reader = new StreamReader(stream, new UTF8Encoding(false));
                lock (writeLock)
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
            }
            catch (Exception e)
            {
                Closed = true;
                if (!closedByClient)
                    Enqueue(new JObject { ["op"] = "connectFailed", ["error"] = e.Message });
                return;
            }

            try
            {
                string line;
                while ((line = reader.ReadLine()) != null && !closedByClient)
                {
                    JObject message = Wire.Parse(line);
                    if ((string)message["op"] == "welcome")
                    {
                        PhotonNetwork.player.UserId = (string)message["user"];
                        Welcomed = true;
                    }
                    Enqueue(message);
                }
            }
            catch (Exception)
            {
                // treated like the end of the stream
            }

            bool lost = !closedByClient;
            Closed = true;
            tcp.Close();
            if (lost)
                Enqueue(new JObject { ["op"] = "lost" });
        }

        private void Enqueue(JObject message)
        {
            Queue.Enqueue(new Incoming { Connection = this, Message = message });
        }
    }

    /// <summary>JSON parsing and the typed RPC arguments: each value goes as [type, value].</summary>
    internal static class Wire
    {
        public static JObject Parse(string line)
        {
            using (var reader = new JsonTextReader(new StringReader(line)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        /// <summary>Null (after logging why) when an argument has a type the wire does not carry.</summary>
        public static JArray EncodeArgs(object[] args, string methodName)
        {
            var list = new JArray();
            foreach (object arg in args)
            {
                if (arg == null)
                    list.Add(new JArray("null"));
                else if (arg is int)
                    list.Add(new JArray("int", (int)arg));
                else if (arg is long)
                    list.Add(new JArray("long", (long)arg));
                else if (arg is string)
                    list.Add(new JArray("string", (string)arg));
                else if (arg is bool)
                    list.Add(new JArray("bool", (bool)arg));
                else if (arg is float)
                    list.Add(new JArray("float", ((float)arg).ToString("G9", CultureInfo.InvariantCulture)));
                else
                {
                    UnityEngine.Debug.Log("PhotonView.RPC " + methodName + ": cannot send an argument of type " + arg.GetType() + " (int, long, string, bool, float only); not sent to the room");
                    return null;
                }
            }
            return list;
        }

        public static object[] DecodeArgs(JArray list)
        {
            var args = new object[list == null ? 0 : list.Count];
            for (int i = 0; i < args.Length; i++)
            {
                var pair = (JArray)list[i];
                string type = (string)pair[0];
                switch (type)
                {
                    case "null": args[i] = null; break;
                    case "int": args[i] = (int)pair[1]; break;
                    case "long": args[i] = (long)pair[1]; break;
                    case "string": args[i] = (string)pair[1]; break;
                    case "bool": args[i] = (bool)pair[1]; break;
                    case "float": args[i] = float.Parse((string)pair[1], CultureInfo.InvariantCulture); break;
                    default: throw new InvalidDataException("unknown argument type " + type);
                }
            }
            return args;
        }
    }
}
