using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using Xunit;

// Andar Bahar (jobs 27-28) through the example player, then its rules called directly. Cards are
// written like "5S": rank A 2..9 T J Q K, suit S H C D; the table's code is (rank - 1) * 4 + suit.
[Collection("Engine")] // the engine stand-in is driven from one thread at a time
public class AndarBaharTests
{
    const string Ranks = "A23456789TJQK";

    static int Rank(string spriteName) // "Jack of Clubs" -> 11
    {
        string rank = spriteName.Split(' ')[0];
        return rank == "10" ? 10 : Ranks.IndexOf(rank[0]) + 1;
    }

    // Job 27: bet on the side with more winning ranks until a round is won (at most twenty
    // rounds). The bet buttons are offered only while the two cards are open and no bet is placed.
    [Fact]
    public void RoundDebitsBetAndPaysBetTimesMultiplier()
    {
        using (Table table = new Table(startDiamonds: 20))
        {
            Player ann = table.SignedUp("ann");
            ann.WaitFor(s => s.Value("diamondsTxt") == "25"); // with the first login's daily bonus
            ann.Run("call LoginScreenScript PlayAndarBahar");
            Screen s = ann.WaitFor(x => x.Shows("userName"));
            Assert.True(s.Value("firstCardImage") != "defaultImage" || !s.Shows("andarBetBtn/label"), "a bet offered before the deal:\n" + s);
            long balance = 100000;
            for (int round = 1; ; round++)
            {
                s = ann.WaitFor(x => x.Value("firstCardImage") != "defaultImage" && x.Value("thirdCardImage") == "defaultImage" &&
                                     x.Value("diamondsTxt") == (26 - round).ToString());
                int first = Rank(s.Value("firstCardImage")), second = Rank(s.Value("secondCardImage"));
                Assert.NotEqual(first, second);
                bool andar = Math.Abs(first - second) >= 7; // then more ranks lie inside than outside
                Assert.Equal(andar ? "X5" : "X10", s.Value("winMultiplierAndar"));
                Assert.Equal(andar ? "X10" : "X5", s.Value("winMultiplierBahar"));

                ann.Run("slide betAmountSlider 500");
                Assert.Equal("500", ann.Show().Value("betAmountTxt"));
                ann.Run("click " + (andar ? "andarBetBtn" : "baharBetBtn"));
                ann.TryRun("click " + (andar ? "baharBetBtn" : "andarBetBtn"), out string error);
                Assert.NotNull(error); // a second bet is no longer offered
                balance -= 500;
                ann.WaitFor(x => x.Value("diamondsTxt") == (25 - round).ToString() && x.Value("userBalance") == balance.ToString());
                Assert.Equal(25 - round, table.Record("ann").Diamonds);

                int third = Rank(ann.WaitFor(x => x.Value("thirdCardImage") != "defaultImage").Value("thirdCardImage"));
                bool inside = third > Math.Min(first, second) && third < Math.Max(first, second);
                bool won = andar ? inside : !inside && third != first && third != second;
                if (won)
                {
                    balance += 500 * 5;
                }
                s = ann.WaitFor(x => x.Value("thirdCardImage") == "defaultImage", 10); // the round ends
                Assert.False(s.Shows("andarBetBtn/label"), "a bet offered between rounds:\n" + s);
                Assert.Equal(balance, table.Record("ann").FinalBalance);
                Assert.Equal(balance.ToString(), s.Value("userBalance"));
                if (won)
                {
                    break;
                }
                Assert.True(round < 20, "no round won in twenty");
            }
            ann.WaitFor(x => x.Value("firstCardImage") != "defaultImage", 5); // the next round deals by itself
        }
    }

    // Job 27's mistake, then job 28. The diamonds are spent elsewhere (as on another device) while
    // the lobby still counts five, so the table opens with none.
    [Fact]
    public void NoDiamondsDialogThenVideoBuySettingsAndStandUp()
    {
        using (Table table = new Table())
        {
            Player bob = table.SignedUp("bob");
            bob.WaitFor(s => s.Value("diamondsTxt") == "5");
            using (WebClient web = new WebClient { Proxy = null })
            {
                web.DownloadString("http://127.0.0.1:" + table.Web.Port + "/casino-game/ws/diamond-details.php?player_id=" +
                                   table.Record("bob").Id + "&flag=5&diamonds=5");
            }
            bob.Run("call LoginScreenScript PlayAndarBahar");
            bob.WaitFor(s => s.Value("diamondsTxt") == "0" && s.Value("firstCardImage") != "defaultImage");
            bob.Run("click andarBetBtn");
            bob.Wait(1.5);
            Screen screen = bob.Show();
            Assert.StartsWith("You don't have enough Diamonds to play.", screen.Dialog);
            Assert.EndsWith("[Okay] [Get It For Free]", screen.Dialog);
            Assert.Equal("defaultImage", screen.Value("thirdCardImage"));
            Assert.Equal("100000", screen.Value("userBalance"));
            Assert.Equal(100000, table.Record("bob").FinalBalance);
            Assert.Equal(0, table.Record("bob").Diamonds);

            bob.Run("call ShowPopUp SecondButtonPressed"); // Get It For Free: the rewarded video
            bob.WaitFor(s => s.Value("diamondsTxt") == "3" && !s.Shows("loadingScreen"));
            bob.Wait(1);
            Assert.Equal(3, table.Record("bob").Diamonds);

            bob.Run("call AndarBaharLogicScript BuyDiamonds");
            Assert.EndsWith("[Purchase] [Get It For Free]", bob.Show().Dialog);
            bob.Run("call ShowPopUp FirstButtonPressed");
            Assert.True(bob.Show().Shows("diamondsPurchasePopUp"));
            bob.Run("call AndarBaharLogicScript CloseDiamondsPurchasePopUp");

            bob.Run("call AndarBaharLogicScript SettingsBtn");
            Assert.Equal("Sound On", bob.Show().Value("settingsPopUp/soundText"));
            bob.Run("call AndarBaharLogicScript SoundOnOff settingsPopUp/soundText");
            Assert.Equal("Sound Off", bob.Show().Value("settingsPopUp/soundText"));
            bob.Run("call AndarBaharLogicScript ClosePopUpBtn");
            screen = bob.Show();
            Assert.False(screen.Shows("settingsPopUp") || screen.Shows("diamondsPurchasePopUp"));

            bob.Run("call AndarBaharLogicScript StandUpBtn");
            bob.WaitFor(s => s.Value("nameOfUser") == "bob" && s.Value("diamondsTxt") == "3" && !s.Shows("firstCardImage"));
        }
    }

    // The table script on an inactive object (no deal, no web calls) with what its methods use.
    static AndarBaharLogicScript Table()
    {
        Transform root = SceneBuilder.Create("AndarBaharRules", null, false).transform;
        if (WebServiceController.instance == null)
        {
            WebServiceController.instance = SceneBuilder.Create<WebServiceController>("WebServiceController", root);
        }
        SpritesForCardsCommon sprites = SceneBuilder.Create<SpritesForCardsCommon>("SpritesForCardsCommon", root);
        sprites.spritesForCards = SceneBuilder.CreateSpritesForCards();
        SpritesForCardsCommon.instance = sprites;

        AndarBaharLogicScript logic = SceneBuilder.Create<AndarBaharLogicScript>("AndarBaharLogicScript", root);
        logic.firstCardImage = SceneBuilder.CreateImage("firstCardImage", root);
        logic.secondCardImage = SceneBuilder.CreateImage("secondCardImage", root);
        logic.thirdCardImage = SceneBuilder.CreateImage("thirdCardImage", root);
        logic.andarBetBtn = SceneBuilder.Create("andarBetBtn", root);
        logic.equalBetBtn = SceneBuilder.Create("equalBetBtn", root);
        logic.baharBetBtn = SceneBuilder.Create("baharBetBtn", root);
        logic.winMultiplierGO = SceneBuilder.Create("winMultiplierGO", root);
        logic.winMultiplierAndar = SceneBuilder.CreateText("winMultiplierAndar", root);
        logic.winMultiplierBahar = SceneBuilder.CreateText("winMultiplierBahar", root);
        logic.bootValueGO = SceneBuilder.Create("bootValueGO", root);
        SceneBuilder.CreateText("bootValueTxt", logic.bootValueGO.transform);
        return logic;
    }

    // betType 0 Andar (inside), 1 Equal, 2 Bahar (outside); the ranks that win with the two cards.
    [Theory]
    [InlineData("5S", "6D", 0, "")] // no rank lies between 5 and 6 (card codes 18..23 do)
    [InlineData("9D", "4S", 0, "5678")]
    [InlineData("2H", "TC", 0, "3456789")]
    [InlineData("6S", "5D", 2, "A234789TJQK")]
    [InlineData("2H", "TC", 2, "AJQK")]
    [InlineData("5S", "6D", 1, "56")]
    public void ThirdCardWinsByRank(string first, string second, int betType, string winningRanks)
    {
        AndarBaharLogicScript logic = Table();
        logic.firstOpenedCardValue = Cards.Code(first);
        logic.secondOpenedCardValue = Cards.Code(second);
        logic.betType = betType;
        // The third card is random: draw until each of the other 50 cards has come.
        HashSet<int> drawn = new HashSet<int>();
        for (int i = 0; i < 5000 && drawn.Count < 50; i++)
        {
            logic.isGameWon = false;
            logic.OpenAnotherCard();
            int third = logic.thirdOpenedCardValue;
            drawn.Add(third);
            char rank = Ranks[(third - 1) / 4];
            Assert.True(logic.isGameWon == (winningRanks.IndexOf(rank) >= 0),
                first + " " + second + " bet " + betType + ": third card " + third + " (" + rank + ") won " + logic.isGameWon);
        }
        logic.CancelInvoke();
        Assert.Equal(50, drawn.Count);
    }

    // The gap between the two ranks sets the multipliers shown and those the bet buttons take.
    [Theory]
    [InlineData(6, 10, 5)]
    [InlineData(7, 5, 10)]
    public void MultipliersByGap(int gap, int andar, int bahar)
    {
        AndarBaharLogicScript logic = Table();
        Func<int> dealtGap = () => Math.Abs(logic.ReturnValueOfCard(logic.firstOpenedCardValue) - logic.ReturnValueOfCard(logic.secondOpenedCardValue));
        for (int i = 0; i < 20000 && dealtGap() != gap; i++)
        {
            logic.OpenFirstAndSecondCard();
        }
        Assert.Equal(gap, dealtGap());
        Assert.Equal("X" + andar, logic.winMultiplierAndar.text);
        Assert.Equal("X" + bahar, logic.winMultiplierBahar.text);
        logic.diamondsCount = 1;
        logic.AndarBetBtn();
        Assert.Equal(andar, logic.winMultiplier);
        logic.BaharBetBtn();
        Assert.Equal(bahar, logic.winMultiplier);
        logic.EqualBetBtn();
        Assert.Equal(20, logic.winMultiplier);
        logic.CancelInvoke();
    }
}
