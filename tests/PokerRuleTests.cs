using System.Linq;
using UnityEngine;
using Xunit;

// Hand ranking of LogicPoker, through the calls the table makes at showdown: Check7Cards for each
// seat, then CheckFinalWinner. Cards are written like "AS TD": rank A 2..9 T J Q K, suit S H C D.
// Seat 0 and seat 1 hold two cards each, as PokerGame deals them; the board is flop, turn, river.
[Collection("Engine")] // the engine stand-in is driven from one thread at a time
public class PokerRuleTests
{
    static int Winner(string hole0, string hole1, string board, int previousWinner = 0)
    {
        LogicPoker logic = new GameObject("LogicPoker").AddComponent<LogicPoker>();
        logic.player = new[] { hole0, hole1 }
            .Select(hole => new CardsForPlayerInPoker { cardsForPlayer = hole.Split(' ').Select(Cards.Code).ToList() })
            .ToArray();
        logic.highCardValue = new int[5];
        logic.checkForStraight = new int[13];
        logic.checkForPairs = new int[13];
        logic.checkForFlush = new int[4];
        int[] table = board.Split(' ').Select(Cards.Code).ToArray();
        logic.theFlop = table.Take(3).ToList();
        logic.theTurn = table[3];
        logic.theRiver = table[4];
        logic.actualWinner = previousWinner;
        logic.Check7Cards(0);
        logic.Check7Cards(1);
        logic.CheckFinalWinner(0, 1);
        return logic.actualWinner;
    }

    // Flush against straight is in FlushIsFiveOrMoreCardsOfOneSuit.
    [Theory]
    [InlineData("AS KS", "9S 8S", "TS JS QS 2D 3C", 0)] // royal flush over straight flush
    [InlineData("9S 9H", "8H 4H", "5H 6H 7H 9C 9D", 1)] // straight flush over four of a kind
    [InlineData("7C 7D", "KS 3H", "7S 7H KD KC 2S", 0)] // four of a kind over full house
    [InlineData("QH 2H", "4D 8C", "4H 8H JH 4C 9S", 1)] // full house over flush
    [InlineData("7C 8D", "KS 2C", "4C 5D 6S KH KD", 0)] // straight over three of a kind
    [InlineData("AS KD", "3H 8C", "TC JH QS 3D 3S", 0)] // ten-to-ace straight over three of a kind
    [InlineData("4D 7S", "9S 2H", "9C 9D 4S 7H QC", 1)] // three of a kind over two pair
    [InlineData("8C JD", "KS 2D", "3S 8D JC KH 5H", 0)] // two pair over one pair
    [InlineData("3D 4H", "9H 5S", "2C 6D 9S JH KC", 1)] // one pair over high card
    public void EachCategoryBeatsTheNext(string hole0, string hole1, string board, int winner)
    {
        Assert.Equal(winner, Winner(hole0, hole1, board));
    }

    [Theory]
    [InlineData("2S QS", "6H 7D", "3C 4D 5S 8S JS", 0)] // five spades over a straight
    [InlineData("2S QS", "6H 7D", "3C 4S 5S 8S JS", 0)] // six spades over a straight
    [InlineData("2S QS", "6H 7D", "3S 4S 5S 8S JS", 0)] // seven spades, queen high, over the board's jack-high flush
    public void FlushIsFiveOrMoreCardsOfOneSuit(string hole0, string hole1, string board, int winner)
    {
        Assert.Equal(winner, Winner(hole0, hole1, board));
    }

    // Five values in a row all of one suit, wherever they sit among the seven cards.
    [Theory]
    [InlineData("7S KD", "6D 6C", "3S 4S 5S 6S 6H", 0)] // 3-7 of spades beside a pair: over four of a kind
    [InlineData("7S 8D", "KS KH", "2H 3S 4S 5S 6S", 0)] // 3-7 of spades above a plain 2-6: over a flush
    [InlineData("7H 8H", "9S 9C", "2S 2H 5H 6H 9D", 1)] // 2 5 6 7 8 of hearts and a 5-9 straight: no straight flush
    public void StraightFlushIsFiveValuesInARowOfOneSuit(string hole0, string hole1, string board, int winner)
    {
        Assert.Equal(winner, Winner(hole0, hole1, board));
    }

    // Both hold an ace, so the high cards tie; the spade (lower suit) of the first card wins.
    [Theory]
    [InlineData("AS 3D", "AH 4D", "7S 7H 7C 7D 2C")] // four of a kind
    [InlineData("AS 2D", "AH 3D", "8S 8H 8C KD KC")] // full house
    public void QuadsAndFullHouseTiesGoToTheLowerSuit(string hole0, string hole1, string board)
    {
        Assert.Equal(0, Winner(hole0, hole1, board));
    }

    // Both hold an ace and the hands are equal: the first seat compared is named, not the winner of
    // the previous hand (seat 1).
    [Theory]
    [InlineData("AS 4H", "QS AH", "3S 7S 9S JS 2D")] // flush
    [InlineData("AD 8H", "AC 6S", "2C 3D 4H 5S 9C")] // straight
    [InlineData("AD 3H", "AC 4S", "7C 7D 7H JC 2S")] // three of a kind
    [InlineData("AD 3H", "AC 4S", "7C 7D JH JC 2S")] // two pair
    [InlineData("AD 2H", "AC 4S", "6C 6D 9H JC KS")] // one pair
    [InlineData("AD 2H", "AC 4S", "3C 5D 9H JC KS")] // high card
    public void EqualTieDoesNotKeepThePreviousWinner(string hole0, string hole1, string board)
    {
        Assert.Equal(0, Winner(hole0, hole1, board, 1));
    }
}
