/*
 * Deals cards for a community-card poker round, ranks each player's best seven-card hand, and
 * picks a winner between two players. Each card is stored as a number from 1 to 52, (value-1)*4 +
 * suit, so Ace of Spades is 1 and King of Diamonds is 52. The hole-card, flop, turn and river
 * dealers all draw from one shared listOfCardsDistributed, so no card is dealt twice. Check7Cards
 * runs the hand checks from best to worst and adds the player index to the list for each category
 * it tests and finds; the scratch counters are reset per call, but the category lists are not.
 * CheckFinalWinner then reads those lists, so every compared player must have gone through
 * Check7Cards first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Facebook.Unity;


public class LogicPoker : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable, so it refers to the most recently enabled component.
	/// </summary>
	public static LogicPoker instance;
	public static int noOfPlayersConnected;

	public CardsForPlayerInPoker[] player;


	/// <summary>
	/// Ace is 1, the lowest number, yet it is treated as the highest card in the high-card and
	/// winner logic.
	/// </summary>
	public enum CardValue
	{
		A = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Six = 6,
		Seven = 7,
		Eight = 8,
		Nine = 9,
		Ten = 10,
		Jack = 11,
		Queen = 12,
		King = 13
	}
	/// <summary>
	/// Suit numbers fill the low part of a card number. The lower number wins the suit tie-breaks
	/// in CheckFinalWinner, so Spade is best.
	/// </summary>
	public enum TypesOfCard
	{
		Spade = 1,
		Heart = 2,
		Clubs = 3,
		Diamond = 4
	}



	//INSTANTIATED THE CARDS FOR THE PLAYER
	public CardValue cardValue;
	/// <summary>
	/// Every draw loop overwrites this field and cardValue before the repeat check, so after a deal
	/// they hold the last accepted card.
	/// </summary>
	public TypesOfCard typesOfCard;


	/// <summary>
	/// Index into player of the next player to receive hole cards. It advances by one per
	/// AssignCardsToPlayers call.
	/// </summary>
	public int cardDistributionForPlayerNo;
	//card 1 = player[i].cardsForPlayer[0], card 2 = player[i].cardsForPlayer[1]
	public List<int> listOfCardsDistributed = new List<int>();

	public List<int> theFlop = new List<int>();
	/// <summary>
	/// 0 means not dealt yet, because real card numbers start at 1. The same holds for theRiver.
	/// </summary>
	public int theTurn = 0;
	public int theRiver = 0;


	/// <summary>
	/// These lists and the other category lists hold player indexes added by the hand checks.
	/// Nothing here clears them, so a player stays listed across evaluations until other code
	/// resets them.
	/// </summary>
	public List<int> isRoyalFlush = new List<int>();
	public List<int> isStraightFlush = new List<int>();
	public List<int> isFourOfAKind = new List<int>();
	public List<int> isFullHouse = new List<int>();
	public List<int> isFlush = new List<int>();
	public List<int> isStraight = new List<int>();
	public List<int> isThreeOfKind = new List<int>();
	public List<int> isTwoPairs = new List<int>();
	public List<int> isOnePair = new List<int>();
	/// <summary>
	/// Sized for five players, so CheckForHighCard accepts only player indexes 0 to 4. It stores a
	/// card number, not a rank.
	/// </summary>
	public int[] highCardValue = new int[5];
	private void OnEnable()
	{
		instance = this;

		// Invoke finds these methods by name after one second, so renaming a method silently stops
		// its deal. The is...done flags make each deal run only once while they stay true.
		Invoke("TheFlop", 1f);
		Invoke("TheTurn", 1f);
		Invoke("TheRiver", 1f);
	}

	/// <summary>
	/// Deals two hole cards to player cardDistributionForPlayerNo, so repeated calls walk through
	/// the players in index order.
	/// </summary>
	public void AssignCardsToPlayers()
	{
		for (int i = 0; i < 2; i++)
		{
			//CHECKS FOR REPETITION OF CARDS
			while (true)
			{
				//INSTANTIATED THE CARDS FOR THE PLAYER
				int valueOfCard = UnityEngine.Random.Range(1, 14);
				// Unity's integer Random.Range excludes its upper bound, so values are 1 to 13 and
				// suits are 1 to 4.
				int typeOfCard = UnityEngine.Random.Range(1, 5);
				// Example: Queen (12) of Clubs (3) gives (12-1)*4 + 3 = 47.
				int cardNo = (((valueOfCard - 1) * 4) + typeOfCard);
				this.cardValue = (CardValue)valueOfCard;
				this.typesOfCard = (TypesOfCard)typeOfCard;

				// A drawn card already in use is rejected and redrawn. The loop therefore needs at
				// least one undealt card, or it never exits.
				if (!listOfCardsDistributed.Contains(cardNo))
				{
					// The card is added once for each seat entry equal to the player index. If no
					// seat matches, the card is neither given nor recorded, but the loop still
					// moves on.
					for (int j = 0; j < PokerGame.instance.seatsForPlayer.Count; j++)
					{
						if (PokerGame.instance.seatsForPlayer[j] == cardDistributionForPlayerNo)
						{
							Debug.Log("***********************************************");
							player[cardDistributionForPlayerNo].cardsForPlayer.Add(cardNo);
							listOfCardsDistributed.Add(cardNo);
						}
					}
					// The player index advances only after the second card, so both cards go to
					// the same player.
					if (i == 1)
					{
						cardDistributionForPlayerNo++;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Recovers the rank from a card number. For example, 47 % 4 = 3, so 47 / 4 + 1 = 12 (Queen).
	/// 48 divides evenly, so 48 / 4 = 12, also a Queen.
	/// </summary>
	public int ReturnValueOfCard(int val)
	{
		if (val % 4 != 0)
		{
			val = (val / 4) + 1;
		}
		else
		{
			val = val / 4;
		}
		return val;
	}

	/// <summary>
	/// Recovers the suit. A remainder of 0 means suit 4, so 47 gives Clubs (3) and 48 gives Diamond
	/// (4).
	/// </summary>
	public int ReturnTypeOfCard(int val)
	{
		int typeOfCard = 0;
		if (val % 4 != 0)
		{
			typeOfCard = (val % 4);
		}
		else
		{
			typeOfCard = 4;
		}
		return typeOfCard;
	}

	public void TheFlop()
	{
		// The flag keeps a second Invoke or a direct call from adding three more cards to theFlop.
		if (isflopdone)
		{ 
		    return;
		}

		isflopdone = true;

		for (int i = 0; i < 3; i++)
		{
			//CHECKS FOR REPETITION OF CARDS
			while (true)
			{
				//FLOP 
				int valueOfCard = UnityEngine.Random.Range(1, 14);
				int typeOfCard = UnityEngine.Random.Range(1, 5);
				int cardNo = (((valueOfCard - 1) * 4) + typeOfCard);
				this.cardValue = (CardValue)valueOfCard;
				this.typesOfCard = (TypesOfCard)typeOfCard;

				if (!listOfCardsDistributed.Contains(cardNo))
				{
					theFlop.Add(cardNo);
					listOfCardsDistributed.Add(cardNo);
					break;
				}
			}
		}
	}
	public bool isflopdone = false;

	//TURN
	public void TheTurn()
	{

		if (isturndone)
		{ 
		    return;
		}

		isturndone = true;

		theTurn = AssignTurnOrRiver();	
	}
	public bool isturndone = false;

	//RIVER
	public void TheRiver()
	{

		if (isriverdone)
		{ 
		    return;
		}

		isriverdone = true;

		theRiver = AssignTurnOrRiver();
	}
	public bool isriverdone = false;
	/// <summary>
	/// This is the single-card draw shared by the turn and the river. It records the card in
	/// listOfCardsDistributed before returning it.
	/// </summary>
	public int AssignTurnOrRiver()
	{
		int card;
		while (true)
		{
			int valueOfCard = UnityEngine.Random.Range(1, 14);
			int typeOfCard = UnityEngine.Random.Range(1, 5);
			int cardNo = (((valueOfCard - 1) * 4) + typeOfCard);
			cardValue = (CardValue)valueOfCard;
			this.typesOfCard = (TypesOfCard)typeOfCard;
			if (!listOfCardsDistributed.Contains(cardNo))
			{
				listOfCardsDistributed.Add(cardNo);
				card = cardNo;
				break;
			}
		}
		return card;
	}








	/// <summary>
	/// These are scratch lists, refilled for each player by Check7Cards and the checks it calls.
	/// </summary>
	public List<int> listOfCards = new List<int>();
	public List<int> sortedListOfCards = new List<int>();
	public List<int> sortedListOfTypesOfCards = new List<int>();
	public List<int> sortedListOfValuesOfCards = new List<int>();
	public List<int> straightSortingCards = new List<int>();
	public List<int> straightTypeOfCards = new List<int>();
	/// <summary>
	/// Counts cards per rank, at index value-1, so the Ace is at index 0. CheckIsStraightFlush
	/// fills it and CheckForStraightWithPairs reuses it.
	/// </summary>
	public int[] checkForStraight = new int[13];
	/// <summary>
	/// Cards per rank, filled by CheckForFourOfAKind and then read by CheckForFullHouse.
	/// </summary>
	public int[] checkForPairs = new int[13];
	/// <summary>
	/// Cards per suit, at index suit-1.
	/// </summary>
	public int[] checkForFlush = new int[4];


	/// <summary>
	/// Number of ranks held exactly twice. CheckForFullHouse counts it and CheckForPairs reads it.
	/// </summary>
	public int pairsAchieved;


	/// <summary>
	/// Number of ranks held exactly three times. CheckForFullHouse counts it and
	/// CheckForThreeOfAKind reads it.
	/// </summary>
	public int threeOfKindCount;

	/// <summary>
	/// Requires the flop, turn and river to be dealt and the player to hold two cards. Otherwise
	/// theFlop[0] or cardsForPlayer[1] is out of range.
	/// </summary>
	public void Check7Cards(int playerToBeChecked)
	{
		// All per-hand scratch state is reset here, because the checks only add to it.
		listOfCards.Clear();
		sortedListOfCards.Clear();
		sortedListOfTypesOfCards.Clear();
		sortedListOfValuesOfCards.Clear();
		straightSortingCards.Clear();
		straightTypeOfCards.Clear();
		threeOfKindCount = 0;
		pairsAchieved = 0;
		for(int i = 0; i < 13; i++)
		{
			checkForStraight[i] = 0;
			checkForPairs[i] = 0;
		}
		for(int i = 0; i < 4; i++)
		{
			checkForFlush[i] = 0;
		}
		listOfCards.Add(theFlop[0]);
		listOfCards.Add(theFlop[1]);
		listOfCards.Add(theFlop[2]);
		listOfCards.Add(theTurn);
		listOfCards.Add(theRiver);
		listOfCards.Add(player[playerToBeChecked].cardsForPlayer[0]);
		listOfCards.Add(player[playerToBeChecked].cardsForPlayer[1]);
		// Sorting by card number also sorts by rank, because rank takes the (value-1)*4 part. For
		// example, 44 (Jack of Diamond) comes before 45 (Queen of Spade). Within one rank, cards
		// follow suit order.
		foreach(int sorted in listOfCards.OrderBy(sorted => sorted))
		{
				sortedListOfCards.Add(sorted);
				sortedListOfValuesOfCards.Add(ReturnValueOfCard(sorted));
				sortedListOfTypesOfCards.Add(ReturnTypeOfCard(sorted));
		}
		CheckForHandWinPossibilities(sortedListOfCards, sortedListOfTypesOfCards, sortedListOfValuesOfCards, playerToBeChecked);
		}
	/// <summary>
	/// Each check runs only if the player was not found in a better category. The order cannot be
	/// changed: later checks read state left by earlier ones. Full house reads checkForPairs from
	/// four of a kind, straight reads the straight data from straight flush, and three of a kind
	/// and pairs read counts made in full house.
	/// </summary>
	public void CheckForHandWinPossibilities(List<int> sortedListOfCard, List<int> sortedListTypesOfCards, List<int> sortedListValueOfCards, int playerToBeChecked)
	{
		CheckIsRoyalFlush(sortedListOfCard, playerToBeChecked);
		if (!isRoyalFlush.Contains(playerToBeChecked))
		{
			CheckIsStraightFlush(sortedListValueOfCards, sortedListTypesOfCards, playerToBeChecked);
			if (!isStraightFlush.Contains(playerToBeChecked))
			{
				CheckForFourOfAKind(sortedListOfCards, playerToBeChecked);
				if (!isFourOfAKind.Contains(playerToBeChecked))
				{
					CheckForFullHouse(sortedListOfCards, playerToBeChecked);
					if (!isFullHouse.Contains(playerToBeChecked))
					{
						CheckIsFlush(sortedListOfTypesOfCards, playerToBeChecked);
						if (!isFlush.Contains(playerToBeChecked))
						{
							CheckForStraightWithPairs(sortedListOfValuesOfCards, playerToBeChecked);
							if (!isStraight.Contains(playerToBeChecked))
							{
								CheckForThreeOfAKind(sortedListOfValuesOfCards, playerToBeChecked);
								if (!isThreeOfKind.Contains(playerToBeChecked))
								{
									CheckForPairs(sortedListOfValuesOfCards, playerToBeChecked);
									if (!isTwoPairs.Contains(playerToBeChecked))
									{
										if (!isOnePair.Contains(playerToBeChecked))
											CheckForHighCard(sortedListOfCard, playerToBeChecked);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public void CheckIsRoyalFlush(List<int> valueOfCards, int playerToBeChecked)
	{
		// && binds tighter than ||, so this is four alternatives, one per suit. For suit 1 they
		// are 1 (Ace), 37 (Ten), 41 (Jack), 45 (Queen) and 49 (King).
		if (valueOfCards.Contains(1) && valueOfCards.Contains(37) && valueOfCards.Contains(41)
			&& valueOfCards.Contains(45) && valueOfCards.Contains(49)
			|| valueOfCards.Contains(2) && valueOfCards.Contains(38) && valueOfCards.Contains(42)
			&& valueOfCards.Contains(46) && valueOfCards.Contains(50)
			|| valueOfCards.Contains(3) && valueOfCards.Contains(39) && valueOfCards.Contains(43)
			&& valueOfCards.Contains(47) && valueOfCards.Contains(51)
			|| valueOfCards.Contains(4) && valueOfCards.Contains(40) && valueOfCards.Contains(44)
			&& valueOfCards.Contains(48) && valueOfCards.Contains(52))
		{

				isRoyalFlush.Add(playerToBeChecked);
				Debug.Log("Is Royal Flush");
	
		}
	}

	public void CheckIsStraightFlush(List<int> valueOfCards, List<int> typeOfCards, int playerToBeChecked)
	{
		// Arguments are ranks 1 to 13 and suits, taken from the sorted lists.
		for (int straight = 0; straight < 7; straight++)
		{
			checkForStraight[valueOfCards[straight] - 1] += 1;
			straightTypeOfCards.Add(typeOfCards[straight]);
		}
		// Collects the distinct rank indexes in ascending order. Fewer than five means no straight
		// is possible.
		for (int i = 0; i < 13; i++)
		{
			if(checkForStraight[i] > 0)
			{
				straightSortingCards.Add(i);
			}
		}

		// With n distinct ranks, there are n-4 windows of five to test for consecutive indexes.
		// For example, ranks 3, 4, 5, 6, 7, 7, K give indexes 2, 3, 4, 5, 6, 12, and the first
		// window passes.
		if(straightSortingCards.Count == 5)
		{
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] &&
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				if (IsOneSuit(straightSortingCards[0], valueOfCards, typeOfCards))
				{
						Debug.Log("Is Straight Flush");
						isStraightFlush.Add(playerToBeChecked);
				}
			}
		}
		else if (straightSortingCards.Count == 6)
		{
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && 
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				if (IsOneSuit(straightSortingCards[0], valueOfCards, typeOfCards))
				{
					Debug.Log("Is Straight Flush");
					isStraightFlush.Add(playerToBeChecked);
				}
			}
			// This is a separate if, not else if. When both windows pass, the player is added
			// twice, which is harmless because callers only use Contains.
			if (straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] &&
				straightSortingCards[4] + 1 == straightSortingCards[5])
			{
				if (IsOneSuit(straightSortingCards[1], valueOfCards, typeOfCards))
				{
					Debug.Log("Is Straight Flush");
					isStraightFlush.Add(playerToBeChecked);
				}
			}
		}
		else if (straightSortingCards.Count == 7)
		{
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && 
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				if (IsOneSuit(straightSortingCards[0], valueOfCards, typeOfCards))
				{
					Debug.Log("Is Straight Flush");
					isStraightFlush.Add(playerToBeChecked);
				}
			}
			if (straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] && 
				straightSortingCards[4] + 1 == straightSortingCards[5])
			{
				if (IsOneSuit(straightSortingCards[1], valueOfCards, typeOfCards))
				{
					Debug.Log("Is Straight Flush");
					isStraightFlush.Add(playerToBeChecked);
				}
			}
			if (straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] && straightSortingCards[4] + 1 == straightSortingCards[5] && 
				straightSortingCards[5] + 1 == straightSortingCards[6])
			{
				if (IsOneSuit(straightSortingCards[2], valueOfCards, typeOfCards))
				{
					Debug.Log("Is Straight Flush");
					isStraightFlush.Add(playerToBeChecked);
				}
			}
		}
	}

	/// <summary>
	/// True when one suit holds all five values from value index firstValue upwards (the indexes
	/// of straightSortingCards). Cards never repeat, so five cards of one suit there are all five.
	/// </summary>
	private bool IsOneSuit(int firstValue, List<int> valueOfCards, List<int> typeOfCards)
	{
		// For example, with firstValue 2 it keeps the cards of Three to Seven (indexes 2 to 6). It
		// then looks for five of them sharing one suit.
		return Enumerable.Range(0, 7).Where(card => valueOfCards[card] - 1 >= firstValue && valueOfCards[card] - 1 <= firstValue + 4)
			.GroupBy(card => typeOfCards[card]).Any(suit => suit.Count() == 5);
	}

	/// <summary>
	/// This reads straightSortingCards and checkForStraight as left by CheckIsStraightFlush, so it
	/// must run after that check for the same player.
	/// </summary>
	public void CheckForStraightWithPairs(List<int> valueOfCards, int playerToBeChecked)
	{
		// The ace (index 0) also sits above the King: Ten, Jack, Queen, King and Ace.
		if (checkForStraight[0] > 0 && checkForStraight[9] > 0 && checkForStraight[10] > 0 && checkForStraight[11] > 0 && checkForStraight[12] > 0)
		{
			Debug.Log("Is Straight");
			isStraight.Add(playerToBeChecked);
		}
		else if (straightSortingCards.Count == 5)
		{
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] &&
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
		}
		else if (straightSortingCards.Count == 6)
		{
			// Here else if ensures at most one window adds the player.
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] &&
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
			else if (straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] &&
				straightSortingCards[4] + 1 == straightSortingCards[5])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
		}
		else if (straightSortingCards.Count == 7)
		{
			if (straightSortingCards[0] + 1 == straightSortingCards[1] && straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] &&
				straightSortingCards[3] + 1 == straightSortingCards[4])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
			else if (straightSortingCards[1] + 1 == straightSortingCards[2] && straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] && 
				straightSortingCards[4] + 1 == straightSortingCards[5])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
			else if (straightSortingCards[2] + 1 == straightSortingCards[3] && straightSortingCards[3] + 1 == straightSortingCards[4] && straightSortingCards[4] + 1 == straightSortingCards[5] && 
				straightSortingCards[5] + 1 == straightSortingCards[6])
			{
				Debug.Log("Is Straight");
				isStraight.Add(playerToBeChecked);
			}
			
		}
	}

	/// <summary>
	/// Only one suit can hold five of seven cards, so the player is added at most once.
	/// </summary>
	public void CheckIsFlush(List<int> typeOfCards, int playerToBeChecked)
	{
		for (int flush = 0; flush < 7; flush++)
		{
			checkForFlush[typeOfCards[flush] - 1] += 1;
		}
		for (int flushCheck = 0; flushCheck < 4; flushCheck++)
		{
			if(checkForFlush[flushCheck] >= 5)
			{
				isFlush.Add(playerToBeChecked);
			}

		}
	}

	/// <summary>
	/// Receives card numbers, not ranks, and converts each with ReturnValueOfCard. The counts it
	/// leaves in checkForPairs feed the later full-house, trips and pairs checks.
	/// </summary>
	public void CheckForFourOfAKind(List<int> valueOfCards, int playerToBeChecked)
	{
		for(int pairsCheck = 0; pairsCheck < 7; pairsCheck++)
		{
			checkForPairs[ReturnValueOfCard(valueOfCards[pairsCheck]) - 1] += 1;
		}
		for(int fourOfAKind = 0; fourOfAKind < 13; fourOfAKind++)
		{
			if(checkForPairs[fourOfAKind] == 4)
			{
				isFourOfAKind.Add(playerToBeChecked);
			}
		}
	}

	/// <summary>
	/// A rank held four times adds to neither counter. For example, 8-8-8, 5-5-5 and K give
	/// threeOfKindCount 2, which is a full house, as is one triple with any pair.
	/// </summary>
	public void CheckForFullHouse(List<int> valueOfCards, int playerToBeChecked)
	{
		for(int fullHouse = 0; fullHouse < 13; fullHouse++)
		{
			if (checkForPairs[fullHouse] == 3)
			{
				Debug.Log("Is three of a kind");
				threeOfKindCount++;
			}
			else if (checkForPairs[fullHouse] == 2)
			{
				Debug.Log("Is a pair");
				pairsAchieved++;
			}
		}
		if (threeOfKindCount > 1)
		{
			isFullHouse.Add(playerToBeChecked);
		}
		else if (threeOfKindCount == 1 && pairsAchieved >= 1)
		{
			Debug.Log("Is full house");
			isFullHouse.Add(playerToBeChecked);
		}
	}

	public void CheckForThreeOfAKind(List<int> valueOfCards, int playerToBeChecked)
	{
		// This is reached only when the hand is not a full house, so one triple here means the
		// hand has no pair.
		if(threeOfKindCount == 1)
		{
			isThreeOfKind.Add(playerToBeChecked);
		}
	}

	public void CheckForPairs(List<int> valueOfCards, int playerToBeChecked)
	{
		if(pairsAchieved == 1)
		{
			isOnePair.Add(playerToBeChecked);
		}
		else if(pairsAchieved > 1)
		{
			isTwoPairs.Add(playerToBeChecked);
		}
	}

	/// <summary>
	/// The list holds card numbers, and 1 to 4 are the four aces, so any ace stores the lowest ace
	/// number present. With no ace, the last entry is the highest card. For example, [6, 13, 22,
	/// 30, 35, 44, 50] stores 50, the King of suit 2.
	/// </summary>
	public void CheckForHighCard(List<int> valueOfCards, int playerToBeChecked)
	{
		//Take the high cards out of 7 cards and show which player has max
		if (valueOfCards.Contains(1))
		{
			highCardValue[playerToBeChecked] = 1;
		}
		else if (valueOfCards.Contains(2))
		{
			highCardValue[playerToBeChecked] = 2;

		}
		else if (valueOfCards.Contains(3))
		{
			highCardValue[playerToBeChecked] = 3;
		}
		else if (valueOfCards.Contains(4))
		{
			highCardValue[playerToBeChecked] = 4;
		}
		else
		{
			highCardValue[playerToBeChecked] = valueOfCards[6];
		}
	}




	public int actualWinner;

	//IF TWO PLAYERS HAVE SAME POSSIBLE HAND, THEN CHECK WHICH PLAYER'S CARDS HAVE HIGHEST VALUE AND WINS
	public int CheckForHighCard1(List<int> valueOfCards, int playerToBeChecked)
	{
		//Take the high cards out of 7 cards and show which player has max
		if (valueOfCards.Contains(1))
		{
			highCardValue[playerToBeChecked] = 1;
		}
		else if (valueOfCards.Contains(2))
		{
			highCardValue[playerToBeChecked] = 2;

		}
		else if (valueOfCards.Contains(3))
		{
			highCardValue[playerToBeChecked] = 3;
		}
		else if (valueOfCards.Contains(4))
		{
			highCardValue[playerToBeChecked] = 4;
		}
		else
		{
			highCardValue[playerToBeChecked] = valueOfCards[1];
		}
		// The caller gets the stored card number, which is 1 to 4 when an ace is present.
		return highCardValue[playerToBeChecked];
	}
	/// <summary>
	/// Takes two card numbers. Returns 1 if either is an ace (1 to 4), otherwise the larger number.
	/// For example, (10, 33) returns 33 and (3, 40) returns 1.
	/// </summary>
	private int CheckForHighCardValue(int card1Value, int card2Value)
	{
		int[] cardvalue = { card1Value, card2Value };
		int counter = 0;
		int lowerCard = 0, higherCard = 0;
		foreach (int sorted in cardvalue.OrderBy(sorted => sorted))
		{
			counter++;
			if (counter == 1)
			{
				lowerCard = sorted;
			}
			else
			{
					higherCard = sorted;
			}
			if (sorted == 1)
				higherCard = sorted;
		}
		// The 1 here stands for an ace, which CheckFinalWinner treats as beating any larger
		// number.
		if (cardvalue.Contains(1) || cardvalue.Contains(2) || cardvalue.Contains(3) || cardvalue.Contains(4))
		{
			return 1;
		}
		else
		return higherCard;
	}

	/// <summary>
	/// Walks the categories from royal flush down. The first category held by exactly one player
	/// decides, and if both hold it, their hole cards are compared. The result is left in
	/// actualWinner.
	/// </summary>
	public void CheckFinalWinner(int player1, int player2)
	{
		if (isRoyalFlush.Contains(player1) && !isRoyalFlush.Contains(player2))
		{
			Debug.Log(actualWinner);
			actualWinner = player1;
		}
		else if (!isRoyalFlush.Contains(player1) && isRoyalFlush.Contains(player2))
		{
			Debug.Log(actualWinner);
			actualWinner = player2;
		}
		else if (isStraightFlush.Contains(player1) && !isStraightFlush.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isStraightFlush.Contains(player1) && isStraightFlush.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isStraightFlush.Contains(player1) && isStraightFlush.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			// A result of 1 means an ace, which beats any value. For example, 33 against 1: 33 is
			// larger, but player2 wins.
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else if (card2Value > card1value)
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
			else
			{
				// Dealt card numbers never repeat, so equal values occur only when both players
				// return 1 for an ace. The suit of each first hole card then decides: the lower
				// suit number wins, and player2 wins on equal suits.
				int typeOfCard1 = ReturnTypeOfCard(player[player1].cardsForPlayer[0]);
				int typeOfCard2 = ReturnTypeOfCard(player[player2].cardsForPlayer[0]);
				if (typeOfCard1 < typeOfCard2)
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
		else if (isFourOfAKind.Contains(player1) && !isFourOfAKind.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isFourOfAKind.Contains(player1) && isFourOfAKind.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isFourOfAKind.Contains(player1) && isFourOfAKind.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			Debug.Log(card1value);
			Debug.Log(card2Value);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else if (card2Value > card1value)
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
			else if (card1value == card2Value)
			{
				int typeOfCard1 = ReturnTypeOfCard(player[player1].cardsForPlayer[0]);
				int typeOfCard2 = ReturnTypeOfCard(player[player2].cardsForPlayer[0]);
				if (typeOfCard1 < typeOfCard2)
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
		else if (isFullHouse.Contains(player1) && !isFullHouse.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isFullHouse.Contains(player1) && isFullHouse.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isFullHouse.Contains(player1) && isFullHouse.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else if (card2Value > card1value)
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
			else if (card1value == card2Value)
			{
				int typeOfCard1 = ReturnTypeOfCard(player[player1].cardsForPlayer[0]);
				int typeOfCard2 = ReturnTypeOfCard(player[player2].cardsForPlayer[0]);
				if (typeOfCard1 < typeOfCard2)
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
		else if (isFlush.Contains(player1) && !isFlush.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isFlush.Contains(player1) && isFlush.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isFlush.Contains(player1) && isFlush.Contains(player2))
		{
			int typeOfCard1 = ReturnTypeOfCard(player[player1].cardsForPlayer[0]);
			int typeOfCard2 = ReturnTypeOfCard(player[player2].cardsForPlayer[0]);
			// For flushes, the suit of the first hole card is compared before the card values.
			if (typeOfCard1 < typeOfCard2)
			{
				actualWinner = player1;
			}
			else if (typeOfCard2 < typeOfCard1)
			{
				actualWinner = player2;
			}
			else if (typeOfCard1 == typeOfCard2)
			{
				Debug.Log(actualWinner);
				int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
				int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
				if (card1value > card2Value)
				{
					if(card2Value == 1)
						actualWinner = player2;
					else
						actualWinner = player1;
					Debug.Log(actualWinner);
				}
				else
				{
					if (card1value == 1)
						actualWinner = player1;
					else
						actualWinner = player2;
					Debug.Log(actualWinner);
				}
			}
		}
		else if (isStraight.Contains(player1) && !isStraight.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isStraight.Contains(player1) && isStraight.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isStraight.Contains(player1) && isStraight.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
		}
		else if (isThreeOfKind.Contains(player1) && !isThreeOfKind.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isThreeOfKind.Contains(player1) && isThreeOfKind.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isThreeOfKind.Contains(player1) && isThreeOfKind.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
		}
		else if (isTwoPairs.Contains(player1) && !isTwoPairs.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isTwoPairs.Contains(player1) && isTwoPairs.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isTwoPairs.Contains(player1) && isTwoPairs.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
		}
		else if (isOnePair.Contains(player1) && !isOnePair.Contains(player2))
		{
			actualWinner = player1;
			Debug.Log(actualWinner);
		}
		else if (!isOnePair.Contains(player1) && isOnePair.Contains(player2))
		{
			actualWinner = player2;
			Debug.Log(actualWinner);
		}
		else if (isOnePair.Contains(player1) && isOnePair.Contains(player2))
		{
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			if (card1value > card2Value)
			{
				if(card2Value == 1)
					actualWinner = player2;
				else
					actualWinner = player1;
				Debug.Log(actualWinner);
			}
			else
			{
				if (card1value == 1)
					actualWinner = player1;
				else
					actualWinner = player2;
				Debug.Log(actualWinner);
			}
		}
		else
		{
			// Reached when the two players share no category in the lists above, so only their
			// hole cards are compared.
			int card1value = CheckForHighCardValue(player[player1].cardsForPlayer[0], player[player1].cardsForPlayer[1]);
			int card2Value = CheckForHighCardValue(player[player2].cardsForPlayer[0], player[player2].cardsForPlayer[1]);
			Debug.Log(card1value);
			Debug.Log(card2Value);
			if (card1value > card2Value)
			{
				if (card2Value == 1)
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
			else
			{
				if (card1value == 1)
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

}
