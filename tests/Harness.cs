using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CasinoServers;
using Newtonsoft.Json.Linq;
using Xunit;

// Test classes (each a collection) run in parallel, a few at a time: each runs player processes.
[assembly: CollectionBehavior(MaxParallelThreads = 4)]

// Runs the jobs as a player does: the web-service and relay stand-ins in this process on free ports,
// and one example player process per player, fed commands on stdin.
public sealed class Table : IDisposable
{
    public readonly WebService Web;
    public readonly PhotonRelay Relay;
    readonly List<Player> players = new List<Player>();

    public Table(long startChips = 100000, int startDiamonds = 0)
    {
        Web = new WebService(0, startChips, startDiamonds);
        Web.Start();
        Relay = new PhotonRelay(0);
        Relay.Start();
    }

    public Player Start(string name, string scene = null, string fbAccount = null)
    {
        Player player = new Player(this, name, scene, fbAccount);
        players.Add(player);
        return player;
    }

    /// <summary>
    /// A player signed up and logged in, in the lobby, once the login's diamonds have arrived (the
    /// first login's daily-bonus dialog is then open).
    /// </summary>
    public Player SignedUp(string name, string password = "pw")
    {
        Player player = Start(name);
        player.SignUp(name, name + "@example.com", password, password);
        player.WaitFor(s => s.Value("nameOfUser") == name && s.Value("diamondsTxt") != "0");
        return player;
    }

    /// <summary>Players signed up as by SignedUp (password "pw"), their processes started together.</summary>
    public Player[] SignedUpAll(params string[] names)
    {
        Player[] started = names.Select(name => Start(name)).ToArray();
        foreach (Player player in started)
        {
            player.SignUp(player.Name, player.Name + "@example.com", "pw", "pw");
        }
        foreach (Player player in started)
        {
            player.WaitFor(s => s.Value("nameOfUser") == player.Name && s.Value("diamondsTxt") != "0");
        }
        return started;
    }

    /// <summary>The test's own GET of a web-service endpoint (e.g. "friend-list.php?player_id=1"); its reply.</summary>
    public JObject Ask(string endpoint)
    {
        using (WebClient client = new WebClient { Proxy = null })
        {
            return JObject.Parse(client.DownloadString("http://127.0.0.1:" + Web.Port + "/casino-game/ws/" + endpoint));
        }
    }

    /// <summary>Makes two signed-up players friends on the server (a request sent and accepted).</summary>
    public void MakeFriends(string name1, string name2)
    {
        int id1 = Record(name1).Id, id2 = Record(name2).Id;
        Assert.Equal(0, (int)Ask("friend-request-send.php?player_id=" + id1 + "&recipient_id=" + id2)["error_code"]);
        Assert.Equal(0, (int)Ask("friend-request-action.php?player_id=" + id2 + "&recipient_id=" + id1 + "&action=1")["error_code"]);
    }

    /// <summary>
    /// Players signed up and seated at one free table of a game ("TeenPatti", "Rummy" or "Poker")
    /// with that limit: the first creates it, the others find it in the room list and join it.
    /// </summary>
    public Player[] SeatedAt(string game, int limit, params string[] names)
    {
        Player[] seated = names.Select(name => Start(name)).ToArray();
        foreach (Player player in seated)
        {
            player.SignUp(player.Name, player.Name + "@example.com", "pw", "pw");
        }
        string room = null;
        foreach (Player player in seated)
        {
            player.WaitFor(s => s.Value("nameOfUser") == player.Name && s.Value("diamondsTxt") != "0");
            string shown = player.SitAt(game, limit);
            Assert.True(room == null || shown == room, player.Name + " is at " + shown + ", not at " + room);
            room = shown;
        }
        return seated;
    }

    /// <summary>
    /// A player who stood up from another's table, where it showed him at namesOfPlayersJoinedTxt[slot],
    /// sits at it again, and stands up once dealt in and sits again, until he has done so and takes
    /// another seat: each time both screens show the other's name, and no other, at places that agree
    /// (namesOfPlayersJoinedTxt[k] shows the seat k + 2 places on, mod 4 in 1..4, so the two are d and
    /// 5 - d places on). He asks for the table at once, while its game may be restarting; each time
    /// the next hand is dealt to both: deal is null on a screen until then, and the two screens' deal
    /// agree, and neither log holds an exception.
    /// </summary>
    public void SitAgainAtAnotherSeat(string game, int limit, Player stayer, Player leaver, int slot, Func<Screen, string> deal)
    {
        string room = stayer.Show().Value("roomNameTxt");
        Func<Screen, string, int> place = (screen, name) =>
        {
            string[] shown = screen.Items.Where(i => i.Key.Contains("namesOfPlayersJoinedTxt[")).Select(i => i.Key + "=" + i.Value).ToArray();
            return shown.Length == 1 && shown[0].EndsWith("]=" + name) ? shown[0][shown[0].Length - name.Length - 3] - '0' : -1;
        };
        for (int attempt = 1; ; attempt++)
        {
            Assert.Equal(room, leaver.SitAt(game, limit));
            int now = place(stayer.WaitFor(s => place(s, leaver.Name) >= 0, 30), leaver.Name);
            int other = place(leaver.WaitFor(s => place(s, stayer.Name) >= 0), stayer.Name);
            Assert.Equal(5, (now + 1) % 4 + 1 + (other + 1) % 4 + 1);
            string dealt = deal(leaver.WaitFor(s => deal(s) != null, 40));
            stayer.WaitFor(s => deal(s) == dealt);
            Assert.DoesNotContain("Exception", stayer.Log + leaver.Log);
            if (now != slot && attempt > 1)
            {
                return;
            }
            Assert.True(attempt < 6, leaver.Name + " sat six times and never at another seat");
            leaver.Run("call " + game + "Game StandUp");
            leaver.WaitFor(s => s.Value("nameOfUser") == leaver.Name);
        }
    }

    /// <summary>
    /// Each player's screen names every other player at a place k (namesOfPlayersJoinedTxt[k]) that
    /// shows his dealt cards, as dealt(screen, k) reads them.
    /// </summary>
    public static void EachSeesTheOthersDealt(Player[] players, Func<Screen, int, bool> dealt)
    {
        foreach (Player x in players)
        {
            x.WaitFor(s => players.Where(y => y != x).All(y => s.Items.Any(i => i.Value == y.Name && i.Key.Contains("namesOfPlayersJoinedTxt[") && dealt(s, i.Key[i.Key.Length - 2] - '0'))), 30);
        }
    }

    /// <summary>The viewer opens each other player's info popup, at the place that shows his name: it names him.</summary>
    public static void PopUpsNameTheOthers(Player viewer, Player[] players, string game)
    {
        foreach (Player y in players.Where(y => y != viewer))
        {
            string place = viewer.Show().Items.Single(i => i.Value == y.Name && i.Key.Contains("namesOfPlayersJoinedTxt[")).Key;
            string popUp = "infoPopUpList[" + place[place.Length - 2] + "]";
            viewer.Run("call " + game + " OpenInfoPopUp " + popUp);
            viewer.WaitFor(s => s.Value(popUp + "/details/playerName") == "Name= " + y.Name);
        }
    }

    public PlayerRecord Record(string name)
    {
        return Web.FindPlayer(name);
    }

    public void Dispose()
    {
        foreach (Player player in players)
        {
            player.Dispose();
        }
        Relay.Dispose();
        Web.Dispose();
    }
}

public sealed class Player : IDisposable
{
    readonly ProcessStartInfo start;
    Process process;
    readonly string folder;
    public readonly string Name;

    public Player(Table table, string name, string scene, string fbAccount)
    {
        Name = name;
        folder = Path.Combine(Path.GetTempPath(), "casino-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
        start = new ProcessStartInfo("mono", "\"" + exe + "\" " + (scene ?? "LoginScene"))
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
            WorkingDirectory = folder,
        };
        start.EnvironmentVariables["PLAYERPREFS_FILE"] = Path.Combine(folder, "prefs.txt");
        start.EnvironmentVariables["UNITY_LOG"] = LogFile;
        start.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + table.Web.Port;
        start.EnvironmentVariables["PHOTON_RELAY"] = "127.0.0.1:" + table.Relay.Port;
        start.EnvironmentVariables["FB_ACCOUNT"] = fbAccount ?? "";
        process = Process.Start(start);
    }

    public string LogFile { get { return Path.Combine(folder, "player.log"); } }

    public string Log { get { return File.Exists(LogFile) ? File.ReadAllText(LogFile) : ""; } }

    /// <summary>Ends the player's process and starts it again on the same PlayerPrefs file (the app relaunched).</summary>
    public void Restart()
    {
        Quit();
        process = Process.Start(start);
    }

    /// <summary>Fills in the sign-up form and presses its button.</summary>
    public void SignUp(string name, string email, string password, string rePassword)
    {
        Run("type usernameInput " + name);
        Run("type emailIDInput " + email);
        Run("type passwordInput " + password);
        Run("type reEnterPasswordInput " + rePassword);
        Run("call LoginScreenScript SignUpBtn");
    }

    /// <summary>From the lobby: the game, Free, a table of that limit (joined, or else created); returns the room name shown.</summary>
    public string SitAt(string game, int limit)
    {
        Run("call LoginScreenScript Play" + game);
        Run("call LoginScreenScript Play" + game + "Free");
        Run("call ShowPopUp FirstButtonPressed");
        Run("call LoginScreenScript CreateTableOfRange " + limit);
        return WaitFor(s => (s.Value("roomNameTxt") ?? "").StartsWith("Room Name: " + game), 30).Value("roomNameTxt");
    }

    /// <summary>Runs one command; returns its output lines; a command that fails throws.</summary>
    public List<string> Run(string command)
    {
        List<string> lines = TryRun(command, out string error);
        if (error != null)
        {
            throw new InvalidOperationException(Name + ": " + command + " -> " + error);
        }
        return lines;
    }

    public List<string> TryRun(string command, out string error)
    {
        process.StandardInput.WriteLine(command);
        process.StandardInput.Flush();
        List<string> lines = new List<string>();
        while (true)
        {
            Task<string> read = process.StandardOutput.ReadLineAsync();
            Assert.True(read.Wait(TimeSpan.FromSeconds(60)), Name + " stopped answering during: " + command);
            string line = read.Result;
            if (line == null)
            {
                throw new InvalidOperationException(Name + " ended during: " + command);
            }
            if (line == "ok")
            {
                error = null;
                return lines;
            }
            if (line.StartsWith("error: "))
            {
                error = line.Substring(7);
                return lines;
            }
            lines.Add(line);
        }
    }

    public Screen Show()
    {
        return new Screen(Run("show"));
    }

    public void Wait(double seconds)
    {
        Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>Lets time pass until the screen shows what is expected.</summary>
    public Screen WaitFor(Func<Screen, bool> condition, double seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        Screen screen = Show();
        while (!condition(screen))
        {
            Assert.True(DateTime.Now < end, Name + " waited in vain; the screen shows:\n" + screen);
            Wait(0.5);
            screen = Show();
        }
        return screen;
    }

    void Quit()
    {
        try
        {
            process.StandardInput.WriteLine("quit");
            process.StandardInput.Close();
            if (!process.WaitForExit(5000))
            {
                process.Kill();
            }
        }
        catch (Exception)
        {
        }
    }

    public void Dispose()
    {
        Quit();
        try
        {
            Directory.Delete(folder, true);
        }
        catch (Exception)
        {
        }
    }
}

/// <summary>Card codes as the game writes them: (rank - 1) * 4 + suit, rank 1 ace .. 13 king, suit 1 spade .. 4 diamond.</summary>
public static class Cards
{
    /// <summary>A card written short, rank A 2..9 T J Q K and suit S H C D: "TD" -> 40.</summary>
    public static int Code(string card)
    {
        return "A23456789TJQK".IndexOf(card[0]) * 4 + "SHCD".IndexOf(card[1]) + 1;
    }

    /// <summary>A card sprite's name as the scenes give it ("10 of Hearts") -> its code.</summary>
    public static int FromSprite(string spriteName)
    {
        int code = Enumerable.Range(1, 52).FirstOrDefault(c => SceneBuilder.CardName((c - 1) % 4 + 1, (c - 1) / 4 + 1) == spriteName);
        Assert.True(code > 0, "not a card: " + spriteName);
        return code;
    }
}

/// <summary>What `show` printed: each active object's path and value, and the open dialog.</summary>
public sealed class Screen
{
    public readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();
    public readonly string Dialog;

    public Screen(List<string> lines)
    {
        foreach (string line in lines)
        {
            int at = line.IndexOf(" = ", StringComparison.Ordinal);
            if (at < 0)
            {
                continue;
            }
            string path = line.Substring(0, at);
            string value = line.Substring(at + 3);
            if (path == "dialog")
            {
                Dialog = value;
            }
            else
            {
                Items.Add(new KeyValuePair<string, string>(path, value));
            }
        }
    }

    /// <summary>The value of the one shown object whose path ends with the given one; null when none is shown.</summary>
    public string Value(string path)
    {
        List<string> found = Items.Where(i => i.Key == path || i.Key.EndsWith("/" + path)).Select(i => i.Value).ToList();
        Assert.True(found.Count <= 1, "more than one " + path + " on screen:\n" + this);
        return found.Count == 0 ? null : found[0];
    }

    public bool Shows(string path)
    {
        return Value(path) != null;
    }

    public override string ToString()
    {
        return string.Join("\n", Items.Select(i => i.Key + " = " + i.Value)) + (Dialog == null ? "" : "\ndialog = " + Dialog);
    }
}
