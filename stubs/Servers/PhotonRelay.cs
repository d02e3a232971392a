// Stand-in for the Photon cloud (a game's server, not rebuilt): a small relay on 127.0.0.1 for the
// PUN client stand-in (stubs/Photon). TCP, one JSON message per line:
//   client -> relay: create {req, room, max}, join {req, room}, leave, rpc {view, method, args} (for the others)
//   relay -> client: welcome {user}, rooms {rooms: [{name}]}, joined {req, room},
//                    failed {req, what: create|join, room, code, msg}, rpc {room, view, method, args}
// Rooms live in memory only; a member whose connection closes is dropped, an empty room is removed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CasinoServers
{
    /// <summary>
    /// Unlike the Photon cloud, rooms here have no master client, no custom properties and no
    /// server-cached events, and a room-list entry carries only the name, where Photon also gives
    /// player and maximum counts.
    /// </summary>
    public class PhotonRelay : IDisposable
    {
        private class Client
        {
            public TcpClient Tcp;
            public StreamWriter Writer;
            public string UserId;
            public Room Room;
        }

        private class Room
        {
            public string Name;
            public int MaxPlayers; // 0: no limit
            public readonly List<Client> Members = new List<Client>(); // join order
        }

        private readonly TcpListener listener;
        private readonly object gate = new object(); // guards everything below and all writes
        private readonly List<Client> clients = new List<Client>();
        private readonly List<Room> rooms = new List<Room>(); // creation order
        private int lastUserId;
        private bool disposed;

        /// <summary>Binds 127.0.0.1:port at once (0: a free port, see Port); Start accepts connections.</summary>
        public PhotonRelay(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public int Port { get; }

        public void Start()
        {
            new Thread(AcceptLoop) { IsBackground = true, Name = "PhotonRelay accept" }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            lock (gate)
            {
                disposed = true;
                foreach (Client client in clients)
                    client.Tcp.Close();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                new Thread(() => Serve(tcp)) { IsBackground = true, Name = "PhotonRelay client" }.Start();
            }
        }

        private void Serve(TcpClient tcp)
        {
            var client = new Client { Tcp = tcp };
            try
            {
                tcp.NoDelay = true;
                NetworkStream stream = tcp.GetStream();
                var reader = new StreamReader(stream, new UTF8Encoding(false));
                lock (gate)
                {
                    if (disposed)
                        throw new ObjectDisposedException("PhotonRelay");
                    client.Writer = new StreamWriter(stream, new UTF8Encoding(false));
                    // User IDs are user1, user2 and so on, in connection order, instead of being
                    // set by the client through authentication values as Photon allows.
                    client.UserId = "user" + (++lastUserId);
                    clients.Add(client);
                    Send(client, new JObject { ["op"] = "welcome", ["user"] = client.UserId });
                    Send(client, RoomList());
                }

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject message;
                    using (var json = new JsonTextReader(new StringReader(line)) { DateParseHandling = DateParseHandling.None })
                        message = JObject.Load(json);
                    lock (gate)
                        Handle(client, message);
                }
            }
            catch (Exception)
            {
                // a closed or broken connection ends like the end of the stream
            }

            lock (gate)
            {
                clients.Remove(client);
                if (client.Room != null)
                {
                    Leave(client);
                    PushRoomList();
                }
            }
            tcp.Close();
        }

        private void Handle(Client client, JObject message)
        {
            string op = (string)message["op"];
            string name = (string)message["room"];
            switch (op)
            {
                case "create":
                    if (client.Room != null)
                        Leave(client);
                    if (rooms.Any(r => r.Name == name))
                    {
                        Fail(client, message, "create", 32766, "A room named " + name + " exists");
                    }
                    else
                    {
                        var room = new Room { Name = name, MaxPlayers = (int)message["max"] };
                        rooms.Add(room);
                        Enter(client, room, message);
                    }
                    PushRoomList(); // also after a failure: the client may have left a room first
                    break;

                case "join":
                    if (client.Room != null)
                        Leave(client);
                    Room existing = rooms.FirstOrDefault(r => r.Name == name);
                    if (existing == null)
                        Fail(client, message, "join", 32758, "Room " + name + " does not exist");
                    else if (existing.MaxPlayers > 0 && existing.Members.Count >= existing.MaxPlayers)
                        Fail(client, message, "join", 32765, "Room " + name + " is full");
                    else
                        Enter(client, existing, message);
                    PushRoomList();
                    break;

                case "leave":
                    if (client.Room != null)
                    {
                        Leave(client);
                        PushRoomList();
                    }
                    break;

                case "rpc":
                    if (client.Room == null)
                        break;
                    var forward = new JObject
                    {
                        ["op"] = "rpc",
                        ["room"] = client.Room.Name,
                        ["view"] = message["view"],
                        ["method"] = message["method"],
                        ["args"] = message["args"]
                    };
                    foreach (Client member in client.Room.Members.Where(m => m != client).ToList())
                        Send(member, forward);
                    break;
            }
        }

        private void Enter(Client client, Room room, JObject request)
        {
            room.Members.Add(client);
            client.Room = room;
            Send(client, new JObject
            {
                ["op"] = "joined",
                ["req"] = request["req"],
                ["room"] = room.Name
            });
        }

        private void Fail(Client client, JObject request, string what, int code, string text)
        {
            Send(client, new JObject
            {
                ["op"] = "failed",
                ["req"] = request["req"],
                ["what"] = what,
                ["room"] = request["room"],
                ["code"] = code,
                ["msg"] = text
            });
        }

        private void Leave(Client client)
        {
            Room room = client.Room;
            client.Room = null;
            room.Members.Remove(client);
            if (room.Members.Count == 0)
                rooms.Remove(room);
        }

        private JObject RoomList()
        {
            var list = new JArray(rooms.Select(r => new JObject { ["name"] = r.Name }));
            return new JObject { ["op"] = "rooms", ["rooms"] = list };
        }

        /// <summary>
        /// Every connected client gets the list, whether in a room or not; Photon sends room-list
        /// updates only to clients in the lobby.
        /// </summary>
        private void PushRoomList()
        {
            JObject list = RoomList();
            foreach (Client client in clients.ToList())
                Send(client, list);
        }

        private static void Send(Client client, JObject message)
        {
            try
            {
                client.Writer.Write(message.ToString(Formatting.None) + "\n");
                client.Writer.Flush();
            }
            catch (Exception)
            {
                client.Tcp.Close(); // its reader then drops it
            }
        }
    }
}
