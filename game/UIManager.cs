/*
 * Wires the play, sort and reset buttons to CardDackManagerScript, enabling sort only after
 * dealing and letting play and sort each be used once.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{

    public CardDackManagerScript cardDackManagerScript;
    public Button playButton;
    public Button sortButton;
    // Use this for initialization
    void Start()
    {
        sortButton.interactable = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartGame()
    {
        cardDackManagerScript.AssignCards();
        playButton.interactable = false;
        sortButton.interactable = true;
    }

    public void ResetGame()
    {
        // Reloads the first scene in the build, which also starts the deck counters again from
        // zero.
        Application.LoadLevel(0);
    }

    public void SortCards()
    {
        cardDackManagerScript.SortCards();
        sortButton.interactable = false;

    }

}
