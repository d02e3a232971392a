// Stand-in for the game's casino web service (a game's server, not rebuilt): the PHP endpoints under
// /casino-game/ws/ answered over plain HTTP/1.1 on 127.0.0.1, from state kept in memory for the run.
// The game reaches it through http_proxy, so requests come in proxy form (full URL) or origin form;
// routing uses the path only. Query values are read back as typed: %XX is decoded, '+' stays '+'
// (the game's only escaped value, the Facebook profile picture URL, holds no spaces).
using System;
using System.Collections.Generic;
using System.Globalization;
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
    public class PlayerRecord
    {
        public int Id { get; internal set; }
        public string UserName { get; internal set; }
        public string Email { get; internal set; }
        public string Password { get; internal set; }
        public bool Fb { get; internal set; }
        public string ProfilePicture { get; internal set; }
        public long FinalBalance { get; internal set; }
        public int Diamonds { get; internal set; }
        public DateTime? DiamondLastUpdated { get; internal set; }
        public DateTime? LastDailyBonus { get; internal set; }
        public DateTime? SpinTime { get; internal set; }
        public double SpinBeforeTime { get; internal set; }
        public string RefCode { get; internal set; }
        public bool ReferralRedeemed { get; internal set; }
        public int NoWinGame { get; internal set; }
        public int NoLossGame { get; internal set; }

        internal PlayerRecord Copy()
        {
            return (PlayerRecord)MemberwiseClone();
        }
    }

    public class WebService : IDisposable
    {
        const string PathPrefix = "/casino-game/ws/";
        const long ReferralBonus = 100000;

        class FriendRequest { public int From, To; }
        class Invite { public int Id, SenderId, ReceiverId; public string TableNo; }

        readonly long startChips;
        readonly int startDiamonds;
        readonly Dictionary<string, Func<Dictionary<string, string>, JObject>> endpoints;

        // The whole state, guarded by `state`.
        readonly object state = new object();
        readonly List<PlayerRecord> players = new List<PlayerRecord>();
        readonly List<FriendRequest> requests = new List<FriendRequest>();
        readonly List<int[]> friendships = new List<int[]>();
        readonly List<Invite> invites = new List<Invite>();
        int nextInviteId = 1;

        int port;
        TcpListener listener;

        public WebService(int port, long startChips = 100000, int startDiamonds = 0)
        {
            this.port = port;
            this.startChips = startChips;
            this.startDiamonds = startDiamonds;
            Clock = () => DateTime.Now;
            endpoints = new Dictionary<string, Func<Dictionary<string, string>, JObject>>
            {
                { "login.php", Login },
                { "register.php", Register },
                { "users-list.php", UsersList },
                { "update-final-balance.php", UpdateFinalBalance },
                { "diamond-details.php", DiamondDetails },
                { "reg-device.php", RegDevice },
                { "notification-list.php", NotificationList },
                { "notification-request.php", NotificationRequest },
                { "notification-delete.php", NotificationDelete },
                { "friend-request-send.php", FriendRequestSend },
                { "friend-request-action.php", FriendRequestAction },
                { "friend-list.php", FriendList },
                { "friend-request-pending.php", FriendRequestPending },
                { "time-spin.php", TimeSpin },
                { "time-spin-before-update.php", TimeSpinBeforeUpdate },
                { "add_reward_balance.php", AddRewardBalance },
            };
        }

        /// <summary>The port asked for; after Start, the bound one (ask for 0 to get a free one).</summary>
        public int Port { get { return port; } }

        /// <summary>The time used for the daily bonus and the wheel.</summary>
        public Func<DateTime> Clock { get; set; }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "WebService" }.Start();
        }

        public void Dispose()
        {
            if (listener != null)
                listener.Stop();
        }

        #region Views for tests (snapshots)

        public PlayerRecord FindPlayer(string userNameOrEmail)
        {
            lock (state)
            {
                PlayerRecord p = players.FirstOrDefault(x => Same(x.UserName, userNameOrEmail) || Same(x.Email, userNameOrEmail));
                return p == null ? null : p.Copy();
            }
        }

        public bool AreFriends(int a, int b)
        {
            lock (state)
                return Friends(a, b);
        }

        public IList<int> PendingRequestsTo(int playerId)
        {
            lock (state)
                return requests.Where(r => r.To == playerId).Select(r => r.From).ToList();
        }

        public IList<string> InvitesTo(int playerId)
        {
            lock (state)
                return invites.Where(i => i.ReceiverId == playerId).Select(i => i.TableNo).ToList();
        }

        #endregion

        #region HTTP

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return; // stopped
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    client.SendTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    // The request method and any body are never read, so every method gets the
                    // same answer from the path and query, and a HEAD request still gets a body,
                    // which HTTP does not allow.
                    string head = ReadHead(stream);
                    if (head == null)
                        return;

                    // "GET <target> HTTP/1.1": the target may hold raw spaces, so it runs from the first
                    // space to the last one.
                    string line = head.Split('\n')[0].TrimEnd('\r');
                    int first = line.IndexOf(' ');
                    int last = line.LastIndexOf(' ');
                    // Only 200 and 404 are ever sent: a request line that cannot be split gives an
                    // empty target and so a 404, where a standard HTTP/1.1 server answers 400.
                    string target = first > 0 && last > first ? line.Substring(first + 1, last - first - 1) : "";

                    int status = 200;
                    string body = Answer(target);
                    if (body == null)
                    {
                        status = 404;
                        body = "Not Found";
                    }

                    byte[] content = new UTF8Encoding(false).GetBytes(body);
                    string header = "HTTP/1.1 " + (status == 200 ? "200 OK" : "404 Not Found") + "\r\n" +
                                    "Content-Type: " + (status == 200 ? "application/json" : "text/plain") + "; charset=utf-8\r\n" +
                                    "Content-Length: " + content.Length + "\r\n" +
                                    "Connection: close\r\n\r\n";
                    byte[] headerBytes = Encoding.ASCII.GetBytes(header);
                    stream.Write(headerBytes, 0, headerBytes.Length);
                    stream.Write(content, 0, content.Length);
                    stream.Flush();
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                    // the client went away
                }
            }
        }

        /// <summary>Reads up to the blank line that ends the headers; null if the client sent nothing usable.</summary>
        static string ReadHead(Stream stream)
        {
            var bytes = new List<byte>();
            var buffer = new byte[4096];
            while (bytes.Count < 65536)
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0)
                    break;
                bytes.AddRange(buffer.Take(n));
                string text = Encoding.UTF8.GetString(bytes.ToArray());
                int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (end < 0)
                    end = text.IndexOf("\n\n", StringComparison.Ordinal);
                if (end >= 0)
                    return text.Substring(0, end);
            }
            return bytes.Count == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
        }

        /// <summary>The reply body for a request target, or null when the path is not an endpoint (404).</summary>
        string Answer(string target)
        {
            // Proxy form: drop "http://host".
            int scheme = target.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0 && target.IndexOf('/') > scheme)
            {
                int slash = target.IndexOf('/', scheme + 3);
                target = slash < 0 ? "/" : target.Substring(slash);
            }

            int q = target.IndexOf('?');
            string path = Unescape(q < 0 ? target : target.Substring(0, q));
            string query = q < 0 ? "" : target.Substring(q + 1);

            Func<Dictionary<string, string>, JObject> endpoint;
            if (!path.StartsWith(PathPrefix, StringComparison.Ordinal) ||
                !endpoints.TryGetValue(path.Substring(PathPrefix.Length), out endpoint))
                return null;

            var values = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int eq = pair.IndexOf('=');
                string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
                // PHP's decoding for $_GET turns '+' into a space; here it stays as sent.
                values[key] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
            }

            JObject reply;
            lock (state)
                reply = endpoint(values);
            return reply.ToString(Formatting.None);
        }

        /// <summary>Decodes %XX escapes (as UTF-8); everything else, '+' included, stays as it is.</summary>
        static string Unescape(string s)
        {
            if (s.IndexOf('%') < 0)
                return s;
            var bytes = new List<byte>();
            int i = 0;
            while (i < s.Length)
            {
                if (s[i] == '%' && i + 2 < s.Length && IsHex(s[i + 1]) && IsHex(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 3;
                }
                else
                {
                    int j = i + 1;
                    while (j < s.Length && s[j] != '%')
                        j++;
                    bytes.AddRange(Encoding.UTF8.GetBytes(s.Substring(i, j - i)));
                    i = j;
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static bool IsHex(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        }

        #endregion

        #region Helpers

        static JObject Reply(int code, string message, JToken result)
        {
            return new JObject { { "error_code", code }, { "error_string", message }, { "result", result } };
        }

        static JObject Ok(JToken result)
        {
            return Reply(0, "Success", result);
        }

        static string Get(Dictionary<string, string> q, string key)
        {
            string value;
            return q.TryGetValue(key, out value) ? value : "";
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static string Digits(long n)
        {
            return n.ToString(CultureInfo.InvariantCulture);
        }

        static string Time(DateTime? t)
        {
            return t == null ? "" : t.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>A non-negative whole amount, or -1.</summary>
        static long Amount(string s)
        {
            long n;
            return long.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out n) ? n : -1;
        }

        PlayerRecord Player(string id)
        {
            int n;
            if (!int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                return null;
            return players.FirstOrDefault(p => p.Id == n);
        }

        bool Friends(int a, int b)
        {
            return friendships.Any(f => (f[0] == a && f[1] == b) || (f[0] == b && f[1] == a));
        }

        static JObject Person(PlayerRecord p)
        {
            return new JObject
            {
                { "id", Digits(p.Id) },
                { "user_name", p.UserName },
                { "email", p.Email },
                { "profile_picture", p.ProfilePicture },
                { "final_balance", Digits(p.FinalBalance) },
            };
        }

        static JObject Balance(PlayerRecord p)
        {
            return new JObject { { "id", Digits(p.Id) }, { "final_balance", Digits(p.FinalBalance) } };
        }

        JObject Diamonds(PlayerRecord p, bool gotDailyBonus)
        {
            return new JObject
            {
                { "id", Digits(p.Id) },
                { "diamonds", p.Diamonds },
                { "diamond_last_updated", Time(p.DiamondLastUpdated) },
                { "got_daily_bonus", gotDailyBonus },
            };
        }

        #endregion

        #region Endpoints (called under the state lock)

        JObject Login(Dictionary<string, string> q)
        {
            string name = Get(q, "user_name");
            bool fb = Get(q, "fb") == "1";
            PlayerRecord p = fb
                ? players.FirstOrDefault(x => Same(x.Email, name))
                : players.FirstOrDefault(x => Same(x.UserName, name) || Same(x.Email, name));
            if (name.Length == 0 || p == null)
                return Reply(1, "User not found", new JObject());
            if (!fb && p.Password != Get(q, "password"))
                return Reply(1, "Wrong password", new JObject());
            return Ok(new JObject
            {
                { "id", Digits(p.Id) },
                { "user_name", p.UserName },
                { "email", p.Email },
                { "final_balance", Digits(p.FinalBalance) },
                { "no_win_game", p.NoWinGame },
                { "no_loss_game", p.NoLossGame },
                { "spin_before_time", p.SpinBeforeTime },
                { "profile_picture", p.ProfilePicture },
                { "ref_code", p.RefCode },
            });
        }

        JObject Register(Dictionary<string, string> q)
        {
            string name = Get(q, "user_name");
            string email = Get(q, "email");
            string password = Get(q, "password");
            bool fb = Get(q, "fb") == "1";
            PlayerRecord existing = players.FirstOrDefault(x => Same(x.Email, email));

            if (fb)
            {
                if (email.Length == 0)
                    return Reply(1, "Email is required", new JObject());
                if (existing != null)
                    return Ok(Balance(existing)); // already registered: the game goes on to log in
            }
            else
            {
                if (name.Length == 0 || email.Length == 0 || password.Length == 0)
                    return Reply(1, "All fields are required", new JObject());
                if (password != Get(q, "re_password"))
                    return Reply(1, "Passwords do not match", new JObject());
                if (existing != null)
                    return Reply(1, "Email already registered", new JObject());
                if (players.Any(x => Same(x.UserName, name)))
                    return Reply(1, "User name already taken", new JObject());
            }

            int id = players.Count + 1;
            var p = new PlayerRecord
            {
                Id = id,
                UserName = name,
                Email = email,
                Password = password,
                Fb = fb,
                ProfilePicture = fb ? Get(q, "profile_picture") : "",
                FinalBalance = startChips,
                Diamonds = startDiamonds,
                RefCode = "REF" + id.ToString("D4", CultureInfo.InvariantCulture),
            };
            players.Add(p);
            return Ok(Balance(p));
        }

        JObject UsersList(Dictionary<string, string> q)
        {
            var list = new JArray();
            foreach (PlayerRecord p in players)
                list.Add(new JObject { { "id", Digits(p.Id) }, { "user_name", p.UserName }, { "email", p.Email } });
            return Ok(list);
        }

        JObject UpdateFinalBalance(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            if (p == null)
                return Reply(1, "User not found", new JObject());
            string getSet = Get(q, "get_set");
            if (getSet == "0")
                return Ok(Balance(p));
            if (getSet != "1")
                return Reply(1, "Invalid request", new JObject());

            long amount = Amount(Get(q, "balance"));
            if (amount < 0)
                return Reply(1, "Invalid amount", new JObject());
            string direction = Get(q, "result");
            if (direction == "0")
            {
                if (amount > p.FinalBalance)
                    return Reply(1, "Insufficient balance", new JObject());
                p.FinalBalance -= amount;
            }
            else if (direction == "1")
            {
                if (amount > long.MaxValue - p.FinalBalance)
                    return Reply(1, "Invalid amount", new JObject());
                p.FinalBalance += amount;
            }
            else
                return Reply(1, "Invalid request", new JObject());
            return Ok(Balance(p));
        }

        JObject DiamondDetails(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            if (p == null)
                return Reply(1, "User not found", new JObject());
            long amount = Amount(Get(q, "diamonds"));
            if (amount < 0 || amount > int.MaxValue - p.Diamonds)
                return Reply(1, "Invalid diamonds", new JObject());

            DateTime now = Clock();
            bool granted = false;
            switch (Get(q, "flag"))
            {
                case "2": // daily bonus, once per calendar day
                    if (p.LastDailyBonus == null || p.LastDailyBonus.Value.Date != now.Date)
                    {
                        p.Diamonds += (int)amount;
                        p.LastDailyBonus = now;
                        p.DiamondLastUpdated = now;
                        granted = true;
                    }
                    break;
                case "3": // rewarded video
                    p.Diamonds += (int)amount;
                    p.DiamondLastUpdated = now;
                    break;
                case "5": // spend
                    if (amount > p.Diamonds)
                        return Reply(1, "Not enough diamonds", new JObject());
                    p.Diamonds -= (int)amount;
                    p.DiamondLastUpdated = now;
                    break;
                default:
                    return Reply(1, "Invalid flag", new JObject());
            }
            return Ok(Diamonds(p, granted));
        }

        JObject RegDevice(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "user_id"));
            if (p == null)
                return Reply(1, "User not found", false);
            if (Get(q, "device_id").Length == 0)
                return Reply(1, "Device id is required", false);
            return Ok(true);
        }

        JObject NotificationList(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "user_id"));
            if (p == null)
                return Reply(1, "User not found", new JArray());
            var list = new JArray();
            foreach (Invite i in invites.Where(i => i.ReceiverId == p.Id))
            {
                list.Add(new JObject
                {
                    { "id", Digits(i.Id) },
                    { "sender_id", Digits(i.SenderId) },
                    { "user_name", players.First(x => x.Id == i.SenderId).UserName },
                    { "table_no", i.TableNo },
                });
            }
            return Ok(list);
        }

        JObject NotificationRequest(Dictionary<string, string> q)
        {
            PlayerRecord sender = Player(Get(q, "sender_id"));
            PlayerRecord receiver = Player(Get(q, "receiver_id"));
            if (sender == null || receiver == null)
                return Reply(1, "User not found", new JArray());
            string table = Get(q, "table_no");
            if (!invites.Any(i => i.SenderId == sender.Id && i.ReceiverId == receiver.Id && i.TableNo == table))
                invites.Add(new Invite { Id = nextInviteId++, SenderId = sender.Id, ReceiverId = receiver.Id, TableNo = table });
            return Ok(new JArray());
        }

        JObject NotificationDelete(Dictionary<string, string> q)
        {
            string sender = Get(q, "sender_id");
            string receiver = Get(q, "receiver_id");
            string table = Get(q, "table_no");
            invites.RemoveAll(i => Digits(i.SenderId) == sender && Digits(i.ReceiverId) == receiver && i.TableNo == table);
            return Ok(new JArray());
        }

        JObject FriendRequestSend(Dictionary<string, string> q)
        {
            PlayerRecord from = Player(Get(q, "player_id"));
            PlayerRecord to = Player(Get(q, "recipient_id"));
            if (from == null || to == null)
                return Reply(1, "User not found", new JArray());
            if (from.Id == to.Id)
                return Reply(1, "You cannot send a friend request to yourself", new JArray());
            if (Friends(from.Id, to.Id))
                return Reply(1, "You are already friends", new JArray());
            if (requests.Any(r => (r.From == from.Id && r.To == to.Id) || (r.From == to.Id && r.To == from.Id)))
                return Reply(1, "A friend request is already pending", new JArray());
            requests.Add(new FriendRequest { From = from.Id, To = to.Id });
            return Ok(new JArray());
        }

        JObject FriendRequestAction(Dictionary<string, string> q)
        {
            PlayerRecord me = Player(Get(q, "player_id"));
            PlayerRecord requester = Player(Get(q, "recipient_id"));
            string action = Get(q, "action");
            if (action != "0" && action != "1")
                return Reply(1, "Invalid action", new JArray());
            FriendRequest request = me == null || requester == null
                ? null
                : requests.FirstOrDefault(r => r.From == requester.Id && r.To == me.Id);
            if (request == null)
                return Reply(1, "No such friend request", new JArray());
            requests.Remove(request);
            if (action == "1")
                friendships.Add(new[] { requester.Id, me.Id });
            return Ok(new JArray());
        }

        JObject FriendList(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            if (p == null)
                return Reply(1, "User not found", new JArray());
            var list = new JArray();
            foreach (int[] f in friendships.Where(f => f[0] == p.Id || f[1] == p.Id))
            {
                int other = f[0] == p.Id ? f[1] : f[0];
                list.Add(Person(players.First(x => x.Id == other)));
            }
            return Ok(list);
        }

        JObject FriendRequestPending(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            var list = new JArray();
            if (p == null)
                return Reply(1, "User not found", new JObject { { "received_requests", list } });
            foreach (FriendRequest r in requests.Where(r => r.To == p.Id))
                list.Add(Person(players.First(x => x.Id == r.From)));
            return Ok(new JObject { { "received_requests", list } });
        }

        JObject TimeSpin(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            if (p == null)
                return Reply(1, "User not found", new JObject());
            DateTime now = Clock();
            if (p.SpinTime != null && now - p.SpinTime.Value < TimeSpan.FromHours(24))
                return Reply(1, "You can spin only once in 24 hours", new JObject());
            p.SpinTime = now;
            return Ok(new JObject());
        }

        JObject TimeSpinBeforeUpdate(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "player_id"));
            if (p == null)
                return Reply(1, "User not found", new JObject());
            double minutes;
            string text = Get(q, "spin_before_time").Replace(',', '.');
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out minutes) ||
                minutes < 0 || double.IsInfinity(minutes))
                return Reply(1, "Invalid time", new JObject());
            p.SpinBeforeTime = minutes;
            return Ok(new JObject { { "id", Digits(p.Id) }, { "spin_before_time", p.SpinBeforeTime } });
        }

        JObject AddRewardBalance(Dictionary<string, string> q)
        {
            PlayerRecord p = Player(Get(q, "user_id"));
            if (p == null)
                return Reply(1, "User not found", new JObject());
            if (p.ReferralRedeemed)
                return Reply(1, "You have already used a referral code", new JObject());
            string code = Get(q, "ref_code").Trim();
            PlayerRecord owner = players.FirstOrDefault(x => Same(x.RefCode, code));
            if (code.Length == 0 || owner == null)
                return Reply(1, "Invalid referral code", new JObject());
            if (owner.Id == p.Id)
                return Reply(1, "You cannot use your own referral code", new JObject());
            if (p.FinalBalance > long.MaxValue - ReferralBonus)
                return Reply(1, "Invalid amount", new JObject());
            p.FinalBalance += ReferralBonus;
            p.ReferralRedeemed = true;
            return Ok(Balance(p));
        }

        #endregion
    }
}
