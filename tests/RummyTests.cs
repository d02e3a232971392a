using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The Rummy table (jobs 25-26) through the example player: two players at one free table of limit
// 1000, read from `show` and from the web service. A card is read as its sprite ("7 of Hearts",
// "Joker"); the hand is every card shown under cardGroups (the unsorted hand or the sorted groups).
static class Rummy
{
    public static void Game(this Player player, string method, string args = "")
    {
        player.Run("call RummyGame " + method + (args == "" ? "" : " " + args));
    }

    /// <summary>The shown cards under a path part, in screen order: (object name, sprite).</summary>
    public static List<KeyValuePair<string, string>> Cards(Screen screen, string under)
    {
        return screen.Items.Where(i => i.Key.Contains(under))
            .Select(i => new KeyValuePair<string, string>(i.Key.Substring(i.Key.LastIndexOf('/') + 1), i.Value)).ToList();
    }

    public static string[] Hand(Screen screen)
    {
        return Cards(screen, "/cardGroups/").Select(c => c.Value).ToArray();
    }

    public static bool IsCard(string sprite)
    {
        return sprite != null && (sprite.Contains(" of ") || sprite == "Joker");
    }

    /// <summary>A deal is over: 13 cards in the hand, the wild joker and the open card shown, Sort offered.</summary>
    public static bool Dealt(Screen s)
    {
        return Hand(s).Count(IsCard) == 13 && IsCard(s.Value("jokerImage")) && IsCard(s.Value("openCardFromDeck")) && s.Shows("sortBtn/label");
    }

    /// <summary>The player whose turn it is (its bet panel shows), then the other.</summary>
    public static Player[] OnTurn(Player a, Player b)
    {
        Player first = null;
        a.WaitFor(s => (first = s.Shows("betUiGO") ? a : b.Show().Shows("betUiGO") ? b : null) != null, 30);
        return new[] { first, first == a ? b : a };
    }

    public static void SameCards(IEnumerable<string> expected, IEnumerable<string> actual)
    {
        Assert.Equal(expected.OrderBy(c => c), actual.OrderBy(c => c));
    }

    static int Rank(string card) // Ace 1 .. King 13; the joker 0
    {
        return card == "Joker" ? 0 : Array.IndexOf(new[] { "Ace", "2", "3", "4", "5", "6", "7", "8", "9", "10", "Jack", "Queen", "King" }, card.Split(' ')[0]) + 1;
    }

    public static int Suit(string card) // Spades 0 .. Diamonds 3; the joker 4 (its own group when sorted)
    {
        return card == "Joker" ? 4 : Array.IndexOf(new[] { "Spades", "Hearts", "Clubs", "Diamonds" }, card.Split(' ')[2]);
    }

    static bool Meld(string[] three) // three of a rank, or three in a row of one suit (Q K A too)
    {
        int[] r = three.Select(Rank).OrderBy(x => x).ToArray();
        bool run = r[0] + 1 == r[1] && r[1] + 1 == r[2] || r[0] == 1 && r[1] == 12 && r[2] == 13;
        return !three.Contains("Joker") && (r[0] == r[2] || run && three.All(c => Suit(c) == Suit(three[0])));
    }

    /// <summary>
    /// The finish screen's cards (by index) for the four groups, 4 + 3 + 3 + 3: the first group is
    /// no meld (two of its cards differ in rank and suit), the last is a meld when the cards hold one,
    /// so only a check of every group finds the declaration wrong.
    /// </summary>
    public static int[][] Arrangement(string[] cards)
    {
        List<int> left = Enumerable.Range(0, cards.Length).ToList();
        int[] meld = (from a in left from b in left from c in left
                      where a < b && b < c && Meld(new[] { cards[a], cards[b], cards[c] })
                      select new[] { a, b, c }).FirstOrDefault() ?? new int[0];
        left = left.Except(meld).ToList();
        int[] odd = (from a in left from b in left
                     where Rank(cards[a]) != Rank(cards[b]) && Suit(cards[a]) != Suit(cards[b])
                     select new[] { a, b }).First();
        List<int> rest = left.Except(odd).ToList();
        rest.InsertRange(0, odd);
        rest.InsertRange(10, meld);
        return new[] { rest.Take(4).ToArray(), rest.Skip(4).Take(3).ToArray(), rest.Skip(7).Take(3).ToArray(), rest.Skip(10).Take(3).ToArray() };
    }

    /// <summary>
    /// Puts 13 of the finish screen's cards into its four groups as Arrangement says and presses
    /// Done: the declaration is wrong, so no winner; the player's popup lists the table's players.
    /// </summary>
    public static void Declare(Player player, params string[] names)
    {
        string[] finish = Cards(player.Show(), "/finishCards/").Select(c => c.Value).ToArray();
        int[][] groups = Arrangement(finish);
        for (int g = 0; g < 4; g++)
        {
            foreach (int i in groups[g])
            {
                player.Run("drag cardImagesInFinish[" + i + "] finishDeckList[" + g + "]");
            }
            SameCards(groups[g].Select(i => finish[i]), Cards(player.Show(), "/finishDeckList[" + g + "]/").Select(c => c.Value));
        }
        player.Game("DoneBtn");
        Screen screen = player.WaitFor(s => s.Shows("winnerPopUp"));
        Assert.False(screen.Shows("finishScreen"));
        Assert.NotEqual("The winner is " + player.Name, screen.Value("description"));
        SameCards(names, Cards(screen, "/winnerPopUpUsers[").Select(c => c.Value));
        SameCards(groups.SelectMany(g => g).Select(i => finish[i]), Cards(screen, "/winnerCards/").Select(c => c.Value).Where(IsCard));
    }
}

public class RummyTestsGame
{
    // Job 25: a game between two players: the deal, a card drawn from the deck and discarded, the
    // open card picked up, the hand sorted and cards dragged, a finish whose declaration is wrong
    // (the harmless mistake).
    [Fact]
    public void Job25_GameBetweenTwoPlayers()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            Screen[] dealt = p.Select(x => x.WaitFor(Rummy.Dealt, 40)).ToArray();
            Assert.Equal(dealt[0].Value("jokerImage"), dealt[1].Value("jokerImage"));
            Assert.Equal(dealt[0].Value("openCardFromDeck"), dealt[1].Value("openCardFromDeck"));
            Player[] turn = Rummy.OnTurn(p[0], p[1]);
            Player first = turn[0], other = turn[1];
            Assert.False(other.Show().Shows("betUiGO"));

            // The other, waiting, drags its third card onto its eighth: the card takes that place.
            List<string> order = Rummy.Cards(other.Show(), "/cardDeckMain/").Select(c => c.Key).ToList();
            other.Run("drag cardsForMainPlayer[2] cardsForMainPlayer[7]");
            order.Remove("cardsForMainPlayer[2]");
            order.Insert(7, "cardsForMainPlayer[2]");
            Assert.Equal(order, Rummy.Cards(other.Show(), "/cardDeckMain/").Select(c => c.Key));

            // The first draws from the deck and discards its fifth card: it is the open card on both
            // screens, the drawn card takes its place, the turn passes.
            string[] hand = Rummy.Hand(first.Show());
            first.Game("DeckClicked");
            string drawn = first.WaitFor(s => Rummy.IsCard(s.Value("cardNo14")) && !s.Shows("hiddenDeckCard")).Value("cardNo14");
            string discarded = first.Show().Value("cardsForMainPlayer[4]");
            first.Game("SelectDiscardOrFinish", "4");
            Assert.True(first.Show().Shows("discardBtn/label") && first.Show().Shows("finishBtn/label"));
            first.Game("DiscardCard");
            Assert.All(p, x => x.WaitFor(s => s.Value("openCardFromDeck") == discarded));
            Screen screen = first.WaitFor(s => !s.Shows("cardNo14") && s.Value("cardsForMainPlayer[4]") == drawn);
            Rummy.SameCards(hand.Where((c, i) => i != Array.IndexOf(hand, discarded)).Concat(new[] { drawn }), Rummy.Hand(screen));
            Assert.Same(other, Rummy.OnTurn(first, other)[0]);

            // The other picks up exactly that card, and discards its first card to the first.
            other.Game("OpenCardClicked");
            other.WaitFor(s => s.Value("cardNo14") == discarded && !s.Shows("openCardToMove")); // once it has moved
            string otherDiscard = other.Show().Value("cardsForMainPlayer[0]");
            other.Game("SelectDiscardOrFinish", "0");
            other.Game("DiscardCard");
            first.WaitFor(s => s.Value("openCardFromDeck") == otherDiscard);
            Assert.Same(first, Rummy.OnTurn(first, other)[0]);
            string[] otherHand = Rummy.Hand(other.WaitFor(s => !s.Shows("cardNo14")));

            // The first picks that card up and sorts its hand as it is now: each group one suit
            // (jokers apart), no card lost or doubled; then it drags a card to another group.
            hand = Rummy.Hand(first.Show());
            first.Game("OpenCardClicked");
            first.WaitFor(s => s.Value("cardNo14") == otherDiscard && !s.Shows("openCardToMove"));
            first.Game("SortCardsAccToTypes");
            screen = first.WaitFor(s => !s.Items.Any(i => i.Key.Contains("/cardDeckMain/")) && Rummy.Hand(s).Length == 14);
            Rummy.SameCards(hand.Concat(new[] { otherDiscard }), Rummy.Hand(screen));
            for (int g = 0; g < 6; g++)
            {
                Assert.All(Rummy.Cards(screen, "/sortedDeckList[" + g + "]/"), c => Assert.Equal(g, Rummy.Suit(c.Value)));
            }
            hand = Rummy.Hand(screen);
            KeyValuePair<string, string> moved = Rummy.Cards(screen, "/sortedDeckList[").First();
            int to = Rummy.Suit(moved.Value) == 0 ? 1 : 0;
            first.Run("drag sortedDeckList[" + Rummy.Suit(moved.Value) + "]/" + moved.Key + " sortedDeckList[" + to + "]");
            screen = first.Show();
            Assert.Contains(moved, Rummy.Cards(screen, "/sortedDeckList[" + to + "]/"));
            Rummy.SameCards(hand, Rummy.Hand(screen));

            // It finishes: both get the finish screen with their own cards.
            first.Game("Finish");
            Assert.Equal("Are you sure you want to finish? [Yes] [No]", first.Show().Dialog);
            first.Run("call ShowPopUp FirstButtonPressed");
            hand = Rummy.Hand(first.Show());
            Assert.Equal(14, hand.Length);
            Assert.Equal(hand, Rummy.Cards(first.WaitFor(s => s.Shows("finishScreen")), "/finishCards/").Select(c => c.Value));
            screen = other.WaitFor(s => s.Shows("finishScreen"));
            Assert.Equal(otherHand, Rummy.Cards(screen, "/finishCards/").Select(c => c.Value));

            // Each declares a wrong arrangement: no winner on either screen (the game's timers then
            // start the next game, as RummyTestsDrop sees).
            Rummy.Declare(first, "ann", "bob");
            Assert.NotEqual("The winner is " + first.Name, other.Show().Value("description"));
            Rummy.Declare(other, "ann", "bob");
        }
    }
}

public class RummyTestsDrop
{
    // Job 25: the player on turn drops: the game is over for both, who declare (wrongly); the next
    // game starts once on a fresh table, and there the other player's drop ends it too.
    [Fact]
    public void Job25_DropAndTheNextGame()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            foreach (Player x in p)
            {
                x.WaitFor(Rummy.Dealt, 40);
            }
            Player[] turn = Rummy.OnTurn(p[0], p[1]);
            turn[1].Game("SortCardsAccToTypes");
            turn[1].WaitFor(s => !s.Items.Any(i => i.Key.Contains("/cardDeckMain/")));
            turn[0].Game("Drop");
            Assert.All(p, x => x.WaitFor(s => s.Shows("finishScreen")));
            Assert.False(turn[0].Show().Shows("betUiGO"));
            foreach (Player x in p)
            {
                Rummy.Declare(x, "ann", "bob");
            }

            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..", 80));
            foreach (Player x in p)
            {
                Screen screen = x.WaitFor(Rummy.Dealt, 40);
                Assert.Equal(13, Rummy.Cards(screen, "/cardDeckMain/").Count);
                Assert.False(screen.Shows("winnerPopUp") || screen.Shows("finishScreen"));
            }
            Screen[] dealt = p.Select(x => x.Show()).ToArray();
            Assert.Equal(dealt[0].Value("jokerImage"), dealt[1].Value("jokerImage"));
            Assert.Equal(dealt[0].Value("openCardFromDeck"), dealt[1].Value("openCardFromDeck"));

            // The player on turn draws and discards; the other, now on turn, drops.
            turn = Rummy.OnTurn(p[0], p[1]);
            turn[0].Game("DeckClicked");
            turn[0].WaitFor(s => Rummy.IsCard(s.Value("cardNo14")) && !s.Shows("hiddenDeckCard"));
            turn[0].Game("SelectDiscardOrFinish", "0");
            turn[0].Game("DiscardCard");
            Assert.Same(turn[1], Rummy.OnTurn(turn[1], turn[0])[0]);
            turn[1].Game("Drop");
            Assert.All(p, x => x.WaitFor(s => s.Shows("finishScreen")));
        }
    }
}

public class RummyTestsTable
{
    // Job 26: while the player on turn lets its timer run, ann (who made the table) sends bob a
    // friend request from his info popup, bob accepts, ann invites him to her table; the timer packs
    // the player on turn and ends the game; bob stands up: ann sees the seat free, bob is in the lobby.
    [Fact]
    public void Job26_TimerFriendRequestInviteLeave()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            Player ann = p[0], bob = p[1];
            int annId = table.Record("ann").Id, bobId = table.Record("bob").Id;
            Player[] turn = Rummy.OnTurn(ann, bob);
            // The timer runs at the player's own place (0) and at its place on the other's screen.
            Assert.True(turn[0].Show().Shows("timerFiller[0]"));
            Assert.Single(turn[1].WaitFor(s => s.Items.Any(i => i.Key.Contains("timerFiller["))).Items, i => i.Key.Contains("timerFiller[") && !i.Key.EndsWith("[0]"));

            string place = ann.Show().Items.Single(i => i.Value == "bob" && i.Key.Contains("namesOfPlayersJoinedTxt[")).Key;
            string popUp = "infoPopUpList[" + place[place.Length - 2] + "]";
            ann.Game("OpenInfoPopUp", popUp);
            ann.WaitFor(s => s.Value(popUp + "/details/playerName") == "Name= bob");
            ann.Run("call " + popUp + " SendFriendRequest");
            Screen screen = bob.WaitFor(s => s.Shows("requestPopUp"));
            Assert.Equal("ann Send you a Friend Request ?", screen.Value("requestPopUp/requestBox/requestText"));
            bob.Game("AcceptFriendRequest", "requestPopUp");
            bob.WaitFor(s => !s.Shows("requestPopUp") && table.Web.AreFriends(annId, bobId));

            ann.Game("InviteFriends");
            ann.WaitFor(s => s.Value("contentObjectInvite/friendsListInviteItem(Clone)/friendName") == "bob");
            ann.Run("call contentObjectInvite/friendsListInviteItem(Clone) SendTableInviteRequest");
            Assert.Equal("Invite Sent Successfully..! [Ok]", ann.WaitFor(s => s.Dialog != null).Dialog);
            Assert.Equal(new[] { ann.Show().Value("roomNameTxt").Substring("Room Name: ".Length) }, table.Web.InvitesTo(bobId));
            ann.Run("call ShowPopUp OneButtonPressed");
            ann.Game("CloseInviteFriendsPopUp");

            // About 30 s after the turn began the player on turn is packed: the game is over for both.
            Assert.All(p, x => x.WaitFor(s => s.Shows("finishScreen"), 40));
            Assert.False(turn[0].Show().Shows("betUiGO") || turn[0].Show().Shows("timerFiller[0]"));

            bob.Game("StandUp");
            Assert.True(bob.Show().Shows("loadingScreen"));
            screen = ann.WaitFor(s => s.Value("description") == "Waiting For Other Players To Join..");
            Assert.DoesNotContain(screen.Items, i => i.Key.Contains("playerDetailObj["));
            Assert.Equal(4, screen.Items.Count(i => i.Key.Contains("inviteFriendObj[")));
            Assert.False(bob.WaitFor(s => s.Value("nameOfUser") == "bob").Shows("roomNameTxt"));
            table.SitAgainAtAnotherSeat("Rummy", 1000, ann, bob, place[place.Length - 2] - '0');
        }
    }
}

public class RummyTestsPaidRoom
{
    // Job 26 (and job 15 on this screen): with less than a minute of video-call time, Paid offers the
    // in-app panel instead of a room; with a minute, a paid room whose timer counts down and is saved;
    // the settings popup stops it and switches the sound off; at zero the player is back in the lobby.
    [Fact]
    public void Job26_PaidRoomAndSettings()
    {
        using (Table table = new Table())
        {
            Player vic = table.SignedUp("vic");
            Paid(table, vic, "0.05");
            Screen screen = vic.Show();
            Assert.True(screen.Shows("videoCallInAppPanel") && !screen.Shows("roomNameTxt"));

            Paid(table, vic, "1.00");
            screen = vic.WaitFor(s => (s.Value("roomNameTxt") ?? "").StartsWith("Room Name: RummyPaid"));
            Assert.True(screen.Shows("videoCallGO"));
            const string time = "Time left for Video Calling: ";
            vic.WaitFor(s => string.CompareOrdinal(s.Value("timeText"), time + "0.55") < 0);
            vic.WaitFor(s => table.Record("vic").SpinBeforeTime < 0.55);

            vic.Game("SettingsBtn");
            screen = vic.Show();
            Assert.False(screen.Shows("timeText"));
            Assert.Equal("Sound On", screen.Value("settingPopUp/soundText"));
            vic.Game("SoundOnOff", "settingPopUp/soundText");
            Assert.Equal("Sound Off", vic.Show().Value("settingPopUp/soundText"));
            vic.Game("ClosePopUp");
            string left = vic.WaitFor(s => s.Shows("timeText")).Value("timeText");
            vic.WaitFor(s => s.Value("timeText") != left);

            screen = vic.WaitFor(s => s.Value("nameOfUser") == "vic", 70);
            Assert.False(screen.Shows("roomNameTxt"));
            Assert.Equal(0, table.Record("vic").SpinBeforeTime);
        }
    }

    // The video-call time set on the server; the player logs in again and asks for a paid Rummy room.
    static void Paid(Table table, Player player, string minutes)
    {
        table.Ask("time-spin-before-update.php?player_id=" + table.Record(player.Name).Id + "&spin_before_time=" + minutes);
        player.Restart();
        player.WaitFor(s => s.Value("nameOfUser") == player.Name);
        player.Run("call LoginScreenScript PlayRummy");
        player.Run("call LoginScreenScript PlayRummyFree");
        player.Run("call ShowPopUp SecondButtonPressed");
    }
}
