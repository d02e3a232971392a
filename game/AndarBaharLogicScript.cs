/*
 * Runs one round of a three-card Andar Bahar style game. Two cards are dealt face up, and the
 * player bets that a third card lands between their ranks (Andar), outside them (Bahar) or on one
 * of them (Equal). Rounds are chained by timed Invoke calls: StartGame deals, a bet button sends
 * its diamond and stake requests and schedules OpenAnotherCard, that method schedules the chip
 * animation and Reset, and Reset schedules the next StartGame. Balance and diamond changes go out
 * as web requests through WebServiceController, and a rewarded-video flow handles running out of
 * diamonds.
 */
using ChartboostSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AndarBaharLogicScript : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable so other scripts can reach the active table; the most recently enabled
    /// instance wins.
    /// </summary>
    public static AndarBaharLogicScript instance;

    /// <summary>
    /// Encoded cards in 1..52 from (rank-1)*4+suit; 0 means no card, as set by Reset.
    /// </summary>
    public int firstOpenedCardValue;
    public int secondOpenedCardValue;
    public int thirdOpenedCardValue;

    public Image firstCardImage, secondCardImage, thirdCardImage;

    public Sprite defaultImage;

    /// <summary>
    /// Chosen by the bet button and applied in AssignWinAmount; Reset sets it back to 0.
    /// </summary>
    public float winMultiplier;

    public GameObject andarBetBtn;
    public GameObject baharBetBtn;
    public GameObject equalBetBtn;
    public GameObject resetBtn;
    public GameObject loadingScreen;

    /// <summary>
    /// 0 is Andar (between), 1 is Equal (same rank), 2 is Bahar (outside); only OpenAnotherCard
    /// reads it.
    /// </summary>
    public int betType;

    public long winAmount; //Win amount

    /// <summary>
    /// Reset sets this to 1, and the slider changes it after that.
    /// </summary>
    public long betAmount=100; //Default bet amount
    /// <summary>
    /// True when the two open ranks differ by 7 or more; it decides which side pays 5x and which
    /// pays 10x.
    /// </summary>
    public bool isGapGreaterInside;

    public Slider betAmountSlider;
    public Text betAmountTxt;

    public int diamondsCount;
    public Text diamondsTxt;
    public GameObject diamondsPurchasePopUp;

    public Text userName;
    public Text userBalance;

    public GameObject settingsPopUp;

    /// <summary>
    /// Chip that shows the bet or win amount in the Text on its first child and is moved around by
    /// iTween.
    /// </summary>
    public GameObject bootValueGO;

    /// <summary>
    /// Set only by OpenAnotherCard and cleared by Reset.
    /// </summary>
    public bool isGameWon;

    public Text winMultiplierAndar;
    public Text winMultiplierBahar;
    public GameObject winMultiplierGO;

    /// <summary>
    /// Handle to the running ShowLoading coroutine so ad callbacks can stop it early; null when
    /// none is running.
    /// </summary>
    private Coroutine loadingRoutine;

    /// <summary>
    /// Subscribes to the rewarded-video events here and unsubscribes in OnDisable. Each enable adds
    /// the handlers again, so without the matching removal a re-enabled object would run every
    /// handler twice.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        string url = "http://casino-backend.example/casino-game/ws/diamond-details.php?player_id=" + LoginScreenScript.userDetails.id +
                    "&flag=2&diamonds=5";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(url));


        userName.text = LoginScreenScript.userDetails.user_name;
        userBalance.text = LoginScreenScript.userDetails.final_balance.ToString();

        Chartboost.didCompleteRewardedVideo += Chartboost_didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo += Chartboost_didCloseRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += Chartboost_didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += Chartboost_didDismissRewardedVideo;
    }

    /// <summary>
    /// Deals the first pair one second after load; every later deal is scheduled by Reset.
    /// </summary>
    private void Awake()
    {
        Invoke("StartGame", 1.0f);
    }

    void StartGame()
    {
        OpenFirstAndSecondCard();
        // Caps the bet slider at the balance known at deal time; the cap is refreshed each round
        // because StartGame runs again after Reset.
        betAmountSlider.maxValue= LoginScreenScript.userDetails.final_balance;
    }

    public void OpenFirstAndSecondCard()
    {

        // Integer Random.Range excludes its upper bound, so rank is 1..13 and suit is 1..4. The
        // encoding (rank-1)*4+suit gives 1..52; for example, rank 2 with suit 3 is 7.
        int number = Random.Range(1, 14);
        int type = Random.Range(1, 5);
        int valToPass = ((number - 1) * 4 + type);

        int valueOfCardFirstOpened = ReturnValueOfCard(valToPass);
        int typeOfFirstCardOpened = ReturnTypeOfCard(valToPass);

        firstOpenedCardValue=valToPass;
        // Sprites are indexed [suit-1][rank-1], so the decoded values must be 1-based.
        firstCardImage.sprite = SpritesForCardsCommon.instance.spritesForCards[typeOfFirstCardOpened - 1].valueOfCards[valueOfCardFirstOpened - 1];

        // Redraws until the rank differs from the first card's rank, so the two open ranks are
        // never equal and the gap is at least 1.
        do
        {
            number = Random.Range(1, 14);
            type = Random.Range(1, 5);
            valToPass = ((number - 1) * 4 + type);
        }
        while (ReturnValueOfCard(valToPass)==ReturnValueOfCard(firstOpenedCardValue));

        int valueOfCardSecondOpened = ReturnValueOfCard(valToPass);
        int typeOfSecondCardOpened = ReturnTypeOfCard(valToPass);

        secondOpenedCardValue=valToPass;
        secondCardImage.sprite = SpritesForCardsCommon.instance.spritesForCards[typeOfSecondCardOpened - 1].valueOfCards[valueOfCardSecondOpened - 1];

        Debug.Log(Mathf.Abs(ReturnValueOfCard(firstOpenedCardValue) - ReturnValueOfCard(secondOpenedCardValue)));

        // A rank gap of 7 or more makes the inside range wide; for example, ranks 2 and 10 give a
        // gap of 8, so inside pays X5 and outside pays X10. A smaller gap swaps the two, and the
        // bet buttons copy the same numbers into winMultiplier.
        if (Mathf.Abs(ReturnValueOfCard(firstOpenedCardValue)-ReturnValueOfCard(secondOpenedCardValue))>=7)
        {
            Debug.Log("Gap is greater inside");
            isGapGreaterInside=true;
            winMultiplierAndar.text = "X" + 5;
            winMultiplierBahar.text = "X" + 10;
        }
        else
        {
            isGapGreaterInside=false;
            winMultiplierAndar.text = "X" + 10;
            winMultiplierBahar.text = "X" + 5;
        }

        // The bet buttons appear only after both cards are shown; BetClicked hides them again.
        andarBetBtn.SetActive(true);
        equalBetBtn.SetActive(true);
        baharBetBtn.SetActive(true);
    }

    /// <summary>
    /// Draws the third card and sets isGameWon from betType. Invoke runs it one second after a bet,
    /// by which time the bet button has already set betType.
    /// </summary>
    public void OpenAnotherCard()
    {
        int number;
        int type;
        int valToPass;

        do
        {
            number = Random.Range(1, 14);
            type = Random.Range(1, 5);
            valToPass = ((number - 1) * 4 + type);
        }
        while (valToPass==firstOpenedCardValue || valToPass==secondOpenedCardValue);

        int valueOfThirdCardOpened = ReturnValueOfCard(valToPass);
        int typeOfThirdCardOpened = ReturnTypeOfCard(valToPass);

        thirdOpenedCardValue=valToPass;
        thirdCardImage.sprite = SpritesForCardsCommon.instance.spritesForCards[typeOfThirdCardOpened - 1].valueOfCards[valueOfThirdCardOpened - 1];


        // For Andar, the third rank must lie strictly between the two open ranks, and landing on
        // either bound loses. With open ranks 3 and 9, a third 5 wins and a third 9 loses. The
        // else branch covers "second greater", since the two ranks are never equal.
        if (betType==0)
        {
            if (ReturnValueOfCard(firstOpenedCardValue)>ReturnValueOfCard(secondOpenedCardValue))
            {
                Debug.Log("First greater than second");
                if (ReturnValueOfCard(thirdOpenedCardValue)>ReturnValueOfCard(secondOpenedCardValue) && ReturnValueOfCard(thirdOpenedCardValue)<ReturnValueOfCard(firstOpenedCardValue))
                {
                    Debug.Log("Third greater than second and less than first");
                    Debug.Log("Won the game");
                    isGameWon = true;
                }
            }
            else
            {
                Debug.Log("Second greater than First");
                if (ReturnValueOfCard(thirdOpenedCardValue)<ReturnValueOfCard(secondOpenedCardValue) && ReturnValueOfCard(thirdOpenedCardValue)>ReturnValueOfCard(firstOpenedCardValue))
                {
                    Debug.Log("Third greater than first and less than second");
                    Debug.Log("Won the game");
                    isGameWon = true;
                }
            }
        }

        else if (betType==1)
        {
            // Equal wins when the third card matches the rank of either open card, whatever its
            // suit.
            if (ReturnValueOfCard(thirdOpenedCardValue)==ReturnValueOfCard(firstOpenedCardValue) || ReturnValueOfCard(thirdOpenedCardValue)==ReturnValueOfCard(secondOpenedCardValue))
            {
                isGameWon = true;
            }
        }

        else  if (betType==2)
        {
            // For Bahar, the third rank must lie strictly outside both open ranks. A match on
            // either bound loses here as it does for Andar, so only the Equal bet pays on a tie.
            if (ReturnValueOfCard(firstOpenedCardValue)>ReturnValueOfCard(secondOpenedCardValue))
            {
                Debug.Log("First greater than second");
                if (ReturnValueOfCard(thirdOpenedCardValue)>ReturnValueOfCard(firstOpenedCardValue) || ReturnValueOfCard(thirdOpenedCardValue)<ReturnValueOfCard(secondOpenedCardValue))
                {
                    Debug.Log("Third greater than second and less than first");
                    Debug.Log("Won the game");
                    isGameWon = true;
                }
            }
            else
            {
                Debug.Log("Second greater than First");
                if (ReturnValueOfCard(thirdOpenedCardValue)>ReturnValueOfCard(secondOpenedCardValue) || ReturnValueOfCard(thirdOpenedCardValue)<ReturnValueOfCard(firstOpenedCardValue))
                {
                    Debug.Log("Third greater than first and less than second");
                    Debug.Log("Won the game");
                    isGameWon = true;
                }
            }
        }

        // The chip animation starts 3 s after the card is shown and the full reset follows at 6 s,
        // after the chip has finished moving.
        Invoke("StartAssignWinOrLoseValue", 3.0f);
        Invoke("Reset",6.0f);
    }

    /// <summary>
    /// Recentres the chip, then moves it down on a win or up on a loss. Both paths hide it one
    /// second later through StopBootValueAnim.
    /// </summary>
    public void StartAssignWinOrLoseValue()
    {
        // Stops any tween still running so the new MoveTo starts from the origin.
        iTween.Stop(bootValueGO);
        bootValueGO.transform.position = new Vector3(0, 0, 0);
        bootValueGO.SetActive(true);

        if (isGameWon)
        {
            // The payout request and the win text are scheduled for the same one-second delay as
            // StopBootValueAnim.
            Invoke("AssignWinAmount", 1.0f);
            iTween.MoveTo(bootValueGO, iTween.Hash("x", 0, "y", -350f, "time", 1.0f, "islocal", true));
        }
        else
        {
            bootValueGO.transform.GetChild(0).GetComponent<Text>().text = betAmount.ToString();
            iTween.MoveTo(bootValueGO, iTween.Hash("x", 0, "y", 340f, "time", 1.0f, "islocal", true));
        }

        Invoke("StopBootValueAnim", 1.0f);
    }

    public void AssignWinAmount()
    {
        // The float product is truncated to a long; for example, a bet of 100 with a multiplier of
        // 10 gives 1000. This value is sent with result=1, while the bet buttons sent the stake
        // with result=0.
        winAmount = (long)(betAmount * winMultiplier);
        string url = "http://casino-backend.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&get_set=1&result=1&balance=" + winAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(url));

        bootValueGO.transform.GetChild(0).GetComponent<Text>().text = winAmount.ToString();
    }

    public void StopBootValueAnim()
    {
        iTween.Stop(bootValueGO);
        bootValueGO.SetActive(false);
    }

    /// <summary>
    /// Inverts the (rank-1)*4+suit encoding, treating multiples of 4 as the last suit of their
    /// rank. For example, 8 gives 8/4 = 2, and 7 gives 7/4+1 = 2. An input of 0 returns 0.
    /// </summary>
    public int ReturnValueOfCard(int val)
    {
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
    /// Takes the suit as val mod 4, mapping 0 to 4, so 7 gives 3 and 8 gives 4.
    /// </summary>
    public int ReturnTypeOfCard(int val)
    {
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
    /// Slider callback; the float value is truncated toward zero into the bet.
    /// </summary>
    public void SliderBetValue()
    {
        betAmount = (long)betAmountSlider.value;
        betAmountTxt.text = betAmount.ToString();
    }

    /// <summary>
    /// Shared bet step. It hides the three bet buttons so a round takes one bet and hides the
    /// multiplier labels until Reset. It then slides the chip from its start position to the table
    /// centre and hides it after two seconds.
    /// </summary>
    public void BetClicked()
    {
        andarBetBtn.SetActive(false);
        equalBetBtn.SetActive(false);
        baharBetBtn.SetActive(false);

        winMultiplierGO.SetActive(false);

        bootValueGO.transform.position = new Vector3(780, -70, 0);
        bootValueGO.SetActive(true);
        iTween.MoveTo(bootValueGO, iTween.Hash("x", 0, "y", 0, "time", 1.0f, "islocal", true));

        bootValueGO.transform.GetChild(0).GetComponent<Text>().text = betAmount.ToString();

        Invoke("StopBootValueAnim", 2.0f);
    }

    /// <summary>
    /// When diamondsCount is below 1, shows the dialog and returns, so no chip moves, no card is
    /// drawn and no request is sent. Otherwise it sends the diamond request and the stake request
    /// and schedules the third card.
    /// </summary>
    public void AndarBetBtn()
    {
        if (diamondsCount<1)
        {
            NoDiamondsLeft();
            return;
        }
        string url = "http://casino-backend.example/casino-game/ws/diamond-details.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&flag=5&diamonds=1";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(url));

        BetClicked();

        // Scheduling this before betType is assigned still works, because Invoke runs
        // OpenAnotherCard a second later, after this method has returned.
        Invoke("OpenAnotherCard",1.0f);

        betType = 0;

        string balanceUrl = "http://casino-backend.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&get_set=1&result=0&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(balanceUrl));

        // Matches the labels set when the cards opened: inside pays 5 on a wide gap and 10
        // otherwise.
        if (isGapGreaterInside)
        {
            winMultiplier = 5f;
        }
        else
        {
            winMultiplier = 10f;
        }
    }

    public void EqualBetBtn()
    {
        if (diamondsCount<1)
        {
            NoDiamondsLeft();
            return;
        }
        string url = "http://casino-backend.example/casino-game/ws/diamond-details.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&flag=5&diamonds=1";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(url));

        BetClicked();

        betType = 1;

        string balanceUrl = "http://casino-backend.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&get_set=1&result=0&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(balanceUrl));

        Invoke("OpenAnotherCard",1.0f);

        // Equal always pays 20, whatever the gap.
        winMultiplier = 20f;

    }

    public void BaharBetBtn()
    {
        if (diamondsCount<1)
        {
            NoDiamondsLeft();
            return;
        }
        string url = "http://casino-backend.example/casino-game/ws/diamond-details.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&flag=5&diamonds=1";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(url));

        BetClicked();

        betType = 2;

        string balanceUrl = "http://casino-backend.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&get_set=1&result=0&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(balanceUrl));

        Invoke("OpenAnotherCard",1.0f);

        // Outside pays the opposite of inside: 10 on a wide gap and 5 otherwise.
        if (isGapGreaterInside)
        {
            winMultiplier = 10f;
        }
        else
        {
            winMultiplier = 5f;
        }

    }

    /// <summary>
    /// Lets the player close the dialog or start a rewarded video.
    /// </summary>
    void NoDiamondsLeft()
    {
        ShowPopUp.instance.ShowTwoButtonDialogue("You don't have enough Diamonds to play.\nPlease purchase more Diamonds or Watch Video to get it for Free..!!",
            "Okay","Get It For Free",ShowPopUp.instance.DisableScreen, WatchVideoAds);
    }

    /// <summary>
    /// Returns the table to its pre-deal state. It clears the cards, result, multiplier and bet,
    /// puts the chip back at its start spot and shows the multiplier labels again.
    /// </summary>
    public void Reset()
    {
        iTween.Stop(bootValueGO);

        bootValueGO.transform.GetChild(0).GetComponent<Text>().text = "0";

        isGameWon = false;

        bootValueGO.SetActive(false);
        bootValueGO.transform.position = new Vector3(780, -70, 0);

        firstOpenedCardValue = 0;
        secondOpenedCardValue= 0;
        thirdOpenedCardValue= 0;

        winMultiplier = 0;
        betType = 0;
        winAmount = 0;
        // The bet goes back to 1, not to the field's starting value of 100, and the slider is set
        // to match.
        betAmount = 1;

        betAmountSlider.value = 1;
        betAmountTxt.text = betAmount.ToString();

        firstCardImage.sprite = defaultImage;
        secondCardImage.sprite = defaultImage;
        thirdCardImage.sprite = defaultImage;

        winMultiplierGO.SetActive(true);

        // Clears every pending Invoke on this component before queuing the next deal in two
        // seconds, so no leftover timer from this round fires in the next one.
        CancelInvoke();
        Invoke("StartGame", 2.0f);
    }

    public void BuyDiamonds()
    {
        ShowPopUp.instance.ShowTwoButtonDialogue("Purchase more Diamonds or Watch Video to get it for Free..!!", "Purchase", "Get It For Free",ShowDiamondPurchasePopUp,WatchVideoAds);
    }

    public void ShowDiamondPurchasePopUp()
    {
        diamondsPurchasePopUp.SetActive(true);
    }

    public void CloseDiamondsPurchasePopUp()
    {
        diamondsPurchasePopUp.SetActive(false);
    }

    /// <summary>
    /// Starts the video and shows the loading screen. Whichever ad callback arrives first hides the
    /// screen; otherwise ShowLoading hides it after seven seconds.
    /// </summary>
    public void WatchVideoAds()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
        loadingRoutine = StartCoroutine(ShowLoading());
    }

    public void SettingsBtn()
    {
        settingsPopUp.SetActive(true);
    }

    public void StandUpBtn()
    {
        SceneManager.LoadScene("LoginScene");
    }

    public void ClosePopUpBtn()
    {
        settingsPopUp.SetActive(false);
    }

    public void SoundOnOff(Text Texts)
    {
        SoundManager.instance.SoundOnOff(Texts);
    }

    /// <summary>
    /// Timeout so the loading screen comes down even if no ad callback arrives.
    /// </summary>
    IEnumerator ShowLoading()
    {
        loadingScreen.SetActive(true);

        yield return new WaitForSeconds(7.0f);
        if (loadingScreen.activeInHierarchy==true)
        {
            loadingScreen.SetActive(false);
        }
    }

    /// <summary>
    /// The null check skips StopCoroutine when no routine was started, so this can be called from
    /// any ad callback.
    /// </summary>
    public void StopLoadingScreen()
    {
        if (loadingRoutine != null)
        {
            StopCoroutine(loadingRoutine);
            loadingRoutine = null;
        }
        loadingScreen.SetActive(false);
    }

    /// <summary>
    /// Sends the reward request and, right after starting it, copies LoginScreenScript's diamond
    /// count into the label.
    /// </summary>
    void Chartboost_didCompleteRewardedVideo(CBLocation location, int reward)
    {
        Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));

        string url = "http://casino-backend.example/casino-game/ws/diamond-details.php?player_id=" + LoginScreenScript.userDetails.id +
                       "&flag=3&diamonds=3";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(url));

        diamondsTxt.text = LoginScreenScript.instance.diamondsForAndarBahar.ToString();
        StopLoadingScreen();
    }

    /// <summary>
    /// Each of the four ad callbacks ends in StopLoadingScreen, so every outcome clears the loading
    /// screen.
    /// </summary>
    void Chartboost_didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
        StopLoadingScreen();
    }

    void Chartboost_didDismissRewardedVideo(CBLocation location)
    {
        Debug.Log("didDismissRewardedVideo: " + location);
        StopLoadingScreen();
    }

    void Chartboost_didCloseRewardedVideo(CBLocation location)
    {
        Debug.Log("didCloseRewardedVideo: " + location);
        StopLoadingScreen();
    }

    private void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= Chartboost_didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo -= Chartboost_didCloseRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo -= Chartboost_didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= Chartboost_didDismissRewardedVideo;
    }
}
