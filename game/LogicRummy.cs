/*
 * Deals and validates rummy cards encoded as integers. Codes 1 to 52 are (face - 1) * 4 + suit
 * across two decks, and 53 is the single joker. AssignCardsToPlayers draws random codes until the
 * current seat holds 13 accepted cards, using timesIncludedInList to cap each code at two copies
 * and the joker at one, then schedules AssignRemainingCardsFromDeckToAList, which builds the draw
 * pile from the copies left over. ReturnValueOfCard and ReturnTypeOfCard decode a code back into
 * face and suit. The four Check...Set methods each test one meld, first as a same-value set and
 * then as a same-suit run, and record a pass by meld index in isTrioAchieved or
 * isPureSequenceAchieved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Serializable wrapper so each player's hand, a list of card codes, can sit as one element of an
/// inspector array.
/// </summary>
[Serializable]
public class CardsForPlayerRummy
{
    public List<int> cardsForPlayer;
}


public class LogicRummy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component, so other scripts reach this logic
    /// through LogicRummy.instance.
    /// </summary>
    public static LogicRummy instance;
    /// <summary>
    /// Index into player of the hand currently being dealt; AssignCardsToPlayers advances it by one
    /// after its thirteenth accepted card.
    /// </summary>
    public int cardDistributionForPlayerNo;
    /// <summary>
    /// Every card code dealt to any hand, in dealing order.
    /// </summary>
    public List<int> listOfCardsDistributed;
    /// <summary>
    /// Hands indexed by seat number; each inner list must already exist before dealing, since cards
    /// are added to it directly.
    /// </summary>
    public CardsForPlayerRummy[] player;
    /// <summary>
    /// Per-code copy count at index code - 1, so it needs at least 53 entries. Indices 0 to 51 go
    /// up to 2, one per deck, and index 52, the joker, goes up to 1.
    /// </summary>
    public int[] timesIncludedInList;
    /// <summary>
    /// Scratch flag for the current draw, true only between accepting a code and adding it to a
    /// hand.
    /// </summary>
    public bool canAssign;
    /// <summary>
    /// Meld indices 0 to 3 that passed the latest set test or run test respectively; each check
    /// removes its own index before retesting.
    /// </summary>
    public List<int> isTrioAchieved, isPureSequenceAchieved;
    public int[] highestCard;
    #region Cards
    public List<int> listOfSpades, listOfHearts, listOfClubs, listOfDiamonds, listOfJoker;
    #endregion

    public List<int> remainingCardsFromDecks;
    public List<int> cardsHiddenInPile;
    public int randomJokerFromCards;
    public int openCardNo;
    public static int noOfPlayersConnected;
    /// <summary>
    /// Raised when any meld check fails; nothing in this class clears it.
    /// </summary>
    public bool isFinishNotCorrect;
    /// <summary>
    /// Guard that lets AssignRemainingCardsFromDeckToAList build the pile only on its first call,
    /// although dealing schedules it once per hand.
    /// </summary>
    public bool isCalledOnce;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Face values in decode order: Joker is 0, the value ReturnValueOfCard gives card 53, and A to
    /// King are 1 to 13.
    /// </summary>
    public enum CardValue
    {
        Joker,
        A,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King
    }
    public CardValue cardValue;
    /// <summary>
    /// Suits start at 1 so they match ReturnTypeOfCard's 1 to 4 and the random suit drawn while
    /// dealing; the joker's 0 is not a member.
    /// </summary>
    public enum TypesOfCard
    {
        Spade=1,
        Heart,
        Clubs,
        Diamond
    }
    public TypesOfCard typesOfCard;
    /// <summary>
    /// Scratch values from the most recent draw in AssignCardsToPlayers.
    /// </summary>
    int randomValue;
    int randomType;
    int cardRandomValue;
   
    private void OnEnable()
    {
        for (int i = 0; i < player.Length; i++)
        {
        }
    }

    public void AssignRemainingCardsFromDeckToAList()
    {
        if(isCalledOnce)
        {
            return;
        }
        isCalledOnce = true;
        // Walks codes 1 to 53, with i equal to code - 1, and tops every card up to two copies in
        // the pile. A code never dealt goes in twice, one dealt once goes in once, and one dealt
        // twice is left out. The joker goes in only if no hand received it.
        for (int i=0;i<53;i++)

        {
            if(i!=52)
            {
                if (timesIncludedInList[i] < 1)
                {
                    remainingCardsFromDecks.Add(i + 1);
                    remainingCardsFromDecks.Add(i + 1);
                    // The two increments together take the count straight from 0 to 2, marking
                    // both copies just added.
                    timesIncludedInList[i]++;
                    timesIncludedInList[i] += 1;
                }
                else if (timesIncludedInList[i] < 2)
                {
                    remainingCardsFromDecks.Add(i + 1);
                    timesIncludedInList[i] += 1;
                }
            }

            else if (timesIncludedInList[52] < 1)
            {
                remainingCardsFromDecks.Add(53);
                timesIncludedInList[52]++;
            }
        }
        // Int Range excludes its upper bound, so this yields 1..52.
        randomJokerFromCards = UnityEngine.Random.Range(1, 53);
    }

    /// <summary>
    /// Deals one hand of 13 codes to seat cardDistributionForPlayerNo. A rejected draw reaches
    /// continue before k += 1, so k counts only accepted draws and the loop repeats until 13 are
    /// taken.
    /// </summary>
    public void AssignCardsToPlayers()
    {
       
        int k = 0;
        while (k < 13)
        {
            // The joker is tried when the roll's last digit is 3, a one-in-ten chance per draw
            // (roll 473, for example). A second joker is refused and redrawn.
            int jokerRoll = UnityEngine.Random.Range(0, 1000);
            int lastDigit = jokerRoll % 10;
            if(lastDigit==3 )
            {
                cardRandomValue = 53;
                if (timesIncludedInList[52] < 1)
                {
                    timesIncludedInList[52]++;
                    canAssign = true;
                }
                else
                {
                    canAssign = false;
                    continue;
                }
            }
            else
            {
                // Int Range excludes its upper bound: the face value, 1 for A up to 13 for King,
                // matching CardValue.
                randomValue = UnityEngine.Random.Range(1, 14);
                randomType = UnityEngine.Random.Range(1, 5);
                // Encodes face and suit as one code. For example, face 4 (Four) and suit 2 (Heart)
                // give (4 - 1) * 4 + 2 = 14; codes run from 1 (A, Spade) to 52 (King, Diamond).
                cardRandomValue = ((randomValue - 1) * 4) + randomType;
                cardValue = (CardValue)randomValue;
                typesOfCard = (TypesOfCard)randomType;
                // A code already drawn twice is refused and redrawn.
                if (timesIncludedInList[cardRandomValue - 1] < 2)
                {
                    timesIncludedInList[cardRandomValue - 1]++;
                    canAssign = true;
                }
                else
                {
                    canAssign = false;
                    continue;
                }
            }
            if (canAssign)
            {              
                // The card is added only when the current seat number appears in RummyGame's seat
                // list, and once per matching entry; the copy count above has been taken either
                // way.
                for(int i=0;i<RummyGame.instance.seatsForPlayer.Count;i++)
                {
                    if(RummyGame.instance.seatsForPlayer[i]==cardDistributionForPlayerNo)
                    {
                        Debug.Log(RummyGame.instance.seatsForPlayer[i]);
                        listOfCardsDistributed.Add(cardRandomValue);
                        player[cardDistributionForPlayerNo].cardsForPlayer.Add(cardRandomValue);
                    }
                }
                

                canAssign = false;
                // After the thirteenth accepted card, the next call deals to the following seat.
                if (k == 12)
                {
                    cardDistributionForPlayerNo+=1;
                }

            }
            
            k += 1;
        }
        // Builds the draw pile half a second later through Unity's Invoke by method name; only the
        // first such call does any work.
        Invoke("AssignRemainingCardsFromDeckToAList", 0.5f);
    }

    /// <summary>
    /// Decodes a card code to its face, or 0 for the joker. Codes divisible by 4 are the suit-4
    /// card of face val / 4, and other codes round up. For example, 14 gives 14 / 4 + 1 = 4, and 16
    /// gives 16 / 4 = 4.
    /// </summary>
    public int ReturnValueOfCard(int val)
    {
        if (val == 53)
        {
            return 0;
        }
        if (val % 4 != 0)
        {
            val = val / 4 + 1;
        }
        else
        {
            val = val / 4;
        }

        return val;
    }

    /// <summary>
    /// Decodes a code to its suit 1 to 4, or 0 for the joker. For example, 14 % 4 = 2 (Heart),
    /// while 16, a multiple of 4, gives 4 (Diamond).
    /// </summary>
    public int ReturnTypeOfCard(int val)
    {
        if (val == 53)
        {
            return 0;
        }
        int type = 0;
        
        if (val % 4 != 0)
        {
            type = val % 4;
        }
        else
        {
            type = 4;
        }
        return type;
    }

    /// <summary>
    /// Validates meld 0: a same-value set passes at once, otherwise the run test decides, and a
    /// failure also raises isFinishNotCorrect. A card4 of 100 means a three-card meld.
    /// CheckSecondSet, CheckThirdSet and CheckFourthSet do the same for melds 1, 2 and 3.
    /// </summary>
    public bool CheckFirstSet
    (int card1,int card2,int card3,int card1Type,int card2Type,int card3Type
        ,int playerToBeChecked,int card4=100,int card4Type=5)
    {
        Debug.Log("Checking");
        // Index 0 in the result lists identifies this meld. Each check first drops the meld's
        // earlier result.
        CheckForSets(card1, card2, card3,card4,0);
        if (!isTrioAchieved.Contains(0))
        {
            CheckForSequence(card1, card2, card3, card4, card1Type, card2Type, card3Type, card4Type, 0);
            if (!isPureSequenceAchieved.Contains(0))
            {
                isFinishNotCorrect = true;
                return false;
            }
            else
            {
                return true;
            }
            
        }
        else
        {
            return true;
        }
    }


    public bool CheckSecondSet
    (int card1, int card2, int card3, int card1Type, int card2Type, int card3Type
        , int playerToBeChecked, int card4 = 100, int card4Type = 5)
    {
        Debug.Log("Checking");
        CheckForSets(card1, card2, card3, card4, 1);
        if (!isTrioAchieved.Contains(1))
        {
            CheckForSequence(card1, card2, card3, card4, card1Type, card2Type, card3Type, card4Type, 1);
            if (!isPureSequenceAchieved.Contains(1))
            {
                isFinishNotCorrect = true;
                return false;
            }
            else
            {
                return true;
            }

        }
        else
        {
            return true;
        }
    }

    public bool CheckThirdSet
    (int card1, int card2, int card3, int card1Type, int card2Type, int card3Type
        , int playerToBeChecked, int card4 = 100, int card4Type = 5)
    {
        Debug.Log("Checking");
         CheckForSets(card1, card2, card3, card4, 2);
        if (!isTrioAchieved.Contains(2))
        {
            CheckForSequence(card1, card2, card3, card4, card1Type, card2Type, card3Type, card4Type, 2);
            if (!isPureSequenceAchieved.Contains(2))
            {
                isFinishNotCorrect = true;
                return false;
            }
            else
            {
                return true;
            }

        }
        else
        {
            return true;
        }
    }

    public bool CheckFourthSet
    (int card1, int card2, int card3, int card1Type, int card2Type, int card3Type
        , int playerToBeChecked, int card4 = 100, int card4Type = 5)
    {
        Debug.Log("Checking");
        CheckForSets(card1, card2, card3, card4, 3);

        if (!isTrioAchieved.Contains(3))
        {
            CheckForSequence(card1, card2, card3, card4, card1Type, card2Type, card3Type, card4Type, 3);
            if (!isPureSequenceAchieved.Contains(3))
            {
                isFinishNotCorrect = true;
                return false;
            }
            else
            {
                return true;
            }

        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Checks if For the cards given as parameters a trio is achieved or not...
    /// </summary>
    public void CheckForSets(int card1Value, int card2Value, int card3Value, int card4Value,int setToBeChecked)
    {
        // Drops the meld's earlier pass, so a failing retest leaves its index absent.
        isTrioAchieved.Remove(setToBeChecked);
        // Only values are compared, so suits may differ. For example, 7, 7, 7 passes as a
        // three-card set; with a fourth value, all four must be equal.
        if (card4Value != 100)
        {
            if (card1Value == card2Value && card2Value == card3Value && card3Value == card4Value)
            {
                isTrioAchieved.Add(setToBeChecked);
            }
        }
        else
        {
            if (card1Value == card2Value && card2Value == card3Value)
            {
                isTrioAchieved.Add(setToBeChecked);
            }
        }
    }

    /// <summary>
    /// Checks if For the cards given as parameters a sequence is achieved or not...
    /// </summary>
    public void CheckForSequence(int card1Value, int card2Value, int card3Value,int card4Value,int card1Type,int card2Type,int card3Type,int card4Type,int setToBeChecked)
    {
        isPureSequenceAchieved.Remove(setToBeChecked);
        if(card4Value==100)
        {
            var values = new[] { card1Value,card2Value,card3Value };
            int sortedPosition=0;
            int lowVal=0;
            int midVal=0;
            int highVal=0;
            // OrderBy sorts the three values ascending, and the position counter spreads them into
            // lowVal, midVal and highVal.
            foreach (var sorted in values.OrderBy((sorted) => sorted))
            {
                sortedPosition++;
                if(sortedPosition==1)
                {
                    lowVal = sorted;
                }
                else if(sortedPosition==2)
                {
                    midVal = sorted;
                }
                else
                {
                    highVal = sorted;
                }
            }
            // A, Q, K counts as a run with the ace high. If the suits differ here, nothing is
            // added, because the else-if below is skipped.
            if (lowVal==1&&midVal==12&&highVal==13)
            {
                Debug.Log("Main Sequence is achieved");
                if(card1Type==card2Type && card2Type==card3Type )
                {
                    isPureSequenceAchieved.Add(setToBeChecked);
                }
                
            }
            else if (highVal==midVal+1 && midVal==lowVal+1 && card1Type == card2Type && card2Type == card3Type)
            {
                isPureSequenceAchieved.Add(setToBeChecked);
                Debug.Log("Pure Sequence Is Achieved for player "+setToBeChecked);
            }
        }
        else
        {
            // The four-card form works the same way, with A, J, Q, K as its ace-high run.
            var values = new[] { card1Value, card2Value, card3Value,card4Value };
            int sortedPosition = 0;
            int lowestVal = 0;
            int lowVal = 0;
            int highVal = 0;
            int highestVal = 0;
            foreach (var sorted in values.OrderBy((sorted) => sorted))
            {
                sortedPosition++;
                if (sortedPosition == 1)
                {
                    lowestVal = sorted;
                }
                else if (sortedPosition == 2)
                {
                    lowVal = sorted;
                }
                else if(sortedPosition==3)
                {
                    highVal = sorted;
                }
                else
                {
                    highestVal = sorted;
                }
            }
            if (lowestVal==1 && lowVal == 11 && highVal == 12 && highestVal == 13)
            {
                Debug.Log("Main Sequence is achieved");
                if (card1Type == card2Type && card2Type == card3Type && card3Type==card4Type)
                {
                    isPureSequenceAchieved.Add(setToBeChecked);
                }

            }
            else if (highestVal == highVal + 1 && highVal == lowVal + 1 && lowVal== lowestVal + 1 && card1Type == card2Type && card2Type == card3Type && card3Type==card4Type)
            {
                isPureSequenceAchieved.Add(setToBeChecked);
                Debug.Log("Pure Sequence Is Achieved for player " + setToBeChecked);
            }
        }
        
    }
   

}
