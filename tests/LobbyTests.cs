/*
 * Drives the lobby's features through player processes started by a Table, then checks what each
 * player's `show` reports or what the web service holds. LobbySteps adds Player extensions that
 * wrap the popup buttons and the LoginScreenScript calls. Each test owns its Table, signs up its
 * players, and disposes everything through the using block. Replies from the server arrive
 * asynchronously, so results are read with WaitFor, which polls the screen while the player's time
 * advances, instead of a single Show.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The lobby's jobs (1-15), each played by example-player processes on the stand-in servers, and read
// where a player sees them (`show`) or from the web service's state. Three classes: they run in parallel.
static class LobbySteps
{
    /// <summary>
    /// Here "\\n" is a backslash followed by an n, because `show` prints a dialog on one line with
    /// its newlines escaped. The button labels follow in brackets.
    /// </summary>
    public const string NotEnoughChips = "You don't have enough chips to create this room.\\nPlease buy some or create lower ranged room..! [Ok]";
    /// <summary>
    /// This is the dialog GetListOfGames opens when the chosen game has no open room. Job07 asks
    /// for Rummy to get it.
    /// </summary>
    public const string NoRooms = "No rooms available, try creating one..! [Ok]";

    /// <summary>
    /// The button word is pasted into ShowPopUp's method name, so "First" calls FirstButtonPressed.
    /// The tests pass "One" for a single-button dialog and "First" or "Second" for a two-button
    /// one.
    /// </summary>
    public static void Press(this Player player, string button)
    {
        player.Run("call ShowPopUp " + button + "ButtonPressed");
    }

    /// <summary>
    /// The method and its args are joined by a space, so with the default args the command ends in
    /// a trailing space.
    /// </summary>
    public static void Lobby(this Player player, string method, string args = "")
    {
        player.Run("call LoginScreenScript " + method + " " + args);
    }

    /// <summary>Teen Patti, Free, a table of this value: the player sits at it; returns the room's name.</summary>
    public static string FreeTable(this Player player, int limit)
    {
        // The steps run in the lobby's order: the game, its Free choice, the Free button of the
        // room-type dialog, then a table of the given value.
        player.Lobby("PlayTeenPatti");
        player.Lobby("PlayTeenPattiFree");
        player.Press("First");
        player.Lobby("CreateTableOfRange", limit.ToString());
        // The `is string t` pattern also keeps waiting while roomNameTxt is not shown. With limit
        // 5000 it waits for a name starting "Room Name: TeenPattiPublic5000_".
        string room = player.WaitFor(s => s.Value("roomNameTxt") is string t && t.StartsWith("Room Name: TeenPattiPublic" + limit + "_")).Value("roomNameTxt");
        // Stripping "Room Name: " makes the result equal the name in the room list and in the
        // server's invites, which is how Job07 and Job12 compare it.
        return room.Substring("Room Name: ".Length);
    }
}

/// <summary>
/// These are account jobs, each on its own Table: sign-up, login, auto-login, Facebook login,
/// logout and sound.
/// </summary>
public class LobbyAccountTests
{
    [Fact]
    public void Job01_SignUp()
    {
        using (Table table = new Table())
        {
            Player ann = table.Start("ann");
            // The two passwords differ ("pw" and "px"), so the form must refuse.
            ann.SignUp("ann", "ann@example.com", "pw", "px");
            Screen screen = ann.WaitFor(s => s.Dialog != null);
            Assert.Equal("Passwords do not match [Ok]", screen.Dialog);
            // After the refusal the username field is cleared, and no record reaches the server.
            Assert.Equal("", screen.Value("usernameInput"));
            Assert.Null(table.Record("ann"));
            ann.Press("One");

            ann.SignUp("ann", "ann@example.com", "pw", "pw");
            // Waiting for diamonds "5" and not only the name ensures the first login's daily
            // reward has arrived.
            screen = ann.WaitFor(s => s.Value("nameOfUser") == "ann" && s.Value("diamondsTxt") == "5");
            Assert.Equal("100000", screen.Value("balanceOfUser"));
            Assert.False(screen.Shows("startUpScreen"));
            Assert.Equal("ann@example.com", table.Record("ann").Email);

            // Logged out, the same details again: the email is taken (the form is cleared).
            ann.Lobby("Logout");
            // "First" is the Yes of the logout question.
            ann.Press("First");
            ann.Lobby("SignUpBtn");
            Assert.Equal("Email already registered [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            ann.Press("One");
            // Empty fields open the sign-up screen; a new email with the taken name is refused.
            Assert.False(ann.Show().Shows("signUpScreen"));
            ann.Lobby("SignUpBtn");
            Assert.True(ann.Show().Shows("signUpScreen"));
            ann.SignUp("ann", "ann2@example.com", "pw", "pw");
            Assert.Equal("User name already taken [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            // The record lookup is by email here, and the refused sign-up left none.
            Assert.Null(table.Record("ann2@example.com"));
        }
    }

    [Fact]
    public void Job02_LogIn()
    {
        // Start chips of 2500, not the default, show that the balance after login comes from the
        // server's record.
        using (Table table = new Table(startChips: 2500))
        {
            Player ann = table.SignedUp("ann", "p#w"); // a '#' ends a URL unless escaped
            ann.Lobby("Logout");
            ann.Press("First");
            // Empty fields open the login popup.
            Assert.False(ann.Show().Shows("loginInputFields"));
            ann.Lobby("LoginBtnClicked");
            Screen screen = ann.Show();
            Assert.True(screen.Shows("loginInputFields"));
            Assert.Null(screen.Dialog);

            // Logging in by name with the wrong password must give the server's refusal as a
            // dialog.
            ann.Run("type usernameInputField ann");
            ann.Run("type passwordInputField px");
            ann.Lobby("LoginBtnClicked");
            Assert.Equal("Wrong password [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            ann.Press("One");

            // The username field also takes the email, and the '#' password has to survive the URL
            // intact.
            ann.Run("type usernameInputField ann@example.com");
            ann.Run("type passwordInputField p#w");
            ann.Lobby("LoginBtnClicked");
            screen = ann.WaitFor(s => s.Value("nameOfUser") == "ann");
            Assert.Equal("2500", screen.Value("balanceOfUser"));
            // The diamonds stay at the sign-up day's 5, not increased by this second login.
            Assert.Equal("5", screen.Value("diamondsTxt"));
            Assert.False(screen.Shows("startUpScreen"));
        }
    }

    // The service's host answers with a 502 page and the internet check gets no answer: the player
    // keeps answering, and shows the connection message once the check gives up.
    [Fact]
    public void Job02_LogInWhileTheServiceFails()
    {
        using (Table table = new Table())
        {
            // The web service is closed only to free its port, and this listener takes it over.
            // Since http_proxy points there, every request of the player arrives as a proxy
            // request.
            table.Web.Dispose();
            TcpListener proxy = new TcpListener(IPAddress.Loopback, table.Web.Port);
            proxy.Start();
            // Clients held here are never closed, so the internet check's connections stay open
            // without an answer.
            List<TcpClient> unanswered = new List<TcpClient>();
            new Thread(() =>
            {
                // Content-Length 24 is the length of "<html>Bad Gateway</html>": 6 + 11 + 7
                // characters.
                byte[] page = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 24\r\nConnection: close\r\n\r\n<html>Bad Gateway</html>");
                try
                {
                    while (true)
                    {
                        TcpClient client = proxy.AcceptTcpClient();
                        StreamReader request = new StreamReader(client.GetStream());
                        // A proxy's request line carries the full URL, which is why the host can
                        // be matched in it. A connection closed early gives null, read as "".
                        string line = request.ReadLine() ?? "";
                        // This drains the headers up to the blank line before answering.
                        while (request.ReadLine() is string header && header != "")
                        {
                        }
                        if (line.Contains("www.google.com"))
                        {
                            unanswered.Add(client);
                            continue;
                        }
                        // Every other request, such as the login, gets the 502 page and the
                        // connection closes.
                        client.GetStream().Write(page, 0, page.Length);
                        client.Close();
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            // The player is not signed up; the login only has to reach the failing host.
            Player ann = table.Start("ann");
            ann.Run("type usernameInputField ann");
            ann.Run("type passwordInputField pw");
            ann.Lobby("LoginBtnClicked");
            // Forty seconds lets the unanswered check give up before the dialog is expected.
            Assert.Equal("Please check your internet connection [Ok]", ann.WaitFor(s => s.Dialog != null, 40).Dialog);
            proxy.Stop();
        }
    }

    [Fact]
    public void Job03_AutoLogin()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUp("ann");
            // Restart keeps the PlayerPrefs file, so the saved login must bring the lobby back
            // with no input.
            ann.Restart();
            Screen screen = ann.WaitFor(s => s.Value("nameOfUser") == "ann");
            Assert.Equal("100000", screen.Value("balanceOfUser"));
            Assert.False(screen.Shows("startUpScreen"));
        }
    }

    [Fact]
    public void Job04_FacebookLogin()
    {
        using (Table table = new Table())
        {
            // FB_ACCOUNT supplies the Facebook identity; guest gets an empty one, so his Facebook
            // login is cancelled.
            Player ann = table.Start("ann", fbAccount: "1001,Ann,Lee,ann@example.com");
            Player guest = table.Start("guest");

            // No account set: the login is cancelled, nothing else happens.
            guest.Lobby("FBLogin");
            Screen screen = guest.Show();
            Assert.True(screen.Shows("startUpScreen"));
            Assert.False(screen.Shows("loadingScreen"));
            Assert.Null(screen.Dialog);

            // A new account is registered and logged in.
            ann.Lobby("FBLogin");
            // The shown name joins the account's first and last names.
            screen = ann.WaitFor(s => s.Value("nameOfUser") == "AnnLee");
            // Only a newly registered account is offered the referral-code popup.
            Assert.True(screen.Shows("refCodePopUp"));
            Assert.True(table.Record("ann@example.com").Fb);

            // Logged out, a sign-up by the form in the same run logs in the new player.
            ann.Lobby("Logout");
            ann.Press("First");
            ann.Lobby("SignUpBtn");
            ann.SignUp("cid", "cid@example.com", "pw", "pw");
            ann.WaitFor(s => s.Value("nameOfUser") == "cid");

            // Logged out in a new run, then in by Facebook: the account is found, not signed up.
            ann.Restart();
            // The last login saved in this run was cid's form sign-up, so the restart logs cid in.
            ann.WaitFor(s => s.Value("nameOfUser") == "cid");
            ann.Lobby("Logout");
            ann.Press("First");
            ann.Lobby("FBLogin");
            screen = ann.WaitFor(s => s.Value("nameOfUser") == "AnnLee");
            // No referral popup appears, so the existing Facebook account was found and not
            // registered again.
            Assert.False(screen.Shows("refCodePopUp"));

            // Saved as the email without a password: the next start logs in again.
            ann.Restart();
            ann.WaitFor(s => s.Value("nameOfUser") == "AnnLee");
            screen = guest.Show();
            Assert.True(screen.Shows("startUpScreen") && screen.Dialog == null);
        }
    }

    [Fact]
    public void Job05_LogOut()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUp("ann");
            ann.Lobby("Logout");
            // Logout first asks; nothing is cleared until Yes.
            Assert.Equal("Are you sure, you want to log out? [Yes] [No]", ann.Show().Dialog);
            // No keeps everything: the lobby, and its balance still follows the server.
            ann.Press("Second");
            Screen screen = ann.Show();
            Assert.Null(screen.Dialog);
            Assert.Equal("ann", screen.Value("nameOfUser"));
            // The server's balance is raised by 500 behind the player's back. The lobby must pick
            // it up, giving 100000 + 500 = 100500 within 12 seconds.
            table.Ask("update-final-balance.php?player_id=" + table.Record("ann").Id + "&get_set=1&result=1&balance=500");
            ann.WaitFor(s => s.Value("balanceOfUser") == "100500", 12);

            // Yes: the start screen, and the saved login is gone.
            ann.Lobby("Logout");
            // "First" is Yes: the lobby is left and the saved login removed, so the restart below
            // must stay on the start screen.
            ann.Press("First");
            screen = ann.Show();
            Assert.True(screen.Shows("startUpScreen"));
            Assert.False(screen.Shows("nameOfUser") || screen.Shows("playSelectionScreen"));
            ann.Restart();
            ann.Wait(0.2); // the lobby checks the saved login 0.001 s after it opens
            screen = ann.Show();
            Assert.True(screen.Shows("startUpScreen"));
            Assert.False(screen.Shows("loadingScreen") || screen.Shows("nameOfUser"));
        }
    }

    [Fact]
    public void Job15_SoundOnOff()
    {
        using (Table table = new Table())
        {
            Player ann = table.Start("ann");
            // Sound starts on, and each SoundOnOff call flips it and rewrites the named text.
            Assert.Equal("Sound On", ann.Show().Value("soundText"));
            ann.Lobby("SoundOnOff", "soundText");
            Assert.Equal("Sound Off", ann.Show().Value("soundText"));
            ann.Lobby("SoundOnOff", "soundText");
            Assert.Equal("Sound On", ann.Show().Value("soundText"));
        }
    }
}

/// <summary>
/// These are table jobs: choosing a game and table, the room list, and table invites.
/// </summary>
public class LobbyTableTests
{
    [Fact]
    public void Job06_ChooseGameAndTable()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SignedUpAll("ann", "bob");
            Player ann = p[0], bob = p[1];

            // Paid (video calling) without video-call time opens the in-app panel.
            ann.Lobby("PlayTeenPatti");
            ann.Lobby("PlayTeenPattiFree");
            Assert.Equal("Which type of room you want to play? [Free] [Paid (Video Calling)]", ann.Show().Dialog);
            // "Second" is Paid. Without video-call time it opens the purchase panel, which is
            // closed again before going on.
            ann.Press("Second");
            Assert.True(ann.Show().Shows("videoCallInAppPanel"));
            ann.Lobby("OpenCloseInAppPanel", "false");

            // Free: a table whose 15 x limit is above the balance is refused; a lower one is created.
            ann.Lobby("PlayTeenPattiFree");
            ann.Press("First");
            Assert.True(ann.Show().Shows("valueOfTablePopUp"));
            // With the default 100000 chips, 15 x 10000 = 150000 is too much, while 15 x 5000 =
            // 75000 below is allowed.
            ann.Lobby("CreateTableOfRange", "10000");
            Assert.Equal(LobbySteps.NotEnoughChips, ann.Show().Dialog);
            ann.Press("One");
            string room = ann.FreeTable(5000);

            // Bob picks the same game and value: he joins Ann's room from the room list.
            Assert.Equal(room, bob.FreeTable(5000));

            // With video-call time (given on the server), Play Paid makes a private paid room.
            table.Ask("time-spin-before-update.php?player_id=" + table.Record("bob").Id + "&spin_before_time=30.0");
            // The video-call time is set on the server, so a relaunch is needed for the lobby to
            // read it at login.
            bob.Restart();
            bob.WaitFor(s => s.Value("nameOfUser") == "bob");
            bob.Lobby("PlayTeenPattiPaid");
            bob.Press("One");
            // A private paid room is named "TeenPattiPrivate", unlike the "TeenPattiPaid" room of
            // Job07.
            Screen screen = bob.WaitFor(s => s.Value("roomNameTxt") is string t && t.StartsWith("Room Name: TeenPattiPrivate"));
            Assert.True(screen.Shows("videoCallGO"));
        }
    }

    [Fact]
    public void Job07_RoomList()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SignedUpAll("ann", "bob", "cat", "dan");
            Player ann = p[0], bob = p[1], cat = p[2], dan = p[3];
            // A paid Teen Patti room (cat has video-call time) and a Poker room open first.
            table.Ask("time-spin-before-update.php?player_id=" + table.Record("cat").Id + "&spin_before_time=30.0");
            cat.Restart();
            cat.WaitFor(s => s.Value("nameOfUser") == "cat");
            cat.Lobby("PlayTeenPatti");
            cat.Lobby("PlayTeenPattiFree");
            // "Second" is Paid, which with cat's time opens a paid room instead of the purchase
            // panel.
            cat.Press("Second");
            cat.WaitFor(s => s.Value("roomNameTxt") is string t && t.StartsWith("Room Name: TeenPattiPaid"));
            dan.Lobby("PlayPoker");
            dan.Lobby("PlayPokerFree");
            dan.Press("First");
            dan.Lobby("CreateTableOfRange", "1000");
            dan.WaitFor(s => s.Value("roomNameTxt") is string t && t.StartsWith("Room Name: PokerPublic1000_"));
            string room = ann.FreeTable(1000);

            bob.Lobby("PlayTeenPatti");
            bob.Lobby("PlayTeenPattiFree");
            bob.Press("First");
            bob.Lobby("GetListOfGames", "Rummy");
            Assert.Equal(LobbySteps.NoRooms, bob.Show().Dialog);
            bob.Press("One");
            bob.Lobby("GetListOfGames", "TeenPatti");
            Screen screen = bob.Show();
            Assert.Null(screen.Dialog);
            // Value asserts at most one match, so Ann's free room must be the only entry: the paid
            // room and the Poker room are not listed.
            Assert.Equal(room, screen.Value("listOfRoomsPopUp/groupScrollParent/roomNamePrefab(Clone)/roomName"));
            bob.Run("click roomNamePrefab(Clone)");
            bob.WaitFor(s => s.Value("roomNameTxt") == "Room Name: " + room);
        }
    }

    [Fact]
    public void Job12_TableInvites()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SignedUpAll("ann", "bob");
            Player ann = p[0], bob = p[1];
            table.MakeFriends("ann", "bob");
            string room = ann.FreeTable(1000);

            // Ann invites her friend from the table.
            ann.Run("call TeenPattiGame InviteFriends");
            // The invite list must show Bob, which needs the friendship made on the server.
            ann.WaitFor(s => s.Value("friendsListInviteItem(Clone)/friendName") == "bob");
            ann.Run("call friendsListInviteItem(Clone) SendTableInviteRequest");
            Assert.Equal("Invite Sent Successfully..! [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            int bobId = table.Record("bob").Id;
            // The server holds exactly one invite to Bob, for Ann's room.
            Assert.Equal(new[] { room }, table.Web.InvitesTo(bobId));

            // Bob's next login lists the invite; joining it takes him to Ann's room.
            bob.Restart();
            bob.WaitFor(s => s.Value("nameOfUser") == "bob");
            // Logged out and in again in the same run, the list is new: the one invite, once.
            bob.Lobby("Logout");
            bob.Press("First");
            // With empty fields, the first LoginBtnClicked only opens the login popup.
            bob.Lobby("LoginBtnClicked");
            bob.Run("type usernameInputField bob");
            bob.Run("type passwordInputField pw");
            bob.Lobby("LoginBtnClicked");
            bob.WaitFor(s => s.Value("nameOfUser") == "bob");
            // One second lets the fresh login's invite list load before the popup opens.
            bob.Wait(1);
            bob.Lobby("OpenRequestRecievedPopUp");
            Screen screen = bob.WaitFor(s => s.Shows("friendListDetails(Clone)/tableName"));
            Assert.Equal(room, screen.Value("friendListDetails(Clone)/tableName"));
            Assert.Equal("ann", screen.Value("friendListDetails(Clone)/senderName"));
            // "#1" is how `show` tells apart a second object with the same path. Its absence means
            // the invite is listed once, not carried over from the earlier login.
            Assert.False(screen.Shows("friendListDetails(Clone)#1/tableName"), screen.ToString());
            bob.Run("call friendListDetails(Clone) JoinRoomFromRequests");
            bob.WaitFor(s => s.Value("roomNameTxt") == "Room Name: " + room);
            // Joining from the invite removes it on the server.
            Assert.Empty(table.Web.InvitesTo(bobId));
        }
    }
}

/// <summary>
/// These are wallet jobs: the wheel, diamonds, chip transfer, friends, the referral code, and
/// sharing.
/// </summary>
public class LobbyWalletTests
{
    [Fact]
    public void Job08_SpinTheWheel()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUp("ann");
            ann.Lobby("SpinTheWheel");
            // The first spin of the day opens the wheel, which is closed without spinning further.
            ann.WaitFor(s => s.Shows("spinWheelGO"));
            ann.Lobby("CloseWheelGO");

            ann.Lobby("SpinTheWheel");
            Screen screen = ann.WaitFor(s => s.Dialog != null && s.Dialog.StartsWith("You get only"));
            Assert.Equal("You get only one spin per 24 hours..! Try after 24 hours..! [Ok]", screen.Dialog);
            Assert.False(screen.Shows("spinWheelGO"));
            ann.Press("One");

            // A day later the wheel turns again.
            table.Web.Clock = () => System.DateTime.Now.AddHours(24.1);
            ann.Lobby("SpinTheWheel");
            screen = ann.WaitFor(s => s.Shows("spinWheelGO"));
            Assert.Null(screen.Dialog);
        }
    }

    [Fact]
    public void Job09_Diamonds()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUp("ann");
            Screen screen = ann.Show();
            // The first login's reward dialog is still open from SignedUp.
            Assert.Equal("Congratulations..!!\\n You have a daily reward of 5 Diamonds..!! [Ok]", screen.Dialog);
            Assert.Equal("5", screen.Value("diamondsTxt"));

            // The diamonds spent (as at the Andar Bahar table), the second login of the day: none to play.
            table.Ask("diamond-details.php?player_id=" + table.Record("ann").Id + "&flag=5&diamonds=5");
            ann.Restart();
            ann.WaitFor(s => s.Value("nameOfUser") == "ann");
            ann.Lobby("PlayAndarBahar");
            Assert.Equal("You don't have enough Diamonds to play.\\nPlease purchase more Diamonds or Watch Video to get it for Free..!! [Okay] [Get It For Free]", ann.Show().Dialog);

            // The video gives 3 (no second daily bonus), and they let her play.
            ann.Press("Second");
            screen = ann.WaitFor(s => s.Value("diamondsTxt") == "3");
            Assert.Null(screen.Dialog);
            Assert.Equal(3, table.Record("ann").Diamonds);
            ann.Lobby("PlayAndarBahar");
            // Having diamonds now, the Andar Bahar table opens its game view instead of the
            // dialog.
            ann.WaitFor(s => s.Shows("AndarBaharLogicScript/firstCardImage"));
        }
    }

    [Fact]
    public void Job10_ChipTransfer()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUpAll("ann", "bob")[0];
            table.MakeFriends("ann", "bob");

            // An amount not below the balance is refused.
            OpenTransfer(ann);
            // 100000 equals the whole balance, and the transfer refuses any amount not below it.
            ann.Run("type chipsInputBox 100000");
            ann.Lobby("TransferChips");
            Screen screen = ann.Show();
            Assert.Equal("No More Chips Available, Try Next Time..! [Ok]", screen.Dialog);
            Assert.False(screen.Shows("chipsTransfarPanel"));
            ann.Press("One");

            // 2500 chips: Bob's row shows them, and Ann her own balance less them.
            OpenTransfer(ann);
            ann.Run("type chipsInputBox 2500");
            ann.Lobby("TransferChips");
            // The condition reads the server, not the screen. WaitFor is used so the player's time
            // keeps running until Bob is credited with 100000 + 2500.
            ann.WaitFor(s => table.Record("bob").FinalBalance == 102500); // the credit has landed (its request runs beside the list's)
            // Reopening the friends panel reloads the list, so Bob's row shows the new balance.
            ann.Run("call FriendsDetailManager OpenCloseFriendsPanel true");
            screen = ann.WaitFor(s => s.Value("friendsListDetailsItem(Clone)/friendBalance") == "102500");
            Assert.Equal("97500", screen.Value("balanceOfUser"));
            Assert.Equal(97500, table.Record("ann").FinalBalance);
        }
    }

    // A friend's row in the friends panel opens the transfer panel.
    static void OpenTransfer(Player player)
    {
        player.Run("call FriendsDetailManager OpenCloseFriendsPanel true");
        Screen screen = player.WaitFor(s => s.Value("friendsListDetailsItem(Clone)/friendName") == "bob");
        Assert.Equal("100000", screen.Value("friendsListDetailsItem(Clone)/friendBalance"));
        // On a friends-panel row, this method name is the one that opens the chips transfer panel.
        player.Run("call friendsListDetailsItem(Clone) SendTableInviteRequest");
        Assert.Equal("Send Chips To bob", player.Show().Value("chipsTransfarPanel/friendNametxt"));
    }

    [Fact]
    public void Job11_Friends()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUpAll("ann", "bob", "carl")[0];
            int annId = table.Record("ann").Id, bobId = table.Record("bob").Id, carlId = table.Record("carl").Id;
            // Both requests are sent through the service directly, so only Ann's screen is driven.
            table.Ask("friend-request-send.php?player_id=" + bobId + "&recipient_id=" + annId);
            table.Ask("friend-request-send.php?player_id=" + carlId + "&recipient_id=" + annId);

            // The requests tab lists both; Ann accepts Bob and rejects Carl.
            ann.Run("call FriendsDetailManager OpenCloseFriendsPanel true");
            ann.Run("call FriendsDetailManager OpenCloseSubPanels requestPanel");
            // Opening the requests tab does not load it, which is why the list is asked for
            // separately.
            ann.Run("call FriendsDetailManager GetRequestListDetails");
            // The rows follow the order of the requests: Bob first, Carl as "#1".
            ann.WaitFor(s => s.Value("requestListDetailsItem(Clone)/requestName") == "bob" && s.Value("requestListDetailsItem(Clone)#1/requestName") == "carl");
            ann.Run("call requestListDetailsItem(Clone) AcceptFriend");
            // After Bob is accepted his row goes, so Carl moves to the first row, where
            // RejectFriend is called.
            ann.WaitFor(s => s.Value("requestListDetailsItem(Clone)/requestName") == "carl" && !s.Shows("requestListDetailsItem(Clone)#1/requestName"));
            ann.Run("call requestListDetailsItem(Clone) RejectFriend");
            ann.WaitFor(s => !s.Shows("requestListDetailsItem(Clone)/requestName"));
            Assert.True(table.Web.AreFriends(annId, bobId));
            Assert.False(table.Web.AreFriends(annId, carlId));
            Assert.Empty(table.Web.PendingRequestsTo(annId));

            // The friends tab lists Bob with his balance.
            ann.Run("call FriendsDetailManager OpenCloseFriendsPanel false");
            ann.Run("call FriendsDetailManager OpenCloseFriendsPanel true");
            Screen screen = ann.WaitFor(s => s.Value("friendsListDetailsItem(Clone)/friendName") == "bob");
            Assert.Equal("100000", screen.Value("friendsListDetailsItem(Clone)/friendBalance"));
            Assert.False(screen.Shows("friendsListDetailsItem(Clone)#1/friendName"));
        }
    }

    [Fact]
    public void Job13_ReferralCode()
    {
        using (Table table = new Table())
        {
            Player bob = table.SignedUpAll("ann", "bob")[1];
            // A new account sees the referral popup after sign-up; closing it leaves the code
            // field usable through EnterRefCode.
            Assert.True(bob.Show().Shows("refCodePopUp"));
            bob.Press("One");

            bob.Run("type refCodeText NOPE");
            bob.Lobby("EnterRefCode");
            Assert.Equal("Invalid referral code [Ok]", bob.WaitFor(s => s.Dialog != null).Dialog);
            bob.Press("One");

            // Ann's real code from the server record.
            bob.Run("type refCodeText " + table.Record("ann").RefCode);
            bob.Lobby("EnterRefCode");
            Screen screen = bob.WaitFor(s => s.Dialog != null);
            Assert.Equal("\\nReferral Code Accepted..!\\n\\nYou get 1,00,000 referral bonus chips..! [Ok]", screen.Dialog);
            Assert.False(screen.Shows("refCodePopUp"));
            // The bonus is 100000 on top of the start chips: 100000 + 100000 = 200000.
            Assert.Equal(200000, table.Record("bob").FinalBalance);
            bob.Press("One");

            // Enter pressed again: one code only.
            bob.Lobby("EnterRefCode");
            Assert.Equal("You have already used a referral code [Ok]", bob.WaitFor(s => s.Dialog != null).Dialog);
            // A second attempt is refused and the balance does not change.
            Assert.Equal(200000, table.Record("bob").FinalBalance);
        }
    }

    [Fact]
    public void Job14_CopyLinkAndShare()
    {
        using (Table table = new Table())
        {
            Player ann = table.SignedUp("ann");
            ann.Lobby("CopyLinkToClipboard");
            // The dialog ends with Ann's own referral code from the server record.
            Assert.Equal("\\nGame Link copied to Clipboard..!\\n\\nNow you can share it with your friends on Whatsapp and Facebook..!\\n\\nYour referral code is: "
                + table.Record("ann").RefCode + " [Okay]", ann.Show().Dialog);
            ann.Lobby("FBShare");
            // The share is not shown on screen, so it is checked in the line the player writes to
            // its log.
            Assert.Contains("FB.FeedShare https://play.google.com/store/apps/details?id=com.example.", ann.Log);
        }
    }
}
