/*
 * Shows one message panel with either one or two buttons. Awake puts the component into the static
 * instance. ShowOneButtonDialogue or ShowTwoButtonDialogue then writes the message and labels,
 * keeps the callbacks in fields, switches on just one of the two button groups and shows the
 * panel. Each pressed method hides the panel first and only then runs its stored callback, so a
 * callback that opens another dialog leaves that new dialog showing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message dialog of every scene, with one or two buttons.
/// </summary>
public class ShowPopUp : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check, so when several ShowPopUp components wake, the last one
    /// holds it; before any Awake it is null.
    /// </summary>
    public static ShowPopUp instance;

    public delegate void ButtonEvent();

    public GameObject popUpPanel;
    public Text messageText;

    public GameObject oneButtonGroup;
    public Text oneButtonText;

    public GameObject twoButtonGroup;
    public Text firstButtonText;
    public Text secondButtonText;

    /// <summary>
    /// Kept after a press until the next Show call replaces it; a null callback is skipped, so a
    /// button can simply close the dialog.
    /// </summary>
    private ButtonEvent oneButtonEvent;
    private ButtonEvent firstButtonEvent;
    private ButtonEvent secondButtonEvent;

    void Awake()
    {
        instance = this;
    }

    public void ShowOneButtonDialogue(string message, string buttonText, ButtonEvent buttonEvent)
    {
        messageText.text = message;
        oneButtonText.text = buttonText;
        oneButtonEvent = buttonEvent;

        twoButtonGroup.SetActive(false);
        oneButtonGroup.SetActive(true);
        popUpPanel.SetActive(true);
    }

    public void ShowTwoButtonDialogue(string message, string firstText, string secondText, ButtonEvent firstEvent, ButtonEvent secondEvent)
    {
        messageText.text = message;
        firstButtonText.text = firstText;
        secondButtonText.text = secondText;
        firstButtonEvent = firstEvent;
        secondButtonEvent = secondEvent;

        oneButtonGroup.SetActive(false);
        twoButtonGroup.SetActive(true);
        popUpPanel.SetActive(true);
    }

    public void OneButtonPressed()
    {
        ButtonPressed(oneButtonEvent);
    }

    public void FirstButtonPressed()
    {
        ButtonPressed(firstButtonEvent);
    }

    public void SecondButtonPressed()
    {
        ButtonPressed(secondButtonEvent);
    }

    void ButtonPressed(ButtonEvent buttonEvent)
    {
        DisableScreen();
        if (buttonEvent != null)
        {
            buttonEvent();
        }
    }

    public void DisableScreen()
    {
        popUpPanel.SetActive(false);
    }
}
