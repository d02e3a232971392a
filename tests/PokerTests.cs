using System;
using System.Linq;
using Xunit;

// The Poker table's jobs (23-24), played by example-player processes on the stand-in servers and
// read where a player sees them (`show`) or from the web service's state. Four classes: they run
// in parallel. A table of limit 1000 bets 200 a turn; the boot is 50 from each player.
static class PokerPlay
{
    public const long Start = 100000;

    public static void Poker(Player player, string method, string args = "")
    {
        player.Run("call PokerGame " + method + (args == "" ? "" : " " + args));
    }

    /// <summary>At the start of a hand: the player whose bet buttons show, and the other.</summary>
    public static Player[] FirstToAct(Player a, Player b)
    {
        Player first = null;
        a.WaitFor(s => (first = s.Shows("betUiGO") ? a : b.Show().Shows("betUiGO") ? b : null) != null);
        return new[] { first, first == a ? b : a };
    }

    /// <summary>One player's action in a hand of two: the turn passes to the other.</summary>
    public static void Act(Player player, string method, Player next)
    {
        Poker(player, method);
        player.WaitFor(s => !s.Shows("betUiGO"));
        next.WaitFor(s => s.Shows("betUiGO"));
    }

    /// <summary>
    /// Opens the raise popup and slides it to the top: the balance the table last read. A balance
    /// read and the boot's debit may cross, the read answering last (until the next, 10 s on): the
    /// popup is opened again until its top is the server's balance.
    /// </summary>
    public static void SlideToTheTop(Table table, Player player)
    {
        string balance = Balance(table, player).ToString();
        for (int i = 0; ; i++)
        {
            Poker(player, "RaiseBetButton");
            player.Run("slide raiseBetSlider 10000000");
            if (player.Show().Value("raiseBetSliderValueTxt") == balance)
            {
                return;
            }
            Assert.True(i < 12, player.Name + "'s table never read the balance " + balance);
            player.Wait(1);
        }
    }

    public static long Balance(Table table, Player player)
    {
        return table.Record(player.Name).FinalBalance;
    }

    /// <summary>The shown card images ("4 of Diamonds") of a field, e.g. "cardsForMainPlayer".</summary>
    public static string[] Cards(Screen screen, string field, int count)
    {
        return Enumerable.Range(0, count).Select(i => screen.Value(field + "[" + i + "]")).ToArray();
    }

    /// <summary>
    /// 0 or 1: the winner by LogicPoker's showdown as PokerGame calls it, the seats in this order. A bare
    /// instance, not on a GameObject: the engine stand-in's shared state stays with the "Engine" tests.
    /// </summary>
    static int Showdown(string[] hole0, string[] hole1, string[] board)
    {
        LogicPoker logic = new LogicPoker
        {
            player = new[] { hole0, hole1 }.Select(h => new CardsForPlayerInPoker { cardsForPlayer = h.Select(global::Cards.FromSprite).ToList() }).ToArray(),
            theFlop = board.Take(3).Select(global::Cards.FromSprite).ToList(),
            theTurn = global::Cards.FromSprite(board[3]),
            theRiver = global::Cards.FromSprite(board[4]),
        };
        logic.Check7Cards(0);
        logic.Check7Cards(1);
        logic.CheckFinalWinner(0, 1);
        return logic.actualWinner;
    }

    /// <summary>The winner's name, or null when the hands tie (then the table's seat order decides).</summary>
    public static string Winner(string name0, string[] hole0, string name1, string[] hole1, string[] board)
    {
        string one = Showdown(hole0, hole1, board) == 0 ? name0 : name1;
        string other = Showdown(hole1, hole0, board) == 0 ? name1 : name0;
        return one == other ? one : null;
    }
}

public class PokerTests
{
    [Fact]
    public void Job23_HandBetweenTwoPlayers()
    {
        using (Table table = new Table())
        {
            Player[] seated = table.SeatedAt("Poker", 1000, "ann", "bob");

            // Boot 50 each into a pot of 100; each sees its own two cards and the other's backs.
            Player[] order = PokerPlay.FirstToAct(seated[0], seated[1]);
            Player first = order[0], other = order[1];
            Screen firstScreen = first.Show(), otherScreen = other.Show();
            Assert.Equal("100", firstScreen.Value("potAmountTxt"));
            Assert.All(seated, p => Assert.Equal(PokerPlay.Start - 50, PokerPlay.Balance(table, p)));
            string[] firstHole = PokerPlay.Cards(firstScreen, "cardsForMainPlayer", 2);
            string[] otherHole = PokerPlay.Cards(otherScreen, "cardsForMainPlayer", 2);
            Assert.Equal(4, firstHole.Concat(otherHole).Distinct().Count(c => (c ?? "").Contains(" of ")));
            Assert.Equal(2, firstScreen.Items.Count(i => i.Key.Contains("/cardsForPlayer") && i.Value == "deckBG"));
            Assert.False(firstScreen.Shows("centerCards[0]"));

            // The first raises to 300 with the slider and bets it; the other bets the same: the flop.
            PokerPlay.Poker(first, "RaiseBetButton");
            first.Run("slide raiseBetSlider 300");
            Screen screen = first.Show();
            Assert.Equal("200", screen.Value("raiseBetStartValueTxt"));
            Assert.Equal("300", screen.Value("raiseBetSliderValueTxt"));
            PokerPlay.Poker(first, "RaiseItButton");
            Assert.Equal("300", first.Show().Value("betUiGO/betAmountTxt"));
            PokerPlay.Act(first, "BetButton", other);
            Assert.Equal("300", other.Show().Value("betUiGO/betAmountTxt"));
            PokerPlay.Act(other, "BetButton", first);
            screen = first.Show();
            Assert.Equal("700", screen.Value("potAmountTxt"));
            Assert.Equal(3, PokerPlay.Cards(screen, "centerCards", 3).Count(c => (c ?? "").Contains(" of ")));
            Assert.False(screen.Shows("centerCards[3]"));

            // Checks: the turn, then the river, then the showdown.
            PokerPlay.Act(first, "CheckButton", other);
            PokerPlay.Act(other, "CheckButton", first);
            Assert.True(first.Show().Shows("centerCards[3]"));
            Assert.False(first.Show().Shows("centerCards[4]"));
            PokerPlay.Act(first, "CheckButton", other);
            PokerPlay.Act(other, "CheckButton", first);
            string[] board = PokerPlay.Cards(first.Show(), "centerCards", 5);
            Assert.Equal(board, PokerPlay.Cards(other.Show(), "centerCards", 5));
            PokerPlay.Act(first, "CheckButton", other);
            PokerPlay.Poker(other, "CheckButton");
            string expected = PokerPlay.Winner(first.Name, firstHole, other.Name, otherHole, board);
            string shown = first.WaitFor(s => (s.Value("description") ?? "").StartsWith("The winner is ")).Value("description");
            Assert.Equal(shown, other.WaitFor(s => s.Shows("description")).Value("description"));
            Player winner = seated.Single(p => shown == "The winner is " + p.Name), loser = seated.Single(p => p != winner);
            // On a tie the table names the first seat it compares: the creator's, first on every table.
            Assert.True((expected ?? seated[0].Name) == winner.Name, shown + ", " + string.Join(" ", firstHole) + " / " + string.Join(" ", otherHole) + " / " + string.Join(" ", board));
            // The pot of 700 is paid to the winner through the web service.
            winner.WaitFor(s => s.Value("balanceOfPlayer") == (PokerPlay.Start - 350 + 700).ToString());
            Assert.Equal(PokerPlay.Start - 350 + 700, PokerPlay.Balance(table, winner));
            Assert.Equal(PokerPlay.Start - 350, PokerPlay.Balance(table, loser));

            // The next hand starts once: one boot of 50 each. Both check: the flop, no turn card.
            order = PokerPlay.FirstToAct(winner, loser);
            Assert.Equal(PokerPlay.Start - 350 + 700 - 50, PokerPlay.Balance(table, winner));
            Assert.Equal(PokerPlay.Start - 400, PokerPlay.Balance(table, loser));
            Assert.Equal("100", order[0].Show().Value("potAmountTxt"));
            PokerPlay.Act(order[0], "CheckButton", order[1]);
            PokerPlay.Act(order[1], "CheckButton", order[0]);
            foreach (Player p in seated)
            {
                screen = p.WaitFor(s => s.Shows("centerCards[2]"));
                Assert.False(screen.Shows("centerCards[3]"));
            }

            // The winner, richer, slides the raise to the top: all in. The loser, with too few chips
            // for that bet, is offered only All In; he folds and the winner takes the pot.
            if (order[0] != winner)
            {
                PokerPlay.Act(order[0], "CheckButton", winner);
            }
            long allIn = PokerPlay.Start - 350 + 700 - 50;
            PokerPlay.SlideToTheTop(table, winner);
            PokerPlay.Poker(winner, "RaiseItButton");
            screen = winner.Show();
            Assert.True(screen.Shows("allInBtn") && !screen.Shows("betBtn") && !screen.Shows("raiseBetBtn"));
            PokerPlay.Act(winner, "AllInBtn", loser);
            screen = loser.Show();
            Assert.True(screen.Shows("allInBtn") && !screen.Shows("betBtn") && !screen.Shows("raiseBetBtn"));
            PokerPlay.Poker(loser, "PackButton");
            Assert.All(seated, p => p.WaitFor(s => s.Value("description") == "The winner is " + winner.Name));
            winner.WaitFor(s => s.Value("balanceOfPlayer") == (allIn + 100).ToString());
            Assert.Equal(allIn + 100, PokerPlay.Balance(table, winner));
            Assert.Equal(PokerPlay.Start - 400, PokerPlay.Balance(table, loser));

            // A third hand: now the winner folds, and that ends it too (the last hand's fold is forgotten).
            order = PokerPlay.FirstToAct(winner, loser);
            if (order[0] != winner)
            {
                PokerPlay.Act(loser, "CheckButton", winner);
            }
            PokerPlay.Poker(winner, "PackButton");
            Assert.All(seated, p => p.WaitFor(s => s.Value("description") == "The winner is " + loser.Name));
            loser.WaitFor(s => s.Value("balanceOfPlayer") == (PokerPlay.Start - 400 + 50).ToString());
            Assert.Equal(allIn + 100 - 50, PokerPlay.Balance(table, winner));

            // A fourth hand: the loser, now the poorer, goes all in and the winner calls with Bet: the
            // rest of the board is dealt and LogicPoker's winner takes the pot, 100 + 2 x 99600.
            order = PokerPlay.FirstToAct(winner, loser);
            firstHole = PokerPlay.Cards(winner.Show(), "cardsForMainPlayer", 2);
            otherHole = PokerPlay.Cards(loser.Show(), "cardsForMainPlayer", 2);
            if (order[0] != loser)
            {
                PokerPlay.Act(winner, "CheckButton", loser);
            }
            PokerPlay.SlideToTheTop(table, loser);
            PokerPlay.Poker(loser, "RaiseItButton");
            PokerPlay.Act(loser, "AllInBtn", winner);
            PokerPlay.Poker(winner, "BetButton");
            board = PokerPlay.Cards(winner.WaitFor(s => s.Shows("centerCards[4]")), "centerCards", 5);
            Assert.Equal(board, PokerPlay.Cards(loser.WaitFor(s => s.Shows("centerCards[4]")), "centerCards", 5));
            Player best = seated.Single(x => x.Name == (PokerPlay.Winner(winner.Name, firstHole, loser.Name, otherHole, board) ?? seated[0].Name));
            Assert.All(seated, x => x.WaitFor(s => s.Value("description") == "The winner is " + best.Name));
            best.WaitFor(s => s.Value("balanceOfPlayer") == (best == winner ? 200000 : 199300).ToString());
            Assert.Equal(best == winner ? 200000 : 700, PokerPlay.Balance(table, winner));
            Assert.Equal(best == winner ? 0 : 199300, PokerPlay.Balance(table, loser));
        }
    }
}

public class PokerTestsThree
{
    // Job 23 with three players seated a second or two apart: each sees the others' two cards; the
    // info popup at each other's place names him.
    [Fact]
    public void Job23_HandAmongThreePlayers()
    {
        using (Table table = new Table())
        {
            Player[] seated = table.SeatedAt("Poker", 1000, "ann", "bob", "cat");
            Table.EachSeesTheOthersDealt(seated, (s, k) => s.Items.Count(i => i.Key.Contains("playerDetailObj[" + k + "]/cardsForPlayer") && i.Value == "deckBG") == 2);
            Table.PopUpsNameTheOthers(seated[0], seated, "PokerGame");
        }
    }
}

public class PokerTestsTable
{
    [Fact]
    public void Job24_TimerFriendRequestInviteLeave()
    {
        using (Table table = new Table())
        {
            Player[] seated = table.SeatedAt("Poker", 1000, "ann", "bob");
            Player ann = seated[0], bob = seated[1];
            int annId = table.Record("ann").Id, bobId = table.Record("bob").Id;

            // The first checks; the other lets his turn's timer run out.
            Player[] order = PokerPlay.FirstToAct(ann, bob);
            PokerPlay.Act(order[0], "CheckButton", order[1]);

            // Meanwhile Ann opens Bob's info and sends him a friend request: Bob sees her name.
            Screen screen = ann.Show();
            string place = screen.Items.Single(i => i.Value == "bob" && i.Key.Contains("namesOfPlayersJoinedTxt[")).Key;
            place = place.Substring(place.LastIndexOf('[') + 1, 1);
            PokerPlay.Poker(ann, "OpenInfoPopUp", "infoPopUpList[" + place + "]");
            Assert.Equal("Name= bob", ann.Show().Value("infoPopUpList[" + place + "]/details/playerName"));
            ann.Run("call infoPopUpList[" + place + "] SendFriendRequest");
            screen = bob.WaitFor(s => s.Shows("requestPopUp"));
            Assert.Equal("ann Send you a Friend Request ?", screen.Value("requestPopUp/requestBox/requestText"));
            PokerPlay.Poker(bob, "AcceptFriendRequest", "requestPopUp");
            bob.WaitFor(s => !s.Shows("requestPopUp") && table.Web.AreFriends(annId, bobId));

            // Ann invites her new friend to this table.
            PokerPlay.Poker(ann, "InviteFriends");
            ann.WaitFor(s => s.Value("friendsListInviteItem(Clone)/friendName") == "bob");
            ann.Run("call friendsListInviteItem(Clone) SendTableInviteRequest");
            Assert.Equal("Invite Sent Successfully..! [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            string room = ann.Show().Value("roomNameTxt").Substring("Room Name: ".Length);
            Assert.Equal(new[] { room }, table.Web.InvitesTo(bobId));
            ann.Run("call ShowPopUp OneButtonPressed");
            PokerPlay.Poker(ann, "CloseInviteFriendsPopUp");

            // The timer folds the player on turn: the first wins the pot of 100.
            Assert.All(seated, p => p.WaitFor(s => s.Value("description") == "The winner is " + order[0].Name, 40));
            order[0].WaitFor(s => s.Value("balanceOfPlayer") == (PokerPlay.Start + 50).ToString());
            Assert.Equal(PokerPlay.Start - 50, PokerPlay.Balance(table, order[1]));

            // Bob stands up as the next hand is coming: Ann sees every seat free, Bob is in the lobby.
            bob.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..");
            PokerPlay.Poker(bob, "StandUp");
            ann.WaitFor(s => !s.Items.Any(i => i.Key.Contains("playerDetailObj[")));
            Assert.Equal(4, ann.Show().Items.Count(i => i.Key.Contains("seatsAvailable[")));
            screen = bob.WaitFor(s => s.Value("nameOfUser") == "bob");
            Assert.False(screen.Shows("roomNameTxt"));
            table.SitAgainAtAnotherSeat("Poker", 1000, ann, bob, place[0] - '0', s => PokerPlay.Cards(s, "cardsForMainPlayer", 2).All(c => (c ?? "").Contains(" of ")) && s.Items.Count(i => i.Key.Contains("/cardsForPlayer") && i.Value == "deckBG") == 2 ? "" : null);
        }
    }
}

public class PokerTestsPaidRoom
{
    [Fact]
    public void Job24_PaidRoomAndSettings()
    {
        using (Table table = new Table())
        {
            // Without video-call time, Paid opens the in-app panel.
            Player ann = table.SignedUp("ann");
            ann.Run("call LoginScreenScript PlayPoker");
            ann.Run("call LoginScreenScript PlayPokerFree");
            ann.Run("call ShowPopUp SecondButtonPressed");
            Assert.True(ann.Show().Shows("videoCallInAppPanel"));

            // A minute given on the server: the paid room's timer counts down and warns.
            table.Ask("time-spin-before-update.php?player_id=" + table.Record("ann").Id + "&spin_before_time=1.00");
            ann.Restart();
            ann.WaitFor(s => s.Value("nameOfUser") == "ann");
            ann.Run("call LoginScreenScript PlayPoker");
            ann.Run("call LoginScreenScript PlayPokerFree");
            ann.Run("call ShowPopUp SecondButtonPressed");
            Screen screen = ann.WaitFor(s => (s.Value("roomNameTxt") ?? "").StartsWith("Room Name: PokerPaid"));
            Assert.True(screen.Shows("videoCallGO") && screen.Shows("videoCallInAppPanel"));
            ann.WaitFor(s => TimeLeft(s) < 0.55);
            ann.WaitFor(s => table.Record("ann").SpinBeforeTime < 0.55);

            // Settings stop the timer (hidden) and save the time left; sound off; closing starts it again.
            double left = TimeLeft(ann.Show());
            PokerPlay.Poker(ann, "SettingsBtn");
            screen = ann.Show();
            Assert.False(screen.Shows("timeText"));
            Assert.Equal("Sound On", screen.Value("settingPopUp/soundText"));
            PokerPlay.Poker(ann, "SoundOnOff", "soundText");
            Assert.Equal("Sound Off", ann.Show().Value("settingPopUp/soundText"));
            ann.WaitFor(s => Math.Abs(table.Record("ann").SpinBeforeTime - left) < 0.015);
            PokerPlay.Poker(ann, "ClosePopUp");
            left = TimeLeft(ann.Show());
            ann.WaitFor(s => TimeLeft(s) < left);

            // At zero: back to the lobby, no time left on the server.
            screen = ann.WaitFor(s => s.Value("nameOfUser") == "ann", 70);
            Assert.False(screen.Shows("roomNameTxt"));
            ann.WaitFor(s => table.Record("ann").SpinBeforeTime == 0);
        }
    }

    /// <summary>The video-call time shown (minutes.seconds); NaN when not shown.</summary>
    static double TimeLeft(Screen screen)
    {
        string text = screen.Value("timeText");
        return text == null ? double.NaN : double.Parse(text.Substring("Time left for Video Calling: ".Length), System.Globalization.CultureInfo.InvariantCulture);
    }
}

public class PokerTestsTurns
{
    // Job 23: three hands of checks; the turn passes from the higher seat back to the lower one
    // twelve times, and passes each time.
    [Fact]
    public void Job23_TurnsPassHandAfterHand()
    {
        using (Table table = new Table())
        {
            Player[] seated = table.SeatedAt("Poker", 1000, "ann", "bob");
            for (int hand = 0; hand < 3; hand++)
            {
                Player[] order = PokerPlay.FirstToAct(seated[0], seated[1]);
                for (int i = 0; i < 7; i++)
                {
                    PokerPlay.Act(order[i % 2], "CheckButton", order[1 - i % 2]);
                }
                PokerPlay.Poker(order[1], "CheckButton");
                Assert.All(seated, p => p.WaitFor(s => (s.Value("description") ?? "").StartsWith("The winner is ")));
            }
        }
    }
}
