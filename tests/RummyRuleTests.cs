using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Declaration rules of LogicRummy, called as RummyGame.SetsToBeChecked calls them (value and suit of
// each card, 100 and 5 for a missing fourth card), and SetsToBeChecked's result. Groups are written
// as cards like "QD KD AD": rank A 2..9 T J Q K, suit S H C D.
[Collection("Engine")] // the engine stand-in is driven from one thread at a time
public class RummyRuleTests
{
    static readonly string[] Valid = { "7S 7H 7C", "3H 4H 5H 6H", "QS QH QD", "9C 9D 9S" };
    static readonly string[] Invalid = { "7S 7H 8C", "3H 4H 5H 7H", "QS QH KD", "9C 9D 8S" };

    static int[] Codes(string group)
    {
        return group.Split(' ').Select(Cards.Code).ToArray();
    }

    static LogicRummy NewLogic()
    {
        return new GameObject("LogicRummy").AddComponent<LogicRummy>();
    }

    // Checks the group as group `index` (0..3) of a declaration: CheckFirstSet .. CheckFourthSet.
    static bool Check(LogicRummy logic, int index, string group)
    {
        int[] codes = Codes(group);
        int[] v = codes.Select(logic.ReturnValueOfCard).ToArray();
        int[] t = codes.Select(logic.ReturnTypeOfCard).ToArray();
        Func<int, int, int, int, int, int, int, int, int, bool>[] checks =
            { logic.CheckFirstSet, logic.CheckSecondSet, logic.CheckThirdSet, logic.CheckFourthSet };
        return checks[index](v[0], v[1], v[2], t[0], t[1], t[2], 0, v.Length > 3 ? v[3] : 100, t.Length > 3 ? t[3] : 5);
    }

    // The table script on an inactive object (no Awake/OnEnable, so it does not connect), with what
    // SetsToBeChecked reads: LogicRummy.instance, the hand's value array, the PhotonView it sends
    // WinnerForThisGameIs through on a valid declaration, and the finish screen's groups (below).
    static RummyGame NewTable()
    {
        NewLogic();
        GameObject table = new GameObject("RummyGame");
        table.SetActive(false);
        table.AddComponent<PhotonView>();
        RummyGame game = table.AddComponent<RummyGame>();
        game.listOfValuesOfCards = new int[13];
        return game;
    }

    // Puts the cards into the four finish groups, as they are dragged there, and declares.
    static bool Declare(RummyGame game, params string[] groups)
    {
        game.finishDeckList = groups.Select(group =>
        {
            Transform holder = new GameObject("finishDeck").transform;
            foreach (int code in Codes(group))
            {
                GameObject card = new GameObject("card");
                card.transform.SetParent(holder);
                card.AddComponent<RummyCardDetail>().cardValue = code;
            }
            return holder;
        }).ToList();
        game.SetsToBeChecked();
        return game.isFinishedCorrectly;
    }

    [Theory]
    [InlineData("7S 7H 7C")]    // set of three, suits ignored
    [InlineData("QS QH QD QC")] // set of four
    [InlineData("3S 4S 5S")]    // pure sequence
    [InlineData("AD QD KD")]    // Q-K-A
    [InlineData("KC AC JC QC")] // J-Q-K-A
    [InlineData("9S TS JS QS")] // four in sequence
    public void SetsAndPureSequencesAreValid(string group)
    {
        Assert.True(Check(NewLogic(), 0, group));
    }

    [Theory]
    [InlineData("7S 7H 8C")]    // ranks differ
    [InlineData("7S 7H 7C 8C")]
    [InlineData("3S 4H 5S")]    // sequence of mixed suits
    [InlineData("3S 4S 6S")]    // gap
    public void OtherGroupsAreInvalid(string group)
    {
        Assert.False(Check(NewLogic(), 0, group));
    }

    // A group valid in an earlier check does not make a later check of that group pass.
    [Theory]
    [InlineData(0, "7S 7H 7C")]
    [InlineData(1, "3D 4D 5D")]
    [InlineData(2, "QS QH QD QC")]
    [InlineData(3, "JC QC KC AC")]
    public void ASecondCheckDoesNotInheritTheFirstsResult(int index, string valid)
    {
        LogicRummy logic = NewLogic();
        Assert.True(Check(logic, index, valid));
        Assert.False(Check(logic, index, "KS AS 2S"));
    }

    [Theory]
    [InlineData(-1, true)]
    [InlineData(0, false)]
    [InlineData(1, false)] // the four-card group
    [InlineData(2, false)]
    [InlineData(3, false)]
    public void ADeclarationHoldsOnlyWhenEveryGroupIsValid(int invalidGroup, bool holds)
    {
        string[] groups = Valid.Select((group, i) => i == invalidGroup ? Invalid[i] : group).ToArray();
        Assert.Equal(holds, Declare(NewTable(), groups));
    }

    [Fact]
    public void ASecondDeclarationChecksOnlyItsOwnCards()
    {
        RummyGame game = NewTable();
        Assert.True(Declare(game, Valid));
        Assert.False(Declare(game, Invalid[0], Valid[1], Valid[2], Valid[3]));
    }
}
