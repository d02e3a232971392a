using System.Linq;
using UnityEngine;
using Xunit;

// Hand ranking of Logic3Patti, through CheckTwoPlayers (the call the table makes on Show and side
// show). Hands are written as three cards like "AS QS KH": rank A 2..9 T J Q K, suit S H C D.
[Collection("Engine")] // the engine stand-in is driven from one thread at a time
public class TeenPattiRuleTests
{
    // Seat 0 holds hand0 and seat 1 holds hand1; returns the seat CheckTwoPlayers names the winner.
    static int Winner(string hand0, string hand1)
    {
        Logic3Patti logic = new GameObject("Logic3Patti").AddComponent<Logic3Patti>();
        logic.player = new[] { hand0, hand1 }
            .Select(hand => new CardsForPlayer { cardsForPlayer = hand.Split(' ').Select(Cards.Code).ToList() })
            .ToArray();
        logic.highestCard = new int[2];
        logic.CheckTwoPlayers(0, 1);
        return logic.actualWinner;
    }

    // The better hand wins from either seat.
    static void AssertBeats(string better, string worse)
    {
        Assert.Equal(0, Winner(better, worse));
        Assert.Equal(1, Winner(worse, better));
    }

    [Theory]
    [InlineData("2S 2H 2C", "QH AH KH")] // trail over pure sequence
    [InlineData("QS AS KS", "AH KC QD")] // pure sequence A-Q-K over sequence
    [InlineData("3S AS 2S", "KH QC JD")] // pure sequence A-2-3 over sequence
    [InlineData("4S 5H 6C", "AD KD JD")] // sequence over colour
    [InlineData("2H 3H 5H", "AS AC KD")] // colour over pair
    [InlineData("2S 2H 3C", "AS KH JC")] // pair over high card
    public void EachCategoryBeatsTheNext(string better, string worse)
    {
        AssertBeats(better, worse);
    }

    // A-Q-K is a sequence whatever the deal order, so it beats a colour.
    [Theory]
    [InlineData("QS AS KH")] // first two share a suit, the third does not
    [InlineData("KH AS QS")]
    public void AceQueenKingIsASequenceInAnyDealOrder(string hand)
    {
        AssertBeats(hand, "2D 5D 9D");
    }

    [Theory]
    [InlineData("AS AH AC", "KS KH KD")] // aces are the highest trail
    [InlineData("3S 3H 3C", "2S 2H 2D")]
    public void HigherTrailWins(string better, string worse)
    {
        AssertBeats(better, worse);
    }

    // Equal pair ranks: the pair holding the lower suit number (spade first) wins.
    [Theory]
    [InlineData("KS KD 4C", "KH KC 9S")]
    public void EqualPairsGoToTheLowerSuit(string better, string worse)
    {
        AssertBeats(better, worse);
    }

    // Equal top ranks without aces: the top card of the lower suit number wins.
    [Theory]
    [InlineData("KS 7H 2C", "KD 7C 2H")] // high cards
    [InlineData("4S 5H 6C", "4H 5C 6D")] // sequences
    [InlineData("4S 5S 6S", "4H 5H 6H")] // pure sequences
    public void EqualTopRanksGoToTheLowerSuit(string better, string worse)
    {
        AssertBeats(better, worse);
    }

    // Runs with an ace on both sides: A-K-Q beats A-2-3 of a lower suit.
    [Theory]
    [InlineData("AH KC QD", "AS 2H 3C")] // sequences
    [InlineData("AH KH QH", "AS 2S 3S")] // pure sequences
    public void AceHighRunBeatsAceLowRun(string better, string worse)
    {
        AssertBeats(better, worse);
    }

    // Aces on both sides: the ace of the lower suit number wins.
    [Theory]
    [InlineData("AS KH QC", "AH KC QD")] // sequences
    [InlineData("KC AS 7H", "9H AD 4C")] // high cards
    [InlineData("AH KH QH", "AC KC QC")] // pure sequences
    public void AcesOnBothSidesGoToTheLowerAceSuit(string better, string worse)
    {
        AssertBeats(better, worse);
    }
}
