using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static TeenPattiSteps;

// The Teen Patti table (jobs 16-22) through the example player: two or three players on one free
// table of limit 1000 (boot 50, first stake 200), read from `show` and from the web service.
static class TeenPattiSteps
{
    public static void Table(this Player player, string method, string args = "")
    {
        player.Run("call TeenPattiGame " + method + " " + args);
    }

    /// <summary>Teen Patti, Free, a table of this limit (joined or created); returns the room's name.</summary>
    public static string Sit(this Player player, int limit = 1000)
    {
        player.Run("call LoginScreenScript PlayTeenPatti");
        player.Run("call LoginScreenScript PlayTeenPattiFree");
        player.Run("call ShowPopUp FirstButtonPressed");
        player.Run("call LoginScreenScript CreateTableOfRange " + limit);
        return player.WaitFor(s => (s.Value("roomNameTxt") ?? "").StartsWith("Room Name: TeenPatti"), 30).Value("roomNameTxt").Substring(11);
    }

    /// <summary>The player whose bet buttons are shown (whose turn it is).</summary>
    public static Player OnTurn(params Player[] players)
    {
        Player found = null;
        players[0].WaitFor(s => (found = players.FirstOrDefault(p => (p == players[0] ? s : p.Show()).Shows("betUiGO"))) != null, 30);
        return found;
    }

    /// <summary>Waits until every player's screen fits.</summary>
    public static void All(Func<Screen, bool> condition, params Player[] players)
    {
        foreach (Player player in players)
        {
            player.WaitFor(condition, 30);
        }
    }

    public static string Winner(Player player)
    {
        return "The winner is " + player.Name;
    }

    /// <summary>The seat index (k of playerDetailObj[k]) where this screen shows that player.</summary>
    public static int SeatOf(Screen screen, string name)
    {
        string path = screen.Items.Single(i => i.Key.Contains("/namesOfPlayersJoinedTxt[") && i.Value == name).Key;
        return path[path.Length - 2] - '0';
    }

    /// <summary>The player's own cards after SeeCards, as the table codes them ((rank - 1) * 4 + suit).</summary>
    public static int[] OwnCards(Player player)
    {
        Screen screen = player.WaitFor(s => s.Value("cardsForMainPlayer[2]") != "deckBG");
        return Enumerable.Range(0, 3).Select(i => Cards.FromSprite(screen.Value("cardsForMainPlayer[" + i + "]"))).ToArray();
    }


    /// <summary>True when the second hand beats the first by Logic3Patti's ranking, compared as the table does.</summary>
    public static bool SecondWins(int[] first, int[] second)
    {
        Logic3Patti logic = new GameObject("Logic3Patti").AddComponent<Logic3Patti>();
        logic.player = new[] { first, second }.Select(c => new CardsForPlayer { cardsForPlayer = c.ToList() }).ToArray();
        logic.highestCard = new int[2];
        logic.CheckTwoPlayers(0, 1);
        return logic.actualWinner == 1;
    }

    public static long Balance(this Table table, Player player)
    {
        return table.Record(player.Name).FinalBalance;
    }
}

// One class per job (nested, so that they run in parallel).
public class TeenPattiTests
{
    [Collection("Engine")] // it ranks hands with Logic3Patti in this process
    public class Round
    {
        // Job 16: ann creates the table, bob joins it from the room list (so his limits come from the
        // table); a round of Blind, Chaal and Show, the winner paid once, then a round of many turns
        // lost by Pack.
        [Fact]
        public void Job16_RoundBetweenTwoPlayers()
        {
            using (Table table = new Table())
            {
                Player[] p = table.SignedUpAll("ann", "bob");
                Player ann = p[0], bob = p[1];
                string room = ann.Sit();
                ann.WaitFor(s => s.Value("description") == "Waiting For Other Players To Join..");
                bob.Run("call LoginScreenScript PlayTeenPatti");
                bob.Run("call LoginScreenScript PlayTeenPattiFree");
                bob.Run("call ShowPopUp FirstButtonPressed");
                bob.Run("call LoginScreenScript GetListOfGames TeenPatti");
                bob.Run("click roomNamePrefab(Clone)");
                bob.WaitFor(s => s.Value("roomNameTxt") == "Room Name: " + room);

                // Boot 50 each, cards dealt face down.
                All(s => s.Value("potAmountTxt") == "100" && s.Value("cardsForMainPlayer[0]") == "deckBG", p);
                Assert.Equal(99950, table.Balance(ann));
                Assert.Equal(99950, table.Balance(bob));

                // Each player's limits: the stake doubles and halves back, from 200 (1000 / 5); the other
                // has seen his cards, so after a blind stake of 200 his stake is 400.
                Player first = OnTurn(p), other = first == ann ? bob : ann;
                other.Table("SeeCards");
                int[] otherCards = OwnCards(other);
                first.Table("IncreaseBet");
                Assert.Equal("400", first.Show().Value("betAmountTxt"));
                first.Table("DecreaseBet");
                Assert.Equal("200", first.Show().Value("betAmountTxt"));
                first.Table("Blind");
                All(s => s.Value("potAmountTxt") == "300", p);

                Assert.Same(other, OnTurn(p));
                Screen screen = other.WaitFor(s => s.Value("betAmountTxt") == "400");
                Assert.True(screen.Shows("chaalBtn") && screen.Shows("showBtn") && !screen.Shows("blindBtn"), screen.ToString());
                other.Table("IncreaseBet");
                Assert.Equal("800", other.Show().Value("betAmountTxt"));
                other.Table("DecreaseBet");
                Assert.Equal("400", other.Show().Value("betAmountTxt"));
                other.Table("Chaal");
                All(s => s.Value("potAmountTxt") == "700", p);

                Assert.Same(first, OnTurn(p));
                first.WaitFor(s => s.Value("betAmountTxt") == "400");
                first.Table("SeeCards");
                int[] firstCards = OwnCards(first);
                Assert.Empty(firstCards.Intersect(otherCards));
                first.Table("Show");
                Assert.Equal("99350", first.Show().Value("balanceOfPlayer")); // 100000 - 50 - 200 - 400
                // The shower sees the other's cards; the pot holds every stake once: 100 + 200 + 400 + 400.
                int seat = SeatOf(first.Show(), other.Name);
                first.WaitFor(s => s.Items.Where(i => i.Key.StartsWith("Canvas/playerDetailObj[" + seat + "]/cardsForPlayer"))
                                          .Select(i => i.Value).SequenceEqual(other.Show().Items.Where(i => i.Key.Contains("cardsForMainPlayer")).Select(i => i.Value)));
                Player winner = SecondWins(firstCards, otherCards) ? other : first;
                long firstBalance = 100000 - 50 - 200 - 400 + (winner == first ? 1100 : 0);
                long otherBalance = 100000 - 50 - 400 + (winner == other ? 1100 : 0);
                All(s => s.Value("description") == Winner(winner), p);
                // The next round is announced once the winner is paid; paid once.
                All(s => s.Value("description") == "New Game Will Start Shortly..", p);
                Assert.Equal(firstBalance, table.Balance(first));
                Assert.Equal(otherBalance, table.Balance(other));

                // The next round: one boot of 50 each, the other player starts.
                All(s => s.Value("potAmountTxt") == "100" && s.Shows("cardsForMainPlayer[0]"), p);
                Assert.Same(other, OnTurn(p));
                Assert.Equal(firstBalance - 50, table.Balance(first));
                Assert.Equal(otherBalance - 50, table.Balance(other));
                // Eleven times round the table both stake 200 blind (Chaal), the turn passing each time.
                for (int i = 0; i < 22; i++)
                {
                    Assert.Same(i % 2 == 0 ? other : first, OnTurn(p));
                    (i % 2 == 0 ? other : first).Table("Chaal");
                }
                // Still blind, first takes other's blind stake of 200 doubled; his Pack gives other the pot.
                Assert.Same(other, OnTurn(p));
                other.Table("Blind");
                Assert.Same(first, OnTurn(p));
                first.WaitFor(s => s.Value("betAmountTxt") == "400");
                first.Table("Pack");
                All(s => s.Value("description") == Winner(other), p);
                All(s => s.Value("description") == "New Game Will Start Shortly..", p);
                Assert.Equal(firstBalance - 50 - 2200, table.Balance(first));
                Assert.Equal(otherBalance - 50 - 2400 + 4700, table.Balance(other));
            }
        }
    }

    public class SideShow
    {
        // Job 17: three players join one table a second or two apart: each is seated once, pays one
        // boot and sees both others' three cards. All see their cards; the second on turn is offered
        // the side show with the first and is declined, the turn passes on; the third asks the second,
        // who accepts: the loser is packed and the turn passes on; the first packs and the side show's
        // winner takes the pot, paid once. In the next round a fourth player sits down, the first on
        // turn packs and the next seated player has the turn.
        [Fact]
        public void Job17_SideShowBetweenThreePlayers()
        {
            using (Table table = new Table())
            {
                Player dan = table.SignedUp("dan");
                Player[] p = table.SeatedAt("TeenPatti", 1000, "ann", "bob", "cat");
                Table.EachSeesTheOthersDealt(p, (s, k) => s.Items.Count(i => i.Key.Contains("playerDetailObj[" + k + "]/cardsForPlayer") && i.Value == "deckBG") == 3);
                Screen[] screens = p.Select(x => x.WaitFor(s => s.Value("potAmountTxt") == "150", 30)).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal("99950", screens[i].Value("balanceOfPlayer"));
                    Assert.Equal(p.Where(x => x != p[i]).Select(x => x.Name).OrderBy(n => n),
                                 screens[i].Items.Where(e => e.Key.Contains("/namesOfPlayersJoinedTxt[")).Select(e => e.Value).OrderBy(n => n));
                }
                // Seats relative to ann's (0): playerDetailObj[k] shows the seat k + 2 places on (mod 4, 1..4).
                Dictionary<Player, int> place = p.ToDictionary(x => x, x => x == p[0] ? 0 : (SeatOf(screens[0], x.Name) + 1) % 4 + 1);
                Func<Player, int, Player> seated = (x, step) => Enumerable.Range(1, 4).Select(d => p.FirstOrDefault(y => place[y] == (place[x] + step * d + 10) % 5)).First(y => y != null);
                foreach (Player x in p)
                {
                    x.Table("SeeCards");
                }
                Dictionary<Player, int[]> cards = p.ToDictionary(x => x, OwnCards);
                Player first = TurnOf(OnTurn(p), p, place), second = seated(first, 1), third = seated(second, 1);
                Assert.All(p, x => Assert.Equal(99950, table.Balance(x))); // one boot each

                first.Table("Chaal");
                TurnOf(second, p, place);
                Assert.True(second.Show().Shows("sideShowBtn"));
                second.Table("SideShow");
                first.WaitFor(s => s.Shows("acceptDeclineSideShowPopUp"));
                first.Table("DeclineSideShow");
                TurnOf(third, p, place);
                Assert.True(third.Show().Shows("sideShowBtn"));
                third.Table("SideShow");
                second.WaitFor(s => s.Shows("acceptDeclineSideShowPopUp"));
                second.Table("AcceptSideShow");
                Player winner = SecondWins(cards[third], cards[second]) ? second : third;
                TurnOf(first, p, place);
                first.Table("Pack");
                All(s => s.Value("description") == Winner(winner), p);
                winner.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..");
                Func<Player, long> balance = x => 100000 - 50 - (x == first ? 200 : 0) + (x == winner ? 350 : 0);
                Assert.All(p, x => Assert.Equal(balance(x), table.Balance(x)));

                Assert.All(p, x => x.WaitFor(s => s.Value("potAmountTxt") == "150"));
                Player starter = OnTurn(p);
                Assert.All(p, x => Assert.Equal(balance(x) - 50, table.Balance(x)));
                // dan sits down (his seat comes about 7 s later) and is packed: with three still in play
                // there is no Show.
                Assert.Equal(p[0].Show().Value("roomNameTxt"), dan.SitAt("TeenPatti", 1000));
                dan.Wait(10);
                Assert.False(starter.Show().Shows("showBtn"));
                starter.Table("Pack");
                TurnOf(seated(starter, 1), p, place);
            }
        }

        // Waits until every screen marks the player's turn (rightSign[(d + 3) % 5], d places on from
        // the screen's owner) and only that player has the bet buttons, and checks that it stays so
        // (no later pass of the turn moves it); returns the player.
        static Player TurnOf(Player player, Player[] p, Dictionary<Player, int> place)
        {
            Func<Player, Screen, bool> marked = (x, s) => s.Shows("betUiGO") == (x == player) &&
                s.Items.Where(i => i.Key.Contains("/rightSign[")).Select(i => i.Key).SequenceEqual(new[] { "Canvas/rightSign[" + (place[player] - place[x] + 8) % 5 + "]" });
            foreach (Player x in p)
            {
                x.WaitFor(s => marked(x, s));
            }
            p[0].Wait(2);
            Assert.All(p, x => Assert.True(marked(x, x.Show()), x.Name + " does not show " + player.Name + "'s turn"));
            return player;
        }
    }

    public class TurnTimer
    {
        // Job 18: the first player stakes blind; the second lets its turn run out (about 30 s) and is
        // packed, though a third player sits down meanwhile (he pays no boot in this round).
        [Fact]
        public void Job18_TurnTimerPacksThePlayerOnTurn()
        {
            using (Table table = new Table())
            {
                Player dan = table.SignedUp("dan");
                Player[] p = table.SeatedAt("TeenPatti", 1000, "ann", "bob");
                All(s => s.Value("potAmountTxt") == "100", p);
                Player first = OnTurn(p), other = first == p[0] ? p[1] : p[0];
                first.Table("Blind");
                Assert.Same(other, OnTurn(p));
                Assert.Equal(p[0].Show().Value("roomNameTxt"), dan.SitAt("TeenPatti", 1000));
                first.WaitFor(s => s.Value("description") == Winner(first), 45);
                other.WaitFor(s => s.Value("description") == Winner(first));
                // Packed, the second loses its boot; the first wins 100 + 200 after staking 50 + 200.
                first.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..");
                Assert.Equal(100000 + 50, table.Balance(first));
                Assert.Equal(100000 - 50, table.Balance(other));
                Assert.Equal(100000, table.Balance(dan));
            }
        }
    }

    public class Leave
    {
        // Job 19 (and job 15 on this screen): bob switches the sound off in the settings and stands up
        // during a round; ann sees the seat freed and wins the pot; bob is in the lobby and a table of
        // 500 he creates is a new room (ann's of 5000 is not one of 500).
        [Fact]
        public void Job19_LeaveTheTable()
        {
            using (Table table = new Table())
            {
                Player[] p = table.SeatedAt("TeenPatti", 5000, "ann", "bob");
                Player ann = p[0], bob = p[1];
                All(s => s.Value("potAmountTxt") == "100", p);
                string room = ann.Show().Value("roomNameTxt");
                int seat = SeatOf(ann.Show(), "bob");

                bob.Table("SettingsBtn");
                Assert.Equal("Sound On", bob.Show().Value("settingPopUp/soundText"));
                bob.Table("SoundOnOff", "settingPopUp/soundText");
                Assert.Equal("Sound Off", bob.Show().Value("settingPopUp/soundText"));
                bob.Table("StandUp");
                Assert.True(bob.Show().Shows("loadingScreen"));

                ann.WaitFor(s => !s.Shows("namesOfPlayersJoinedTxt[" + seat + "]") && s.Shows("inviteFriendObj[" + seat + "]"));
                ann.WaitFor(s => s.Value("description") == Winner(ann));
                ann.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..");
                Assert.Equal(100000 + 50, table.Balance(ann));
                Assert.Equal(100000 - 50, table.Balance(bob));

                bob.WaitFor(s => s.Value("nameOfUser") == "bob" && s.Value("balanceOfUser") == "99950" && !s.Shows("roomNameTxt"));
                string newRoom = bob.Sit(500);
                Assert.StartsWith("TeenPattiPublic500_", newRoom);
                Assert.NotEqual(room, "Room Name: " + newRoom);

                // He leaves it and sits at ann's table again: she sees him at his new seat.
                bob.Table("StandUp");
                bob.WaitFor(s => s.Value("nameOfUser") == "bob");
                table.SitAgainAtAnotherSeat("TeenPatti", 5000, ann, bob, seat, s => s.Value("potAmountTxt") == "100" && s.Value("cardsForMainPlayer[2]") == "deckBG" ? "" : null);
            }
        }
    }

    public class FriendRequest
    {
        // Job 20: from a seat's info popup a friend request; the other sees the sender's name. bob
        // rejects ann's request; ann accepts bob's.
        [Fact]
        public void Job20_InGameFriendRequest()
        {
            using (Table table = new Table())
            {
                Player[] p = table.SeatedAt("TeenPatti", 1000, "ann", "bob");
                Player ann = p[0], bob = p[1];
                int annId = table.Record("ann").Id, bobId = table.Record("bob").Id;

                Request(ann, bob);
                Assert.Equal(new[] { annId }, table.Web.PendingRequestsTo(bobId));
                bob.Table("RejectFriendRequest", "requestPopUp");
                bob.WaitFor(s => !s.Shows("requestPopUp") && table.Web.PendingRequestsTo(bobId).Count == 0);
                Assert.False(table.Web.AreFriends(annId, bobId));

                Request(bob, ann);
                ann.Table("AcceptFriendRequest", "requestPopUp");
                ann.WaitFor(s => !s.Shows("requestPopUp") && table.Web.AreFriends(annId, bobId));
                Assert.Empty(table.Web.PendingRequestsTo(annId));
            }
        }

        // The sender opens the receiver's info popup and sends; the receiver's popup names the sender.
        static void Request(Player sender, Player receiver)
        {
            int seat = SeatOf(sender.WaitFor(s => s.Items.Any(i => i.Value == receiver.Name)), receiver.Name);
            string popUp = "infoPopUpList[" + seat + "]";
            sender.Table("OpenInfoPopUp", popUp);
            sender.WaitFor(s => s.Value(popUp + "/details/playerName") == "Name: " + receiver.Name);
            sender.Run("call " + popUp + " SendFriendRequest");
            receiver.WaitFor(s => s.Value("requestPopUp/requestBox/requestText") == sender.Name + " Send you a Friend Request ?");
        }
    }

    public class Invite
    {
        // Job 21: ann at her new table opens the invite list and invites her friend bob; his invite on
        // the server names ann's room.
        [Fact]
        public void Job21_InviteFriendsToTheTable()
        {
            using (Table table = new Table())
            {
                Player ann = table.SignedUpAll("ann", "bob")[0];
                string room = ann.Sit();
                int bobId = table.Record("bob").Id;

                table.MakeFriends("ann", "bob");
                ann.Table("InviteFriends");
                ann.WaitFor(s => s.Value("contentObjectInvite/friendsListInviteItem(Clone)/friendName") == "bob");
                ann.Run("call contentObjectInvite/friendsListInviteItem(Clone) SendTableInviteRequest");
                ann.WaitFor(s => table.Web.InvitesTo(bobId).Count > 0);
                Assert.Equal(new[] { room }, table.Web.InvitesTo(bobId));
            }
        }
    }

    public class PaidRoom
    {
        // Job 22: video-call time given on the server (vic 1 minute, val 6); each opens a paid room.
        // vic's time counts down and is saved, the settings and coin popups stop it, and at zero he is
        // back in the lobby; val is warned once under 5 minutes and buys an hour.
        [Fact]
        public void Job22_PaidRoomTimer()
        {
            using (Table table = new Table())
            {
                Player[] p = table.SignedUpAll("vic", "val");
                Player vic = p[0], val = p[1];
                table.Ask("time-spin-before-update.php?player_id=" + table.Record("vic").Id + "&spin_before_time=1.00");
                table.Ask("time-spin-before-update.php?player_id=" + table.Record("val").Id + "&spin_before_time=6.00");
                foreach (Player player in p)
                {
                    player.Restart(); // logs in again, with the time
                    player.WaitFor(s => s.Value("nameOfUser") == player.Name);
                    player.Run("call LoginScreenScript PlayTeenPatti");
                    player.Run("call LoginScreenScript PlayTeenPattiFree");
                    player.Run("call ShowPopUp SecondButtonPressed");
                }
                vic.WaitFor(s => Left(s) < 60 && s.Shows("videoCallInAppPanel"));
                vic.WaitFor(s => table.Record("vic").SpinBeforeTime < 1, 10);
                Assert.InRange(Left(val.WaitFor(s => Left(s) < 360)), 340, 359);
                Assert.False(val.Show().Shows("videoCallInAppPanel"));

                // The settings popup and the coin popup each stop the clock (3 s here) and save it.
                double before = Left(vic.Show());
                vic.Table("SettingsBtn");
                Assert.False(vic.Show().Shows("timeText"));
                vic.WaitFor(s => Math.Abs(Seconds(table.Record("vic").SpinBeforeTime) - before) <= 2);
                vic.Wait(3);
                vic.Table("ClosePopUp");
                double after = Left(vic.WaitFor(s => s.Shows("timeText")));
                Assert.InRange(before - after, 0, 1.5);
                vic.Table("PurchaseCoins");
                Assert.True(vic.Show().Shows("CoinPopUp") && !vic.Show().Shows("timeText"));
                vic.Wait(3);
                vic.Table("ClosePurchaseCoinPopUp");
                Assert.InRange(after - Left(vic.WaitFor(s => s.Shows("timeText"))), 0, 1.5);

                // At zero: back in the lobby, nothing left on the server.
                vic.WaitFor(s => s.Value("nameOfUser") == "vic" && !s.Shows("timeText"), 70);
                Assert.Equal(0, table.Record("vic").SpinBeforeTime);

                val.WaitFor(s => Left(s) < 300 && s.Shows("videoCallInAppPanel"), 30);
                val.Table("OpenCloseInAppPanel", "false");
                val.Run("call TimerUtility Add1Hour");
                val.WaitFor(s => Left(s) > 3590 && table.Record("val").SpinBeforeTime >= 59.5, 10);
            }
        }

        // The time left on screen in seconds ("Time left for Video Calling: m.ss"); NaN when not shown.
        static double Left(Screen screen)
        {
            string text = screen.Value("timeText");
            return text == null ? double.NaN : Seconds(double.Parse(text.Split(':')[1], CultureInfo.InvariantCulture));
        }

        static double Seconds(double minutesDotSeconds)
        {
            double minutes = Math.Floor(minutesDotSeconds);
            return minutes * 60 + Math.Round((minutesDotSeconds - minutes) * 100);
        }
    }
}
