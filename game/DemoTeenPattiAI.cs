/*
 * Reduces two card numbers to one value: 1 when either lies between 1 and 4, otherwise the larger
 * of the two, logging the result; Start is empty.
 */
using System.Linq;
using UnityEngine;

public class DemoTeenPattiAI : MonoBehaviour
{
    #region AI

    #region Start Function 
    private void Start()
    {

    }

    #endregion

    #region Check For High Card Value

    /// <summary>
    /// High value card in list
    /// </summary>
    int CheckForHighCardValue(int card1Value, int card2Value)
    {
        int highCard = 0;
        int lowCard = 0;
        var myCards = new int[]
            {
                card1Value, card2Value
            };
        int i1 = 0;
        // Ascending order leaves the larger number in lowCard after the second pass, e.g. 7 and 20
        // give lowCard 20.
        foreach (int f in myCards.OrderBy(sorted => sorted))
        {
            i1++;
            if (i1 == 1)
            {
                highCard = f;
            }
            else
            {
                lowCard = f;
            }
            if (f == 1)
            {
                lowCard = f;
            }
        }
        // Numbers 1 to 4 return 1 whatever the other card is, so 3 and 20 give 1.
        if (myCards.Contains(1) || myCards.Contains(2) || myCards.Contains(3) || myCards.Contains(4))
        {
            Debug.Log("value  1");
            return 1;
        }
        else
        {
            Debug.Log("value   " + lowCard);
            return lowCard;
        }
    }
    #endregion

    #endregion


}
