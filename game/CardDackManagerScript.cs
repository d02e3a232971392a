/*
 * Reveals two lists of prebuilt card objects one at a time, every 0.4 seconds, then splits the
 * cards left under a main deck object into four smaller decks. UIManager calls AssignCards first
 * and SortCards later. The counters only ever increase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardDackManagerScript : MonoBehaviour
{
    public GameObject cardMainDackObj;
    public GameObject sortedDacksObj;
    public List<GameObject> cards = new List<GameObject>();
    public List<GameObject> cardsMain = new List<GameObject>();
    public List<GameObject> cardDackList = new List<GameObject>();
    private int counter = 0;
    private int counter1 = 0;
    private int dackcount = 0;

    public int animationTime = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Always moves child 0, because reparenting removes it from the main deck. The break once i
    /// passes 5 caps each deck at seven cards, and the loop also stops when the main deck is empty.
    /// </summary>
    void ArrangeParentCards()
    {
        for (int i = 0; cardMainDackObj.transform.childCount > 0; i++)
        {
            cardMainDackObj.transform.GetChild(0).transform.parent = cardDackList[dackcount].transform;

            if (i>5)
            {
                break;
            }
        }

        dackcount++;
    }

    /// <summary>
    /// Four calls fill cardDackList[0..3] in order, with up to 28 cards in total.
    /// </summary>
    public void SortCards()
    {
        for (int i = 0; i < 4; i++)
        {
            ArrangeParentCards();
        }

        cardMainDackObj.gameObject.SetActive(false);
        sortedDacksObj.gameObject.SetActive(true);
    }
    public void AssignCards()
    {
        StartCoroutine("StartCardAnimation");
        StartCoroutine("AddCardToDack");
    }

    /// <summary>
    /// Waits before revealing, so each cardsMain card appears 0.4 s after the matching cards entry.
    /// Each step starts a fresh coroutine instead of looping.
    /// </summary>
    IEnumerator AddCardToDack()
    {
        yield return new WaitForSeconds(0.4f);
        cardsMain[counter1].gameObject.SetActive(true);
        if (counter1 < cardsMain.Count-1)
        {
            counter1++;
            StartCoroutine("AddCardToDack");
        }
        else
        {
            StopCoroutine("AddCardToDack");
        }

    }

    IEnumerator StartCardAnimation()
    {
        cards[counter].gameObject.SetActive(true);

        
        yield return new WaitForSeconds(0.4f);
        if (counter < cards.Count-1)
        {
            counter++;
            StartCoroutine("StartCardAnimation");
        }
        else
        {
            StopCoroutine("StartCardAnimation");
        }

    }
}
