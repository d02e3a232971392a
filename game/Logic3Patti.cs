/*
 * Deals three-card hands and ranks two of them against each other by category. A card is stored as
 * (rank - 1) * 4 + suit, giving numbers 1 to 52, with 1 to 4 being the aces, and ReturnValueOfCard
 * and ReturnTypeOfCard recover rank and suit. CheckTwoPlayers decodes each player's cards and runs
 * the cascade in CheckWinningConditions, which records player numbers in the achievement lists.
 * CheckFinalWinner then reads those lists in the order trio, pure sequence, sequence, color, pair,
 * high card and stores the winning player number in actualWinner. Hands must be dealt with
 * AssignCardsToPlayers before any comparison.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable, so each player's hand appears in the Inspector through the player array;
/// cardsForPlayer holds encoded card numbers, read by index 0 to 2 when hands are compared.
/// </summary>
[System.Serializable]
public class CardsForPlayer
{
    public List<int> cardsForPlayer;

}
public class Logic3Patti : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it refers to the most recently enabled instance.
    /// </summary>
    public static Logic3Patti instance;
    /// <summary>
    /// Rank numbers 1 to 13 with the ace as 1; the deal casts a drawn rank into this enum.
    /// </summary>
    public enum CardValue
    {
        A = 1,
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

    /// <summary>
    /// Suit numbers 1 to 4; in the suit tie-breaks below the lower number wins.
    /// </summary>
    public enum TypesOfCard
    {
        Spade = 1,
        Heart,
        Clubs,
        Diamond
    }

    /// <summary>
    /// Player numbers whose hand reached each category; CheckWinningConditions only appends, and a
    /// single check puts a hand in one of these lists at most.
    /// </summary>
    public List<int> isTrioAchieved;
    public List<int> isPureSequenceAchieved;
    public List<int> isSequenceAchieved;
    public List<int> isColorAchieved;
    public List<int> isPairAchieved;

    /// <summary>
    /// Indexed by player number; Start sizes it to the player count capped at 10, and
    /// CheckForHighCard stores a hand's top rank there, an ace as 1.
    /// </summary>
    public int[] highestCard;
    /// <summary>
    /// Hold the rank and suit of the last card drawn by AssignCardsToPlayers, including draws
    /// rejected as duplicates.
    /// </summary>
    public CardValue cardValue;
    public TypesOfCard typesOfCard;

    /// <summary>
    /// Index of the player who receives the next three cards; advanced once each deal completes.
    /// </summary>
    public int cardDistributionForPlayerNo;
    /// <summary>
    /// Every card number already dealt, used to reject duplicates; AssignCardsToPlayers only adds
    /// to it.
    /// </summary>
    public List<int> listOfCardsDistributed;

    /// <summary>
    /// Hands indexed by player number, the same number matched against
    /// TeenPattiGame.instance.seatsForPlayer when dealing.
    /// </summary>
    public CardsForPlayer[] player;

    public static int noOfPlayersConnected;
    #region Start Function

    private void OnEnable()
    {
        instance = this;
    }
    /// <summary>
    /// According to the no of players creating no of elements in highest card and allowing no of functions to call
    /// according to array's length
    /// </summary>
    void Start()
    {
        // Each pass replaces the array, so only the last allocation survives: 4 players end with
        // new int[4], 12 are capped to int[10], and with none the serialized array is left as it
        // is.
        int playerCount = player.Length;
        if(playerCount > 10)
        {
            playerCount = 10;
        }
        for (int i = 0; i < playerCount; i++)
        {
            highestCard = new int[i + 1];
        }
    }

    #endregion

    #region Assign And Set Cards

    /// <summary>
    /// Deals three distinct cards to player cardDistributionForPlayerNo and then advances to the
    /// next player, so each call serves one player in turn.
    /// </summary>
    public void AssignCardsToPlayers()
    {
        

        for (int j = 0; j < 3; j ++)
        {
            // Random.Range on ints excludes the upper bound, giving ranks 1 to 13 and suits 1 to
            // 4.
            int val = Random.Range(1, 14);

            int typ = Random.Range(1, 5);

            // Encodes rank and suit as one number, e.g. Queen (12) of suit 3 gives 11 * 4 + 3 =
            // 47.
            int actualCard = ((val - 1) * 4 + typ);
            cardValue = (CardValue)val;
            typesOfCard = (TypesOfCard)typ;
            if (!listOfCardsDistributed.Contains(actualCard))
            {
                // The card is added only when a seat holds this player number; with no matching
                // seat nothing is added but j still advances, so the player ends with fewer than
                // three cards.
                for (int i = 0; i < TeenPattiGame.instance.seatsForPlayer.Count; i++)
                {
                    if (TeenPattiGame.instance.seatsForPlayer[i] == cardDistributionForPlayerNo)
                    {
                        Debug.Log("***********************************************");
                        player[cardDistributionForPlayerNo].cardsForPlayer.Add(actualCard);
                        listOfCardsDistributed.Add(actualCard);
                    }
                }
                // Only the third accepted card advances the player, so all three cards go to the
                // same player.
                if (j == 2)
                {
                    cardDistributionForPlayerNo++;
                }
            }

            else
            {
                // A card already dealt is redrawn by undoing the increment, so the loop keeps
                // drawing until an undealt card comes up.
                j--;
               
                continue;
            }

           
        }
    }

    #endregion

    #region Check For Winning Conditions    

    #endregion

    #region Particular Card 

    /// <summary>
    /// Inverts the encoding to a rank, in effect (n - 1) / 4 + 1: 47 % 4 = 3 gives 47 / 4 + 1 = 12,
    /// 48 % 4 = 0 gives 48 / 4 = 12, and 1 to 4 all give 1.
    /// </summary>
    public int ReturnValueOfCard(int val)
    {
        if (val % 4 != 0)
        {
            val = (val / 4 + 1);
        }
        else
        {

            val = (val / 4);
        }

        return val;
    }

    /// <summary>
    /// Recovers the suit as n % 4 with 0 mapped to 4, e.g. 47 gives 3 and 48 gives 4.
    /// </summary>
    public int ReturnTypeOfCard(int val)
    {
        int type = 0;
        if (val % 4 != 0)
        {
            type = (val % 4);
        }
        else
        {
            type = 4;
        }

        return type;
    }

    #endregion

    #region Check Winning Conditions

    /// <summary>
    /// Check winning conditions for teenpatti game
    /// </summary>
    private void CheckWinningConditions(int card1Value, int card2Value, int card3Value, int playerNo, int card1Type = 0, int card2Type = 0, int card3Type = 0)
    {
        // Checks run from the strongest category down, each only when the stronger ones missed, so
        // a hand lands in one list at most, and a hand matching none gets its top rank in
        // highestCard instead.
        CheckForTrios(card1Value, card2Value, card3Value, playerNo);
        if (!isTrioAchieved.Contains(playerNo))
        {
            CheckForPureSequence(card1Value, card2Value, card3Value, playerNo, card1Type, card2Type, card3Type);
            // CheckForPureSequence fills one of two lists, so a plain run also stops the cascade
            // before the color check.
            if (!isPureSequenceAchieved.Contains(playerNo) && !isSequenceAchieved.Contains(playerNo))
            {
                CheckForColor(card1Type, card2Type, card3Type, playerNo);
                if (!isColorAchieved.Contains(playerNo))
                {
                    CheckForPair(card1Value, card2Value, card3Value, playerNo);
                    if (!isPairAchieved.Contains(playerNo))
                    {
                        CheckForHighCard(card1Value, card2Value, card3Value, playerNo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Check for trios.
    /// </summary>
    private void CheckForTrios(int card1Value, int card2Value, int card3Value, int playerNo)
    {
        // All three ranks must be equal; suits are not looked at.
        if (card1Value == card2Value && card2Value == card3Value)
        {
            Debug.Log("Trio Is Achieved for player " + playerNo);
            isTrioAchieved.Add(playerNo);
        }
    }
    /// <summary>
    /// Check For pure sequence
    /// </summary>
    private void CheckForPureSequence(int card1Value, int card2Value, int card3Value, int playerNo, int card1Type, int card2Type, int card3Type)
    {
        int card1 = 0;
        int card2 = 0;
        int card3 = 0;

        var myCards = new int[]
           {
                card1Value, card2Value, card3Value
           };

        int i1 = 0;
        // Sorts the ranks ascending into card1 to card3; the suits keep the caller's order, which
        // is harmless since they are only tested for being all equal.
        foreach (int f in myCards.OrderBy(sorted => sorted))
        {
            i1++;
            if (i1 == 1)
            {
                card1 = f;

            }
            else if (i1 == 2)
            {
                card2 = f;
            }
            else
            {
                card3 = f;
            }
        }
        // The ace counts as 1, so A-Q-K sorts to 1, 12, 13 and needs this explicit case; a wrap
        // such as K-A-2 (1, 2, 13) matches neither test.
        if (card1 == 1 && card2 == 12 && card3 == 13)
        {
            Debug.Log("Main Sequence is achieved");
            if (card1Type == card2Type)
            {
                if (card2Type == card3Type)
                {


                    isPureSequenceAchieved.Add(playerNo);

                }
                else
                {
                    isSequenceAchieved.Add(playerNo);
                }

            }
            else
            {
                isSequenceAchieved.Add(playerNo);
            }
        }
        else if (card3 == card2 + 1 && card2 == card1 + 1)
        {

            // Consecutive ranks, e.g. 4, 2, 3 sorting to 2, 3, 4, or A-2-3 as 1, 2, 3; three equal
            // suits make it pure, anything else a plain sequence.
            if (card1Type == card2Type)
            {

                if (card2Type == card3Type)
                {
                    isPureSequenceAchieved.Add(playerNo);
                    Debug.Log("Pure Sequence Is Achieved for player " + playerNo);
                }
                else
                {
                    isSequenceAchieved.Add(playerNo);
                    Debug.Log("Sequence Is Achieved for player " + playerNo);
                }

            }
            else
            {
                isSequenceAchieved.Add(playerNo);
                Debug.Log("Sequence Is Achieved for player " + playerNo);
            }
        }
    }

    /// <summary>
    /// Check For color
    /// </summary>
    private void CheckForColor(int card1Type, int card2Type, int card3Type, int playerNo)
    {
        // Reached only when the hand is neither a trio nor any kind of sequence.
        if (card1Type == card2Type && card2Type == card3Type)
        {
            isColorAchieved.Add(playerNo);   
            Debug.Log("Color Is Achieved for player " + playerNo);
        }
    }

    /// <summary>
    /// Check For Pair
    /// </summary>
    private void CheckForPair(int card1Value, int card2Value, int card3Value, int playerNo)
    {

        // Any two equal ranks; a trio would also match but never reaches this check.
        if (card1Value == card2Value || card1Value == card3Value || card2Value == card3Value)
        {        
            isPairAchieved.Add(playerNo);
            Debug.Log("Pair Is Achieved for player " + playerNo);
        }
    }

    /// <summary>
    /// Check For High Card
    /// </summary>
    private void CheckForHighCard(int card1Value, int card2Value, int card3Value, int playerNo)
    {
        int card1 = 0;
        int card2 = 0;
        int card3 = 0;
        var myCards = new int[]
            {
                card1Value, card2Value, card3Value
            };
       
        int i1 = 0;

        // card3 ends as the largest rank, since the third pass writes it last; an ace is handled
        // by the Contains test below.
        foreach (int f in myCards.OrderBy(sorted => sorted))
        {
            i1++;
            if (i1 == 1)
            {
                card1 = f;
            }
            else if (i1 == 2)
            {
                card2 = f;
            }
            else
            {
                card3 = f;
            }
            if (f == 1)
            {
                card3 = f;
            }
        }
        // An ace outranks everything, so it is stored as 1 whatever the other ranks are;
        // highestCard needs an index for playerNo.
        if (myCards.Contains(1))
        {
           
            highestCard[playerNo] = 1;
        }
        else
        {
           
            highestCard[playerNo] = card3;
            
        }
      
        Debug.Log("Highest Card: " + highestCard[playerNo]);
    }




    /// <summary>
    /// High value card in list
    /// </summary>
    int CheckForHighCardValue(int card1Value, int card2Value, int card3Value)
    {
        int card1 = 0;
        int card2 = 0;
        int card3 = 0;
        var myCards = new int[]
           {
                card1Value, card2Value, card3Value
           };

        int i1 = 0;

        // Takes encoded card numbers, not ranks; the largest card number also carries the highest
        // rank, so card3 ends as the top card.
        foreach (int f in myCards.OrderBy(sorted => sorted))
        {
            i1++;
            if (i1 == 1)
            {
                card1 = f;
            }
            else if (i1 == 2)
            {
                card2 = f;
            }
            else
            {
                card3 = f;
            }
            if (f == 1)
            {
                card3 = f;
            }
        }
        // Any ace returns 1, the smallest result, and callers treat 1 to 4 as the winning value;
        // two different non-ace cards never score the same, so only two ace hands can tie.
        if (myCards.Contains(1) || myCards.Contains(2) || myCards.Contains(3) || myCards.Contains(4))
        {
            return 1;
        }
        else
        {
            // The top card's rank first; of equal ranks the lower suit number gives the larger
            // value, so it wins (always above 4, the ace's range).
            return ReturnValueOfCard(card3) * 4 + 1 - ReturnTypeOfCard(card3);
        }

    }
    #endregion

    #region Check Two Players Cards and Return The Winner Id

    /// <summary>
    /// Decodes both hands into rank and suit arrays, records each hand's category, then decides the
    /// winner; each hand needs at least three cards, and the lists keep entries from earlier calls.
    /// </summary>
    public void CheckTwoPlayers(int player1, int player2)
    {
        Debug.Log("Player 1: " + player1 + " Player 2: " + player2);
        int[] cardsOfPlayer1Value = new int[3];
        int[] cardsOfPlayer1Type = new int[3];
        for (int i = 0; i < 3; i++)
        {
          
            cardsOfPlayer1Value[i] = ReturnValueOfCard(player[player1].cardsForPlayer[i]);
            cardsOfPlayer1Type[i] = ReturnTypeOfCard(player[player1].cardsForPlayer[i]);
        }
  
        Debug.Log("Card1: " + cardsOfPlayer1Value[0] + " Card2: " + cardsOfPlayer1Value[1] + " Card3: " + cardsOfPlayer1Value[2] + " Player No: " +player1
          + "\nCard 1 Type: " + cardsOfPlayer1Type[0] + " Card 2 Type: " + cardsOfPlayer1Type[1] + " Card 3 Type: " + cardsOfPlayer1Type[2]);
        CheckWinningConditions(cardsOfPlayer1Value[0], cardsOfPlayer1Value[1], cardsOfPlayer1Value[2], player1, cardsOfPlayer1Type[0], cardsOfPlayer1Type[1], cardsOfPlayer1Type[2]);



        int[] cardsOfPlayer2Value = new int[3];
        int[] cardsOfPlayer2Type = new int[3];

        for (int i = 0; i < 3; i++)
        {
            cardsOfPlayer2Value[i] = ReturnValueOfCard(player[player2].cardsForPlayer[i]);
            cardsOfPlayer2Type[i] = ReturnTypeOfCard(player[player2].cardsForPlayer[i]);
        }

        Debug.Log("Card1: " + cardsOfPlayer2Value[0] + " Card2: " + cardsOfPlayer2Value[1] + " Card3: " + cardsOfPlayer2Value[2] + " Player No: " + player2
            + "\nCard 1 Type: " + cardsOfPlayer2Type[0] + " Card 2 Type: " + cardsOfPlayer2Type[1] + " Card 3 Type: " + cardsOfPlayer2Type[2]);

        CheckWinningConditions(cardsOfPlayer2Value[0], cardsOfPlayer2Value[1], cardsOfPlayer2Value[2], player2, cardsOfPlayer2Type[0], cardsOfPlayer2Type[1], cardsOfPlayer2Type[2]);

        CheckFinalWinner(player1, player2);
    }

    public int actualWinner;
    /// <summary>
    /// Goes through the categories from trio down; the first category held by only one player
    /// decides, and a category both hold is settled by that branch's own tie rule, with the
    /// winner's number left in actualWinner.
    /// </summary>
    public void CheckFinalWinner(int player1, int player2)
    {
        
        if (isTrioAchieved.Contains(player1) && !isTrioAchieved.Contains(player2))
        {
            Debug.Log(actualWinner);
            actualWinner = player1;
        }
        else if (!isTrioAchieved.Contains(player1) && isTrioAchieved.Contains(player2))
        {
            Debug.Log(actualWinner);
            actualWinner = player2;
        }
        else if (isTrioAchieved.Contains(player1) && isTrioAchieved.Contains(player2))
        {

            // Inside a trio all ranks match, so the first card's number orders the hands by rank;
            // two different cards never have equal numbers.
            int player1FirstCard = player[player1].cardsForPlayer[0];
            int player2FirstCard = player[player2].cardsForPlayer[0];
        
            // Aces hold the smallest numbers, 1 to 4, so the smaller number wins only when it is
            // an ace: card 30 (rank 8) against card 3 (an ace) gives player2.
            if (player1FirstCard > player2FirstCard)
            {
                if (player2FirstCard == 1 || player2FirstCard == 2 || player2FirstCard == 3 || player2FirstCard == 4)
                {
                    actualWinner = player2;
                }
                else
                {
                    actualWinner = player1;
                }
                Debug.Log(actualWinner);
            }
            else
            {
                if (player1FirstCard == 1 || player1FirstCard == 2 || player1FirstCard == 3 || player1FirstCard == 4)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
                Debug.Log(actualWinner);
            }
        }
        else if (isPureSequenceAchieved.Contains(player1) && !isPureSequenceAchieved.Contains(player2))
        {
            actualWinner = player1;
            Debug.Log(actualWinner);
        }
        else if (!isPureSequenceAchieved.Contains(player1) && isPureSequenceAchieved.Contains(player2))
        {
            actualWinner = player2;
            Debug.Log(actualWinner);
        }
        else if (isPureSequenceAchieved.Contains(player1) && isPureSequenceAchieved.Contains(player2))
        {


            // A hand holding an ace scores 1 and wins: A-2-3 against 2-3-4 gives 1 against at
            // least 13, so A-2-3 takes it.
            int player1Max = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1], player[player1].cardsForPlayer[2]);

            int player2Max = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1], player[player2].cardsForPlayer[2]);

            if (player1Max > player2Max)
            {
                if (player2Max == 1|| player2Max == 2 || player2Max == 3 || player2Max == 4)
                {
                    actualWinner = player2;
                }
                else
                {
                    actualWinner = player1;
                }
                Debug.Log(actualWinner);
            }
            else if (player2Max > player1Max)
            {
                if (player1Max == 1 || player1Max == 2 || player1Max == 3 || player1Max == 4)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
                Debug.Log(actualWinner);
            }
            else
            {
                // Reached only when both scored 1, so both runs contain an ace; a pure run has
                // three matching suits, so the first card's suit stands for the whole hand.
                int firstCardsPlayerType = ReturnTypeOfCard(player[player1].cardsForPlayer[0]);
                int secondCardsPlayerType = ReturnTypeOfCard(player[player2].cardsForPlayer[0]);
                // Both runs hold an ace: A-K-Q (its highest card a King) beats A-2-3. Else the
                // lower suit number on the first card wins; with equal suits, player2 takes it.
                int firstHighestValue = ReturnValueOfCard(player[player1].cardsForPlayer.Max());
                int secondHighestValue = ReturnValueOfCard(player[player2].cardsForPlayer.Max());
                if (firstHighestValue != secondHighestValue)
                {
                    actualWinner = firstHighestValue > secondHighestValue ? player1 : player2;
                }
                else if (firstCardsPlayerType < secondCardsPlayerType)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
                Debug.Log(actualWinner);
            }
        }
        else if (isSequenceAchieved.Contains(player1) && !isSequenceAchieved.Contains(player2))
        {
            actualWinner = player1;
            Debug.Log(actualWinner);
        }
        else if (!isSequenceAchieved.Contains(player1) && isSequenceAchieved.Contains(player2))
        {
            actualWinner = player2;
            Debug.Log(actualWinner);
        }
        else if (isSequenceAchieved.Contains(player1) && isSequenceAchieved.Contains(player2))
        {


            // Scored as in the pure branch: an ace hand wins, otherwise the higher top card, whose
            // score already splits equal ranks by suit.
            int player1Max = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1], player[player1].cardsForPlayer[2]);

            int player2Max = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1], player[player2].cardsForPlayer[2]);


            Debug.Log(player1Max);
            Debug.Log(player2Max);
            if (player1Max > player2Max)
            {
                if (player2Max == 1  || player2Max == 2 || player2Max == 3 || player2Max == 4)
                {
                    actualWinner = player2;
                }
                else
                {
                    actualWinner = player1;
                }
                Debug.Log(actualWinner);
            }
            else if (player2Max > player1Max)
            {
                if (player1Max == 1 || player1Max == 2 || player1Max == 3 || player1Max == 4)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
                Debug.Log(actualWinner);
            }
            else if (player1Max == player2Max)
            {
                // Min picks the ace, since aces hold 1 to 4; two different aces never share a
                // suit, so equal top ranks are settled by the aces' suits.
                int firstCardsPlayerType = ReturnTypeOfCard(player[player1].cardsForPlayer.Min());
                int secondCardsPlayerType = ReturnTypeOfCard(player[player2].cardsForPlayer.Min());
                // Both runs hold an ace: A-K-Q (its highest card a King) beats A-2-3.
                int firstHighestValue = ReturnValueOfCard(player[player1].cardsForPlayer.Max());
                int secondHighestValue = ReturnValueOfCard(player[player2].cardsForPlayer.Max());
                if (firstHighestValue != secondHighestValue)
                {
                    actualWinner = firstHighestValue > secondHighestValue ? player1 : player2;
                }
                else if (firstCardsPlayerType < secondCardsPlayerType)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
                Debug.Log(actualWinner);
            }
        }
        else if (isColorAchieved.Contains(player1) && !isColorAchieved.Contains(player2))
        {
            actualWinner = player1;
            Debug.Log(actualWinner);
        }
        else if (!isColorAchieved.Contains(player1) && isColorAchieved.Contains(player2))
        {
            actualWinner = player2;
            Debug.Log(actualWinner);
        }
        else if (isColorAchieved.Contains(player1) && isColorAchieved.Contains(player2))
        {
            if(isColorAchieved.Contains(player1))
            {
                Debug.Log("It contains 1");
            }
            else if(isColorAchieved.Contains(player2))
            {
                Debug.Log("It contains 2");
            }
            else
            {
                Debug.Log("Nothing is color");
                return;
            }
            // Both scores are computed here but are only used when the first cards share a suit.
            int player1Max = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1], player[player1].cardsForPlayer[2]);
            int player2Max = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1], player[player2].cardsForPlayer[2]);

            // A flush's suit is read from its first card and decides before ranks do: a suit-1
            // flush beats a suit-3 flush whatever the cards are.
            int firstPlayersCard = player[player1].cardsForPlayer[0];
            int secondPlayersCard = player[player2].cardsForPlayer[0];
            int firstPlayersCardType = ReturnTypeOfCard(firstPlayersCard);
            int secondPlayersCardType = ReturnTypeOfCard(secondPlayersCard);

            if (firstPlayersCardType < secondPlayersCardType)
            {
                actualWinner = player1;
                Debug.Log(actualWinner);
            }
            else if (secondPlayersCardType < firstPlayersCardType)
            {
                actualWinner = player2;
                Debug.Log(actualWinner);
            }
            else if (firstPlayersCardType == secondPlayersCardType)
            {
                // Same suit: the higher score wins, an ace hand outright; when both score 1
                // neither branch assigns, so actualWinner keeps its previous value.
                if (player1Max > player2Max)
                {
                    if(player2Max == 1 || player2Max == 2 || player2Max == 3 || player2Max == 4)
                    {
                        actualWinner = player2;
                        Debug.Log(actualWinner);
                    }
                    else
                    {
                        actualWinner = player1;
                        Debug.Log(actualWinner);
                    }
                    
                }
                else if (player1Max < player2Max)
                {
                    if(player1Max == 1 || player1Max == 2 || player1Max == 3 || player1Max == 4)
                    {
                        actualWinner = player1;
                        Debug.Log(actualWinner);
                    }
                    else
                    {
                        actualWinner = player2;
                        Debug.Log(actualWinner);
                    }
                    
                }
            }
        }
        else if (isPairAchieved.Contains(player1) && !isPairAchieved.Contains(player2))
        {
            actualWinner = player1;
            Debug.Log(actualWinner);
        }
        else if (!isPairAchieved.Contains(player1) && isPairAchieved.Contains(player2))
        {
            actualWinner = player2;
            Debug.Log(actualWinner);
        }
        else if (isPairAchieved.Contains(player1) && isPairAchieved.Contains(player2))
        {
            // CheckPairCard answers 1 or 2 for the first or second hand; that answer is mapped
            // back to a player number below, with any other answer going to player2.
            actualWinner = CheckPairCard(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1], player[player1].cardsForPlayer[2],
                                         player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1], player[player2].cardsForPlayer[2],
                                         ReturnTypeOfCard(player[player1].cardsForPlayer[0]), ReturnTypeOfCard(player[player1].cardsForPlayer[1]), ReturnTypeOfCard(player[player1].cardsForPlayer[2]), 
                                         ReturnTypeOfCard(player[player2].cardsForPlayer[0]), ReturnTypeOfCard(player[player2].cardsForPlayer[1]), ReturnTypeOfCard(player[player2].cardsForPlayer[2]),
                                         player1, player2);


            if(actualWinner == 1)
            {
                actualWinner = player1;
                Debug.Log(actualWinner);
            }
            else
            {
                actualWinner = player2;
                Debug.Log(actualWinner);
            }

        }
        else
        {
            // Neither hand has a category: they are compared by CheckForHighCardValue, so an ace
            // hand wins, and otherwise the higher top card does, suit included.
            int firstPlayerMaximumCard = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1], player[player1].cardsForPlayer[2]);

            int secondPlayerMaximumCard = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1], player[player2].cardsForPlayer[2]);

            Debug.Log(firstPlayerMaximumCard);
            Debug.Log(secondPlayerMaximumCard);

            int typeOfCard1 = 0;
            int typeOfCard2 = 0;
            if (firstPlayerMaximumCard > secondPlayerMaximumCard)
            {
                if(secondPlayerMaximumCard == 1 || secondPlayerMaximumCard == 2|| secondPlayerMaximumCard == 3 || secondPlayerMaximumCard == 4)
                {
                    actualWinner = player2;
                    Debug.Log("highcard is A: " + actualWinner);
                }
                else
                {
                    actualWinner = player1;
                    Debug.Log("Highcard is not A: " + actualWinner);
                }
            }
            else if (secondPlayerMaximumCard > firstPlayerMaximumCard)
            {

                if (firstPlayerMaximumCard == 1 || firstPlayerMaximumCard == 2 || firstPlayerMaximumCard == 3 || firstPlayerMaximumCard == 4)
                {
                    actualWinner = player1;
                    Debug.Log("highcard is A: " + actualWinner);
                }
                else
                {
                    actualWinner = player2;
                    Debug.Log("highcard is not A: " + actualWinner);
                }
            }
            else if (firstPlayerMaximumCard == secondPlayerMaximumCard)
            {
                // Both scored 1, so both hold an ace and Min picks it; the lower ace suit wins,
                // and two different aces cannot share a suit.
                typeOfCard1 = ReturnTypeOfCard(player[player1].cardsForPlayer.Min());
                typeOfCard2 = ReturnTypeOfCard(player[player2].cardsForPlayer.Min());
                if (typeOfCard1 < typeOfCard2)
                {
                    actualWinner = player1;
                }
                else
                {
                    actualWinner = player2;
                }
            }
        }
    }

    /// <summary>
    /// Finds the paired rank in each hand, card1 to card3 for the first player and card4 to card6
    /// for the second, and returns 1 when the first hand wins, 2 when the second does.
    /// </summary>
    private int CheckPairCard(int card1, int card2, int card3, int card4, int card5, int card6, int cardType1, int cardType2, int cardType3, int cardType4,
        int cardType5, int cardType6, int player1, int player2)
    {
        int firstPlayerToCompare = 0;
        int secondPlayerToCompare = 0;
        // The inputs are encoded card numbers; from here card1 to card6 hold ranks, while
        // cardType1 to cardType6 are the suits the caller decoded.
        card1 = ReturnValueOfCard(card1);
        card2 = ReturnValueOfCard(card2);
        card3 = ReturnValueOfCard(card3);
        card4 = ReturnValueOfCard(card4);
        card5 = ReturnValueOfCard(card5);
        card6 = ReturnValueOfCard(card6);
        // Both branches store the same rank, since the two cards are equal in rank, so the suit
        // test does not change the value stored.
        if (card1 == card2)
        {
            if (cardType1 < cardType2)
            {
                firstPlayerToCompare = card1;
            }
            else
            {
                firstPlayerToCompare = card2;
            }
        }
        else if (card1 == card3)
        {
            if (cardType1 < cardType3)
            {
                firstPlayerToCompare = card1;
            }
            else
            {
                firstPlayerToCompare = card3;
            }
        }
        else if (card2 == card3)
        {
            if (cardType2 < cardType3)
            {
                firstPlayerToCompare = card2;
            }
            else
            {
                firstPlayerToCompare = card3;
            }
        }

        if (card4 == card5)
        {
            if (cardType4 < cardType5)
            {
                secondPlayerToCompare = card4;
            }
            else
            {
                secondPlayerToCompare = card5;
            }
        }
        else if (card4 == card6)
        {
            if (cardType4 < cardType6)
            {
                secondPlayerToCompare = card4;
            }
            else
            {
                secondPlayerToCompare = card6;
            }
        }
        else if (card5 == card6)
        {
            if (cardType5 < cardType6)
            {
                secondPlayerToCompare = card5;
            }
            else
            {
                secondPlayerToCompare = card6;
            }
        }

        // The higher pair rank wins unless the lower rank is 1, an ace pair, which beats every
        // other pair: 7s against aces gives 2.
        if (firstPlayerToCompare > secondPlayerToCompare)
        {
            if(secondPlayerToCompare == 1)
            {
                return 2;
            }
            else
            {
                return 1;
            }
            
        }
        else if (secondPlayerToCompare > firstPlayerToCompare)
        {
            if(firstPlayerToCompare == 1)
            {
                return 1;
            }
            else
            {
                return 2;
            }
            
        }
        else if (firstPlayerToCompare == secondPlayerToCompare)
        {
            // Equal pair ranks: the pair card with the smallest number has the lowest suit, and
            // the lower suit wins, so 7s of suits 2 and 4 lose to 7s of suits 1 and 3. Min throws
            // on an empty sequence, so both hands must really hold this rank.
            int firstPairCardType = ReturnTypeOfCard(player[player1].cardsForPlayer.Where(c => ReturnValueOfCard(c) == firstPlayerToCompare).Min());
            int secondPairCardType = ReturnTypeOfCard(player[player2].cardsForPlayer.Where(c => ReturnValueOfCard(c) == secondPlayerToCompare).Min());
            if (firstPairCardType < secondPairCardType)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else
            return 0;
       
    }
    #endregion

}

[System.Serializable]
public class SpritesForCards
{
    
    public Sprite[] valueOfCards;

}
