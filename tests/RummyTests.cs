using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The Rummy table (jobs 25-26) through the example player: two or three players at one free table
// of limit 1000, read from `show` and from the web service. A card is read as its sprite ("7 of
// Hearts", "Joker"); the hand is every card shown under cardGroups (the unsorted hand or the sorted
// groups).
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

    /// <summary>Every player is dealt, the same wild joker and open card on every screen.</summary>
    public static void AllDealt(params Player[] players)
    {
        Screen[] dealt = players.Select(x => x.WaitFor(Dealt, 40)).ToArray();
        Assert.All(dealt, s => Assert.Equal(dealt[0].Value("jokerImage") + dealt[0].Value("openCardFromDeck"), s.Value("jokerImage") + s.Value("openCardFromDeck")));
    }

    /// <summary>The player whose turn it is (its bet panel shows), then the others.</summary>
    public static Player[] OnTurn(params Player[] players)
    {
        Player first = null;
        players[0].WaitFor(s => (first = players.FirstOrDefault(x => (x == players[0] ? s : x.Show()).Shows("betUiGO"))) != null, 30);
        return new[] { first }.Concat(players.Where(x => x != first)).ToArray();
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

    static bool Meld(string[] cards) // 3 or 4 of a rank, or in a row of one suit (Q K A, J Q K A too)
    {
        bool king = cards.Any(c => Rank(c) == 13);
        int[] r = cards.Select(c => Rank(c) == 1 && king ? 14 : Rank(c)).Distinct().OrderBy(x => x).ToArray();
        bool run = r.Length == cards.Length && r[r.Length - 1] - r[0] == r.Length - 1 && cards.All(c => Suit(c) == Suit(cards[0]));
        return !cards.Contains("Joker") && (r.Length == 1 || run);
    }

    /// <summary>The melds of that many cards among the cards, as lists of indexes.</summary>
    static List<int[]> Melds(string[] cards, int size)
    {
        List<int[]> found = new List<int[]> { new int[0] };
        for (int k = 0; k < size; k++) // every two cards of a meld share rank or suit
        {
            found = (from m in found
                     from i in Enumerable.Range(0, cards.Length)
                     where (m.Length == 0 || i > m.Last()) && m.All(j => Rank(cards[j]) == Rank(cards[i]) || Suit(cards[j]) == Suit(cards[i]))
                     select m.Concat(new[] { i }).ToArray()).ToList();
        }
        return found.Where(m => Meld(m.Select(i => cards[i]).ToArray())).ToList();
    }

    /// <summary>
    /// Four melds of 4, 3, 3 and 3 cards sharing none (by index; a winning declaration), holding the
    /// most of the first `own` cards; null when the cards make none.
    /// </summary>
    public static int[][] Target(string[] cards, int own)
    {
        List<int[]> threes = Melds(cards, 3);
        int[] mask = threes.Select(m => m.Sum(i => 1 << i)).ToArray();
        return (from four in Melds(cards, 4)
                let m4 = four.Sum(i => 1 << i)
                from a in Enumerable.Range(0, threes.Count) where (m4 & mask[a]) == 0
                from b in Enumerable.Range(a + 1, threes.Count - a - 1) where ((m4 | mask[a]) & mask[b]) == 0
                from c in Enumerable.Range(b + 1, threes.Count - b - 1) where ((m4 | mask[a] | mask[b]) & mask[c]) == 0
                let groups = new[] { four, threes[a], threes[b], threes[c] }
                orderby groups.Sum(g => g.Count(i => i < own)) descending
                select groups).FirstOrDefault();
    }

    /// <summary>
    /// The finish screen's cards (by index) for the four groups, 4 + 3 + 3 + 3: the first group is
    /// no meld (two of its cards differ in rank and suit), the last is a meld when the cards hold one,
    /// so only a check of every group finds the declaration wrong.
    /// </summary>
    public static int[][] Arrangement(string[] cards)
    {
        List<int> left = Enumerable.Range(0, cards.Length).ToList();
        int[] meld = Melds(cards, 3).FirstOrDefault() ?? new int[0];
        left = left.Except(meld).ToList();
        int[] odd = (from a in left from b in left
                     where Rank(cards[a]) != Rank(cards[b]) && Suit(cards[a]) != Suit(cards[b])
                     select new[] { a, b }).First();
        List<int> rest = left.Except(odd).ToList();
        rest.InsertRange(0, odd);
        rest.InsertRange(10, meld);
        return new[] { rest.Take(4).ToArray(), rest.Skip(4).Take(3).ToArray(), rest.Skip(7).Take(3).ToArray(), rest.Skip(10).Take(3).ToArray() };
    }

    /// <summary>Selects the hand card of that name (cardsForMainPlayer[i], or cardNo14): Discard and Finish are offered; discards it.</summary>
    public static void Discard(Player player, string name)
    {
        player.Game("SelectDiscardOrFinish", name == "cardNo14" ? "14" : name.Split('[', ']')[1]);
        Screen screen = player.Show();
        Assert.True(screen.Shows("discardBtn/label") && screen.Shows("finishBtn/label"));
        player.Game("DiscardCard");
    }

    /// <summary>The finish screen opens with the hand's cards alone (13, or 14 for who finished), its groups empty, the wild joker shown.</summary>
    public static void FinishScreen(Player player)
    {
        Screen screen = player.WaitFor(s => s.Shows("finishScreen"));
        Assert.Equal(Hand(screen), Cards(screen, "/finishCards/").Select(c => c.Value));
        Assert.Empty(Cards(screen, "/finishDeckList["));
        Assert.Equal(screen.Value("jokerImage"), screen.Value("jokerFinishScreen"));
    }

    /// <summary>
    /// Puts 13 of the finish screen's cards into its four groups as `arrange` says (by index) and
    /// presses Done; the popup lists the table's players and the declared cards. Returns the screen.
    /// </summary>
    public static Screen Declare(Player player, Func<string[], int[][]> arrange, params string[] names)
    {
        string[] finish = Cards(player.Show(), "/finishCards/").Select(c => c.Value).ToArray();
        int[][] groups = arrange(finish);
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
        SameCards(names, Cards(screen, "/winnerPopUpUsers[").Select(c => c.Value));
        SameCards(groups.SelectMany(g => g).Select(i => finish[i]), Cards(screen, "/winnerCards/").Select(c => c.Value).Where(IsCard));
        return screen;
    }
}

public class RummyTestsGame
{
    // Job 25: a game between two players: the deal, cards dragged in the hand; the player on turn
    // draws from the deck and discards what the other needs, the other picks it up and discards,
    // until the other holds four melds, finishes and declares them: it wins. The next game's finish
    // screens hold that game's cards alone and its wild joker.
    [Fact]
    public void Job25_GameBetweenTwoPlayers()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            Rummy.AllDealt(p);
            Player[] turn = Rummy.OnTurn(p);
            Player feeder = turn[0], collector = turn[1];
            Assert.False(collector.Show().Shows("betUiGO"));

            // The collector, waiting, drags its third card onto its eighth: the card takes that place.
            List<string> order = Rummy.Cards(collector.Show(), "/cardDeckMain/").Select(c => c.Key).ToList();
            collector.Run("drag cardsForMainPlayer[2] cardsForMainPlayer[7]");
            order.Remove("cardsForMainPlayer[2]");
            order.Insert(7, "cardsForMainPlayer[2]");
            Assert.Equal(order, Rummy.Cards(collector.Show(), "/cardDeckMain/").Select(c => c.Key));

            // Each round the feeder draws from the deck and discards a card of the four melds (from
            // both hands) that hold the most of the collector's cards, one the collector lacks and not
            // the drawn card (else the feeder's first card): the open card on both screens, the drawn
            // card in its place.
            // The collector picks that card up and discards one outside the melds, until its 14 cards
            // make four melds.
            for (int round = 0; ; round++)
            {
                Assert.True(round < 25, "the collector holds no four melds after 25 rounds");
                List<KeyValuePair<string, string>> held = Rummy.Cards(collector.Show(), "/cardGroups/");
                feeder.Game("DeckClicked");
                Screen screen = feeder.WaitFor(s => Rummy.IsCard(s.Value("cardNo14")) && !s.Shows("hiddenDeckCard"));
                string drawn = screen.Value("cardNo14");
                List<KeyValuePair<string, string>> fed = Rummy.Cards(screen, "/cardGroups/");
                int[] target = (Rummy.Target(held.Concat(fed).Select(c => c.Value).ToArray(), 13) ?? new int[0][]).SelectMany(g => g).ToArray();
                KeyValuePair<string, string> give = fed[target.Where(i => i >= 13 && fed[i - 13].Key != "cardNo14").DefaultIfEmpty(13).First() - 13];
                Rummy.Discard(feeder, give.Key);
                // (The collector's screen shows the open card until its first pickup only: the game then hides it for good.)
                Assert.All(round == 0 ? p : new[] { feeder }, x => x.WaitFor(s => s.Value("openCardFromDeck") == give.Value));
                screen = feeder.WaitFor(s => !s.Shows("cardNo14") && s.Value(give.Key) == drawn);
                Rummy.SameCards(fed.Where(c => c.Key != give.Key).Select(c => c.Value), Rummy.Hand(screen));
                Assert.Same(collector, Rummy.OnTurn(feeder, collector)[0]);

                collector.Game("OpenCardClicked");
                Screen picked = collector.WaitFor(s => s.Value("cardNo14") == give.Value && !s.Shows("openCardToMove")); // once it has moved
                if (Rummy.Target(Rummy.Hand(picked), 0) != null)
                {
                    break;
                }
                KeyValuePair<string, string> thrown = held[Enumerable.Range(0, 13).First(i => !target.Contains(i))];
                Rummy.Discard(collector, thrown.Key);
                feeder.WaitFor(s => s.Value("openCardFromDeck") == thrown.Value);
                Assert.Same(feeder, Rummy.OnTurn(feeder, collector)[0]);
            }

            // The collector finishes: both get the finish screen with their own cards; it declares
            // its four melds and is the winner on both screens.
            collector.Game("Finish");
            Assert.Equal("Are you sure you want to finish? [Yes] [No]", collector.Show().Dialog);
            collector.Run("call ShowPopUp FirstButtonPressed");
            Assert.All(p, Rummy.FinishScreen);
            Rummy.Declare(collector, cards => Rummy.Target(cards, 0), "ann", "bob");
            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "The winner is " + collector.Name));

            // The next game: the player on turn drops; the finish screens start afresh.
            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..", 80));
            Rummy.AllDealt(p);
            Rummy.OnTurn(p)[0].Game("Drop");
            Assert.All(p, Rummy.FinishScreen);
        }
    }
}

public class RummyTestsDrop
{
    // Job 25: the player not on turn sorts its hand and drags a card to another group; the player on
    // turn drops: the game is over for both, who declare (wrongly); the next game starts once on a
    // fresh table, and there the other player's drop ends it too.
    [Fact]
    public void Job25_DropAndTheNextGame()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            Rummy.AllDealt(p);
            Player[] turn = Rummy.OnTurn(p);

            // Sorted, each group is one suit (jokers apart), no card lost or doubled.
            string[] hand = Rummy.Hand(turn[1].Show());
            turn[1].Game("SortCardsAccToTypes");
            Screen screen = turn[1].WaitFor(s => !s.Items.Any(i => i.Key.Contains("/cardDeckMain/")));
            Rummy.SameCards(hand, Rummy.Hand(screen));
            for (int g = 0; g < 6; g++)
            {
                Assert.All(Rummy.Cards(screen, "/sortedDeckList[" + g + "]/"), c => Assert.Equal(g, Rummy.Suit(c.Value)));
            }
            KeyValuePair<string, string> moved = Rummy.Cards(screen, "/sortedDeckList[").First();
            int to = Rummy.Suit(moved.Value) == 0 ? 1 : 0;
            turn[1].Run("drag sortedDeckList[" + Rummy.Suit(moved.Value) + "]/" + moved.Key + " sortedDeckList[" + to + "]");
            screen = turn[1].Show();
            Assert.Contains(moved, Rummy.Cards(screen, "/sortedDeckList[" + to + "]/"));
            Rummy.SameCards(hand, Rummy.Hand(screen));

            turn[0].Game("Drop");
            Assert.All(p, Rummy.FinishScreen);
            Assert.False(turn[0].Show().Shows("betUiGO"));
            foreach (Player x in p) // no winner: the description still reads as the game began
            {
                Assert.Equal("The Game Will Start Shortly..", Rummy.Declare(x, Rummy.Arrangement, "ann", "bob").Value("description"));
            }

            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..", 80));
            Rummy.AllDealt(p);
            foreach (Player x in p)
            {
                screen = x.Show();
                Assert.Equal(13, Rummy.Cards(screen, "/cardDeckMain/").Count);
                Assert.False(screen.Shows("winnerPopUp") || screen.Shows("finishScreen"));
            }

            // The player on turn draws and discards; the other, now on turn, drops.
            turn = Rummy.OnTurn(p);
            turn[0].Game("DeckClicked");
            turn[0].WaitFor(s => Rummy.IsCard(s.Value("cardNo14")) && !s.Shows("hiddenDeckCard"));
            Rummy.Discard(turn[0], "cardsForMainPlayer[0]");
            Assert.Same(turn[1], Rummy.OnTurn(turn[1], turn[0])[0]);
            turn[1].Game("Drop");
            Assert.All(p, x => x.WaitFor(s => s.Shows("finishScreen")));
        }
    }
}

public class RummyTestsThree
{
    // Job 25 with three players seated a second or two apart: each sees the others dealt, and the info
    // popup at each other's place names him; the player on turn drops, then the next on turn: the
    // third wins, and the next game is dealt to all three; there the player on turn stands up: the
    // turn passes to one of the two others.
    [Fact]
    public void Job25_TwoOfThreeDrop()
    {
        using (Table table = new Table())
        {
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob", "cat");
            Table.EachSeesTheOthersDealt(p, (s, k) => s.Shows("cardForPlayer" + (k + 1)));
            Table.PopUpsNameTheOthers(p[0], p, "RummyGame");
            Rummy.AllDealt(p);
            Player first = Rummy.OnTurn(p)[0];
            first.Game("Drop");
            Player[] turn = Rummy.OnTurn(p.Where(x => x != first).ToArray());
            turn[0].Game("Drop");
            Assert.All(p, x => x.WaitFor(s => s.Shows("finishScreen")));
            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..", 80));
            Rummy.AllDealt(p);
            first = Rummy.OnTurn(p)[0];
            first.Game("StandUp");
            Rummy.OnTurn(p.Where(x => x != first).ToArray());
        }
    }
}

public class RummyTestsJoin
{
    // Job 25: a third player joins a running game: it goes on as it was, without him; when the player
    // on turn drops, the next game is dealt to all three.
    [Fact]
    public void Job25_JoinARunningGame()
    {
        using (Table table = new Table())
        {
            Player cat = table.SignedUp("cat");
            Player[] p = table.SeatedAt("Rummy", 1000, "ann", "bob");
            Rummy.AllDealt(p);
            Player[] turn = Rummy.OnTurn(p);
            Func<Player, string> game = x => { Screen s = x.Show(); return string.Join(",", Rummy.Hand(s)) + s.Value("openCardFromDeck") + s.Shows("betUiGO"); };
            string[] before = p.Select(game).ToArray();
            Assert.Equal(p[0].Show().Value("roomNameTxt"), cat.SitAt("Rummy", 1000));
            cat.Wait(16); // he takes his seat 6 s after joining
            Assert.Equal(before, p.Select(game));
            Assert.False(cat.Show().Shows("betUiGO"));
            turn[0].Game("Drop");
            p = new[] { p[0], p[1], cat };
            Assert.All(p, x => x.WaitFor(s => s.Value("description") == "New Game Will Start Shortly..", 80));
            Rummy.AllDealt(p);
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
            table.SitAgainAtAnotherSeat("Rummy", 1000, ann, bob, place[place.Length - 2] - '0', s => Rummy.Dealt(s) && !s.Shows("finishScreen") ? s.Value("jokerImage") + s.Value("openCardFromDeck") : null);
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

[Collection("Engine")] // the engine stand-in is driven from one thread at a time
public class RummyTestsTap
{
    // Job 25: a hand card pressed and let go after a move of under 10 units (a tap, as when it is
    // selected for discarding) keeps its place in the hand and its position.
    [Fact]
    public void Job25_ATappedCardKeepsItsPlace()
    {
        UnityEngine.Transform hand = new UnityEngine.GameObject("cardDeckMain").transform;
        for (int i = 0; i < 3; i++)
        {
            new UnityEngine.GameObject("card").transform.SetParent(hand);
        }
        UnityEngine.Transform card = hand.GetChild(1);
        DragCard drag = card.gameObject.AddComponent<DragCard>();
        card.localPosition = new UnityEngine.Vector3(50f, -174f, 0f);
        drag.OnPointerDown(null);
        card.localPosition = new UnityEngine.Vector3(55f, -170f, 0f);
        drag.OnPointerUp(null);
        Assert.Equal(1, card.GetSiblingIndex());
        Assert.Equal(new UnityEngine.Vector3(50f, -174f, 0f), card.localPosition);
    }
}
