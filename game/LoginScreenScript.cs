/*
 * Runs the main menu scene of a card-game client, from sign-in through choosing a game and a room.
 * On enable it restores saved credentials, starts a WebServiceController login and connects to
 * Photon. A successful login swaps the startup screen for game selection and polls the balance
 * every ten seconds. Game buttons set GLOBALS.gameNoSelected and static fields (isGameFree,
 * isGamePrivate, maxBetLimitInt, roomNameToBeJoined) that outlive a scene load, then pick a room
 * by matching substrings of Photon room names. Server calls are coroutines whose answers are not
 * returned here; this class only reads public fields such as canSpin and diamondsForAndarBahar
 * afterwards.
 */
using ChartboostSDK;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginScreenScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several of these components wake, the last one to run Awake is the one
    /// every caller reaches.
    /// </summary>
    public static LoginScreenScript instance;

    /// <summary>
    /// Static so it survives scene loads. This class reads its id, balance, name, picture, referral
    /// code and video-call timer but only creates it here.
    /// </summary>
    public static UserDetails userDetails = new UserDetails();
    public PlayerDetailText playerdetailText;

    public InputField usernameInputField;
    public InputField passwordInputField;

    /// <summary>
    /// Turned true on the first successful login and never turned back in this class.
    /// </summary>
    public bool playedOnce;
    public bool playAsGuest;

    public string username;
    public string password;
    /// <summary>
    /// Becomes 1 on login and is stored under the "LoggedIn" preference; LogoutAccepted's DeleteAll
    /// removes that key again.
    /// </summary>
    public static int isLoggedIn;
    private Vector2 controlsScrollViewVector = Vector2.zero;
    private Vector2 scrollViewVector = Vector2.zero;
    /// <summary>
    /// Text built up by DebugLog, kept within kMaxLogSize characters by dropping whole lines from
    /// the front.
    /// </summary>
    private string logText = string.Empty;

    private string topic = "TestTopic";

    private bool UIEnabled = true;

    public GameObject loginInputFields;
    public GameObject startUpScreen;
    public GameObject playSelectionScreen;
    public GameObject signUpScreen;
    public GameObject videoCallInAppPanel;
    public GameObject valueOfTablePopUp;
    public InputField usernameInput;
    public InputField emailIDInput;
    public InputField passwordInput;
    public InputField reEnterPasswordInput;
    public bool internetConnected;

    // Game Names
    public GameObject teenPattiScreen;
    public GameObject rummyScreen;
    public GameObject pokerScreen;

    // User Details
    public Text balanceOfUser;
    public Text nameOfUser;

    public GameObject roomNamePrefab;

    public GameObject spinWheelGO;
    public static int requestedPlayerid;
    public static string requestedPlayerName;

    public static bool isGamePrivate;
    public GameObject newUpdateTxt;

    // Sound Effect
    public AudioClip buttonClickSound;
    public string imgPath;
    public RawImage playerImgView;
    public GameObject loadingScreen;
    public Text textObject;
    public GameObject commonUI;
    public GameObject purchaseCoinPanel;
    public Sprite defaultPlayerImage;

    public int diamondsForAndarBahar;
    public Text diamondsTxt;
    public GameObject diamondsPurchasePopUp;

    // Referral Popup and vars
    public GameObject contentOfRequestsRecieved;
    public GameObject friendListDetails;

    public List<string> roomNameFromRequests;
    public List<string> userNameFromRequests;
    public List<int> idFromRequests;

    public GameObject requestRecievedPopUp;

    public GUISkin fb_GUISkin;

    /// <summary>
    /// Character cap on logText. The loop in DebugLog enforces it after every append.
    /// </summary>
    const int kMaxLogSize = 16382;

    public string tokenID;
    public Text tokanText;

    #region FIREBASE METHODS

    void InitializeFirebase()
    {
        DebugLog("Firebase Messaging Initialized");
    }

    /// <summary>
    /// Prints the message, appends it with a trailing newline, then trims whole lines from the
    /// start until the text fits. For example, at 16,400 characters the loop drops the first line,
    /// then the next, until the length is 16,382 or less. Every entry ends in "\n", so IndexOf
    /// finds a newline whenever the text is too long and the loop always ends.
    /// </summary>
    public void DebugLog(string s)
    {
        print(s);
        logText += s + "\n";

        while (logText.Length > kMaxLogSize)
        {
            int index = logText.IndexOf("\n");
            logText = logText.Substring(index + 1);
        }

        // Pushes the scroll position past any real content height, which pins the log view to its
        // newest line.
        scrollViewVector.y = int.MaxValue;
    }

    #endregion FIREBASE METHODS

    /// <summary>
    /// Publishes the instance before any other component can use it, and starts the Facebook SDK.
    /// OnInitComplete then activates the app.
    /// </summary>
    void Awake()
    {
        instance = this;
        PhotonNetwork.autoJoinLobby = true;

        FB.Init(OnInitComplete, OnHideUnity);
    }

    public InputField refCodeText;

    private string deviceId;

    public GameObject refCodePopUp;

    public GameObject webViewGO;

    public static bool isGameFree;
    public static string roomNameToBeJoined;

    /// <summary>
    /// Snapshot of Photon's room list, refreshed at the start of every room lookup rather than kept
    /// up to date.
    /// </summary>
    public RoomInfo[] hostData;

    public GameObject listOfRoomsPopUp;

    public Transform groupScrollParent;

    /// <summary>
    /// Number of room buttons in the list. It sets each new row's vertical offset, and only
    /// CloseRoomListPopUp resets it to zero.
    /// </summary>
    private int listedRoomCount;

    public bool canSpin = false;

    public RawImage profilePic;

    public Image profPicImg;

    public static bool idAlreadyRegistered;

    #region FACEBOOK DETAILS

    public string get_data;
    public string fbFirstName;
    public string fbLastName;
    public string fbId;
    public string fbEmail;
    public string fbProfilePic;

    public static string emailID;

    public string fbSignUp;
    public string gmailSignUp;

    #endregion FACEBOOK DETAILS

    /// <summary>
    /// Bet limit picked in CreateTableOfRange. AutoJoinRoom places it inside the room-name pattern
    /// it searches for.
    /// </summary>
    public static int maxBetLimitInt;

    private string userNameS = string.Empty;
    private string emailIdS = string.Empty;
    private string passwordS = string.Empty;
    private string reEnterPassS = string.Empty;
    private string refCodeEntered = string.Empty;

    public Text friendNametxt;
    public InputField chipsInputBox;
    /// <summary>
    /// Chips to send, parsed from chipsInputBox by OnValueChangeChipsInput. It stays 0 when the
    /// text is not a number.
    /// </summary>
    public long chipsSelectedToTransfer;
    public int idSelectedToTransfer;

    /// <summary>
    /// Keeps the screen awake and starts the marquee. The login check is deferred through Invoke so
    /// it runs on a later frame, after this enable has finished. The Chartboost handlers are
    /// removed again in OnDisable, so re-enabling never attaches a handler twice. Caching a
    /// rewarded video here lets WatchVideoAds show one later.
    /// </summary>
    private void OnEnable()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Invoke("CheckLoginDetails", 0.001f);
        StartCoroutine(RotateText());

        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;

        deviceId = SystemInfo.deviceUniqueIdentifier;
        DebugLog("Registration Device: " + deviceId);

        Chartboost.isInitialized();
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    private void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
    }

    /// <summary>
    /// Scrolls newUpdateTxt from x 1370 to x -1370 over five seconds, then starts itself again. The
    /// marquee therefore repeats about every 5.5 seconds for as long as the object stays active.
    /// iTween.Stop first clears any earlier tween on the text.
    /// </summary>
    public IEnumerator RotateText()
    {
        iTween.Stop(newUpdateTxt);
        yield return new WaitForSeconds(0.5f);
        newUpdateTxt.transform.localPosition = new Vector2(1370f, -30f);
        iTween.MoveTo(newUpdateTxt, iTween.Hash("x", -1370, "time", 5.0f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(5.0f);
        StartCoroutine(RotateText());
    }

    #region BUTTON CLICK MAIN MENU

    /// <summary>
    /// Reads both input fields and starts a mode-0 credential check only when neither field is
    /// empty. Otherwise it leaves the login form visible.
    /// </summary>
    public void LoginBtnClicked()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        username = usernameInputField.text;
        password = passwordInputField.text;
        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
        {
            StartCoroutine(WebServiceController.instance.WaitToCheckLoginCredentials(username, password, 0));
        }
        else
        {
            Debug.Log("Please Input All Details");
            loginInputFields.SetActive(true);
        }
    }

    /// <summary>
    /// Handle of the latest ShowLoading coroutine, so StopLoadingScreen can cancel it. Only the
    /// most recent handle is kept.
    /// </summary>
    private Coroutine loadingRoutine;

    /// <summary>
    /// Shows the loading overlay and hides it after seven seconds, so the overlay never stays up if
    /// no callback ends it.
    /// </summary>
    private IEnumerator ShowLoading()
    {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(7f);
        if (loadingScreen.activeInHierarchy)
        {
            loadingScreen.SetActive(false);
        }
    }

    /// <summary>
    /// Cancels the pending seven-second timeout, if any, and hides the overlay at once. Login, ad
    /// and spin paths all end here.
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

    public void CloseLoginPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        loginInputFields.SetActive(false);
    }

    #endregion BUTTON CLICK MAIN MENU

    /// <summary>
    /// Uses the stored "UserName" and "Password" preferences. With both present it checks
    /// credentials in mode 0. With only a username it checks in mode 1 with an empty password. With
    /// no username it makes no login attempt at all. In every case it then connects to Photon with
    /// game version "1" and automatic lobby joining.
    /// </summary>
    public void CheckLoginDetails()
    {
        if (PlayerPrefs.HasKey("UserName"))
        {
            username = PlayerPrefs.GetString("UserName", username);
        }
        else
        {
            username = string.Empty;
        }

        if (PlayerPrefs.HasKey("Password"))
        {
            password = PlayerPrefs.GetString("Password", password);
        }
        else
        {
            password = string.Empty;
        }

        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
        {
            Debug.Log("Get Login Details");
            StartCoroutine(WebServiceController.instance.WaitToCheckLoginCredentials(username, password, 0));
            loadingRoutine = StartCoroutine(ShowLoading());
        }
        else if (!string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password))
        {
            StartCoroutine(WebServiceController.instance.WaitToCheckLoginCredentials(username, string.Empty, 1));
            loadingRoutine = StartCoroutine(ShowLoading());
        }

        PhotonNetwork.ConnectUsingSettings("1");
        PhotonNetwork.autoJoinLobby = true;
    }

    /// <summary>
    /// Records the login, hides the loading overlay and the login and startup screens, and shows
    /// game selection. It then fills in the name and balance and starts three independent requests
    /// keyed by userDetails.id, whose answers can arrive in any order. CancelInvoke before
    /// InvokeRepeating ensures repeated logins keep only one balance poll, which first runs
    /// immediately and then every ten seconds.
    /// </summary>
    public void LoginSuccessful()
    {
        isLoggedIn = 1;

        PlayerPrefs.SetInt("LoggedIn", isLoggedIn);
        PlayerPrefs.Save();

        if (!playedOnce)
        {
            playedOnce = true;
        }

        StopLoadingScreen();

        loginInputFields.SetActive(false);
        startUpScreen.SetActive(false);
        playSelectionScreen.SetActive(true);
        commonUI.SetActive(true);

        GetProfilePic();

        balanceOfUser.text = string.Empty + userDetails.final_balance;
        nameOfUser.text = string.Empty + userDetails.user_name;

        string strURL = "http://casino-games.example/casino-game/ws/diamond-details.php?player_id=" + userDetails.id + "&flag=2&diamonds=5";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(strURL));

        // Registers this device using deviceId from OnEnable and whatever tokenID holds at this
        // moment.
        string strURL1 = "http://casino-games.example/casino-game/ws/reg-device.php?user_id=" + userDetails.id + "&device_id=" + deviceId + "&notif_id=" + tokenID + "&type=2&action=login";
        StartCoroutine(WebServiceController.instance.WaitToGetDeviceToken(strURL1));

        string strURL2 = "http://casino-games.example/casino-game/ws/notification-list.php?user_id=" + userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetListOfRequests(strURL2));

        CancelInvoke("CheckUserBalance");
        InvokeRepeating("CheckUserBalance", 0f, 10.0f);
    }

    /// <summary>
    /// Copies all four sign-up fields and submits them only when none is empty. The two passwords
    /// are not compared here; both are sent to the server.
    /// </summary>
    public void SignUpBtn()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);

        userNameS = usernameInput.text;
        emailIdS = emailIDInput.text;
        passwordS = passwordInput.text;
        reEnterPassS = reEnterPasswordInput.text;

        if (!string.IsNullOrEmpty(userNameS) && !string.IsNullOrEmpty(emailIdS) && !string.IsNullOrEmpty(passwordS) && !string.IsNullOrEmpty(reEnterPassS))
        {
            CheckSignUpDetails();
        }
        else
        {
            signUpScreen.SetActive(true);
        }
    }

    public void Logout()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        ShowPopUp.instance.ShowTwoButtonDialogue("Are you sure, you want to log out?", "Yes", "No", LogoutAccepted, ShowPopUp.instance.DisableScreen);
    }

    /// <summary>
    /// Stops balance polling first, so no poll fires after the user's data is cleared. DeleteAll
    /// removes every saved preference, including the credentials, so the next CheckLoginDetails
    /// makes no automatic login. It then restores the default picture, returns to the startup
    /// screen and logs out of Facebook.
    /// </summary>
    private void LogoutAccepted()
    {
        CancelInvoke("CheckUserBalance");
        usernameInputField.text = string.Empty;
        passwordInputField.text = string.Empty;
        userNameS = string.Empty;
        passwordS = string.Empty;

        PlayerPrefs.DeleteAll();
        profilePic.texture = defaultPlayerImage.texture;

        playSelectionScreen.SetActive(false);
        teenPattiScreen.SetActive(false);
        rummyScreen.SetActive(false);
        pokerScreen.SetActive(false);
        startUpScreen.SetActive(true);
        commonUI.SetActive(false);

        FB.LogOut();
    }

    #region SIGN UP CALLS

    public void CloseSignUpPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        signUpScreen.SetActive(false);
    }

    /// <summary>
    /// Escapes every user-entered field so characters such as '&amp;' cannot break the query. The
    /// fb value is 0 here, while UserCallBack's social sign-up sends 1.
    /// </summary>
    public void CheckSignUpDetails()
    {
        string strURL = "http://casino-games.example/casino-game/ws/register.php?user_name="
                        + Uri.EscapeDataString(userNameS) + "&email=" + Uri.EscapeDataString(emailIdS) + "&password="
                        + Uri.EscapeDataString(passwordS) + "&re_password=" + Uri.EscapeDataString(reEnterPassS) + "&fb=" + 0;

        StartCoroutine(WebServiceController.instance.WaitToCheckSignUpCredentials(strURL, string.Empty));
    }

    public void SignUpComplete()
    {
        signUpScreen.SetActive(false);
        startUpScreen.SetActive(false);
        playSelectionScreen.SetActive(true);
        commonUI.SetActive(true);
    }

    #endregion SIGN UP CALLS

    #region CHOOSE GAME TYPE

    public void AssignPlayerDetailText()
    {

    }

    /// <summary>
    /// gameNoSelected 1 means Teen Patti. AutoJoinRoom, AutoJoinPrivateRoom and DelayLoadScene all
    /// branch on this number, as 2 for Rummy and 3 for Poker.
    /// </summary>
    public void PlayTeenPatti()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        teenPattiScreen.SetActive(true);
        GLOBALS.gameNoSelected = 1;
    }

    public void PlayRummy()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        rummyScreen.SetActive(true);
        GLOBALS.gameNoSelected = 2;
    }

    public void PlayPoker()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        pokerScreen.SetActive(true);
        GLOBALS.gameNoSelected = 3;
    }

    /// <summary>
    /// Sets game number 4 and loads the Andar Bahar scene only when at least one diamond is held.
    /// Otherwise it offers the choice between closing the dialogue and watching a rewarded video.
    /// </summary>
    public void PlayAndarBahar()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        GLOBALS.gameNoSelected = 4;
        if (diamondsForAndarBahar > 0)
        {
            diamondsTxt.text = diamondsForAndarBahar.ToString();
            SceneManager.LoadScene("AndarBaharGame");
        }
        else
        {
            ShowPopUp.instance.ShowTwoButtonDialogue("You don't have enough Diamonds to play.\nPlease purchase more Diamonds or Watch Video to get it for Free..!!", "Okay", "Get It For Free", ShowPopUp.instance.DisableScreen, WatchVideoAds);
        }
    }

    public void BuyDiamonds()
    {
        ShowPopUp.instance.ShowTwoButtonDialogue("Purchase more Diamonds or Watch Video to get it for Free..!!", "Purchase", "Get It For Free", ShowDiamondPurchasePopUp, WatchVideoAds);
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
    /// Shows a cached rewarded video and covers the wait with the loading overlay. Any of the four
    /// Chartboost callbacks, or the seven-second timeout, removes the overlay.
    /// </summary>
    public void WatchVideoAds()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);

        loadingRoutine = StartCoroutine(ShowLoading());
    }

    public void BackToGameSelection()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        teenPattiScreen.SetActive(false);
        rummyScreen.SetActive(false);
        pokerScreen.SetActive(false);
        playSelectionScreen.SetActive(true);
    }

    /// <summary>
    /// Asks the server for a diamond update with flag 3, without waiting for the reply. diamondsTxt
    /// shows diamondsForAndarBahar as it stands when this handler runs.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));

        string strURL = "http://casino-games.example/casino-game/ws/diamond-details.php?player_id=" + userDetails.id + "&flag=3&diamonds=3";
        StartCoroutine(WebServiceController.instance.WaitToCheckDiamondsDetails(strURL));

        diamondsTxt.text = diamondsForAndarBahar.ToString();

        StopLoadingScreen();
    }

    /// <summary>
    /// Closes the overlay when no video could load, so the user is not left waiting for the full
    /// timeout.
    /// </summary>
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));

        StopLoadingScreen();
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        Debug.Log("didDismissRewardedVideo: " + location);

        StopLoadingScreen();
    }

    void didCloseRewardedVideo(CBLocation location)
    {
        Debug.Log("didCloseRewardedVideo: " + location);

        StopLoadingScreen();
    }

    #endregion CHOOSE GAME TYPE

    #region PLAY GAME BUTTONS

    public void PlayTeenPattiFree()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        Is3PattiPublic();
    }

    private void IsRoomPrivate()
    {
        Debug.Log("Is Private");
        isGamePrivate = true;
    }

    /// <summary>
    /// Marks the game as public and offers Free or Paid. Free opens the bet-range popup and Paid
    /// goes through the video-call timer check.
    /// </summary>
    private void Is3PattiPublic()
    {
        Debug.Log("Is Public");
        isGamePrivate = false;
        ShowPopUp.instance.ShowTwoButtonDialogue("Which type of room you want to play?", "Free", "Paid (Video Calling)", Is3PattiRoomFree, Is3PattiPaid);
    }

    /// <summary>
    /// Free games do not load a scene here. CreateTableOfRange continues once the user picks a bet
    /// range.
    /// </summary>
    private void Is3PattiRoomFree()
    {
        Debug.Log("Open Pop Up");
        SoundManager.instance.PlaySingle(buttonClickSound);
        isGameFree = true;
        OpenTablePopUp();
    }

    /// <summary>
    /// A timer below 1 opens the in-app purchase panel instead of a game. Otherwise the paid scene
    /// loads directly, with roomNameToBeJoined left as it already was.
    /// </summary>
    public void Is3PattiPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            SceneManager.LoadScene("3PattiGame");
        }
    }

    public void PlayRummyFree()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        IsRummyPublic();
    }

    /// <summary>
    /// Marks the game private and then takes the same paid route as the public Paid button.
    /// </summary>
    private void IsRummyPrivate()
    {
        isGamePrivate = true;
        IsRummyPaid();
    }

    private void IsRummyPublic()
    {
        isGamePrivate = false;
        ShowPopUp.instance.ShowTwoButtonDialogue("Which type of room you want to play?", "Free", "Paid (Video Calling)", IsRummyFree, IsRummyPaid);
    }

    private void IsRummyFree()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        isGameFree = true;
        OpenTablePopUp();
    }

    /// <summary>
    /// Rummy version of Is3PattiPaid, with the same timer rule.
    /// </summary>
    public void IsRummyPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            SceneManager.LoadScene("RummyGame");
        }
    }

    public void PlayPokerFree()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        IsPokerPublic();
    }

    /// <summary>
    /// Poker version of IsRummyPrivate.
    /// </summary>
    private void IsPokerPrivate()
    {
        isGamePrivate = true;
        IsPokerPaid();
    }

    private void IsPokerPublic()
    {
        isGamePrivate = false;
        ShowPopUp.instance.ShowTwoButtonDialogue("Which type of room you want to play?", "Free", "Paid (Video Calling)", IsPokerFree, IsPokerPaid);
    }

    private void IsPokerFree()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        isGameFree = true;
        OpenTablePopUp();
    }

    /// <summary>
    /// Poker version of Is3PattiPaid, with the same timer rule.
    /// </summary>
    public void IsPokerPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            SceneManager.LoadScene("PokerGame");
        }
    }

    #endregion PLAY GAME BUTTONS

    #region JOIN OR TO VIDEO CALLING

    /// <summary>
    /// Marks the game private before the one-button dialogue, whose only choice leads to the paid
    /// timer check.
    /// </summary>
    public void PlayTeenPattiPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        IsRoomPrivate();
        ShowPopUp.instance.ShowOneButtonDialogue("Which type of room you want to play?", "Paid (Video Calling)", Is3PattiPaid);
    }

    /// <summary>
    /// Lists free rooms. With isGameFree true, GetListOfGames keeps names that contain "TeenPatti"
    /// and do not contain "Paid".
    /// </summary>
    private void RoomName3PattiFree()
    {
        isGameFree = true;
        DelayedCheckRoomLength("TeenPatti");
    }

    /// <summary>
    /// Same timer rule as the paid buttons. The name filter "TeenPattiPaid" together with
    /// isGameFree false keeps only paid Teen Patti rooms.
    /// </summary>
    private void RoomName3PattiPaid()
    {
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            DelayedCheckRoomLength("TeenPattiPaid");
        }
    }

    public void PlayRummyPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        IsRoomPrivate();
        ShowPopUp.instance.ShowOneButtonDialogue("Which type of room you want to play?", "Paid (Video Calling)", IsRummyPaid);
    }

    private void RoomNameRummyFree()
    {
        isGameFree = true;
        DelayedCheckRoomLength("Rummy");
    }

    private void RoomNameRummyPaid()
    {
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            DelayedCheckRoomLength("RummyPaid");
        }
    }

    public void PlayPokerPaid()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        IsRoomPrivate();
        ShowPopUp.instance.ShowOneButtonDialogue("Which type of room you want to play?", "Paid (Video Calling)", IsPokerPaid);
    }

    private void RoomNamePokerFree()
    {
        isGameFree = true;
        DelayedCheckRoomLength("Poker");
    }

    private void RoomNamePokerPaid()
    {
        if (userDetails.timerForVideoCall < 1)
        {
            OpenCloseInAppPanel(true);
        }
        else
        {
            isGameFree = false;
            DelayedCheckRoomLength("PokerPaid");
        }
    }

    #endregion JOIN OR TO VIDEO CALLING

    /// <summary>
    /// Also plays the click sound, so every timer rejection above sounds like a button press.
    /// </summary>
    public void OpenCloseInAppPanel(bool value)
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        videoCallInAppPanel.SetActive(value);
    }

    /// <summary>
    /// Logs the game name and then lists matching rooms. GetListOfGames fetches the room list again
    /// itself.
    /// </summary>
    private void DelayedCheckRoomLength(string gameName)
    {
        Debug.Log(gameName);
        hostData = PhotonNetwork.GetRoomList();
        GetListOfGames(gameName);
    }

    #region PASSED FROM THE DOOR

    /// <summary>
    /// Builds one button per Photon room that passes two filters. First, a free search drops names
    /// containing "Paid" and a paid search keeps only those names. Second, the name must contain
    /// gameName. For example, a free search for "Rummy" lists "RummyPublic100_a" and skips
    /// "RummyPaid100_b". Because listedRoomCount is only reset by CloseRoomListPopUp, that popup
    /// has to be closed before the next listing, or the new rows stack below the old ones.
    /// </summary>
    public void GetListOfGames(string gameName)
    {
        hostData = PhotonNetwork.GetRoomList();
        Debug.Log(hostData.Length);

        int roomCount = hostData.Length;
        if (roomCount != 0)
        {
            for (int k = 0; k < roomCount; k++)
            {
                Debug.Log("is Game free: " + isGameFree + " name contains paid " + hostData[k].Name.Contains("Paid"));
                if (!isGameFree && !hostData[k].Name.Contains("Paid"))
                {
                    continue;
                }
                else if (isGameFree && hostData[k].Name.Contains("Paid"))
                {
                    continue;
                }
                else
                {
                    if (hostData[k].name.Contains(gameName))
                    {
                        listOfRoomsPopUp.SetActive(true);

                        Debug.Log("Rooms Available: " + k);
                        listedRoomCount += 1;
                        // Clears the vertical offsets of the scroll parent, keeping the horizontal
                        // ones, before each row is added.
                        groupScrollParent.GetComponent<RectTransform>().offsetMin = new Vector2(groupScrollParent.GetComponent<RectTransform>().offsetMin.x, 0);
                        groupScrollParent.GetComponent<RectTransform>().offsetMax = new Vector2(groupScrollParent.GetComponent<RectTransform>().offsetMax.x, 0);
                        GameObject go = Instantiate(roomNamePrefab) as GameObject;
                        go.GetComponent<RectTransform>().SetParent(groupScrollParent);
                        go.transform.GetChild(0).GetComponent<Text>().text = hostData[k].name;
                        string textName = go.transform.GetChild(0).GetComponent<Text>().text;
                        // Rows go down 100 units per listed room, so the first sits at y -100 and
                        // the third at y -300.
                        go.GetComponent<RectTransform>().anchoredPosition = new Vector3(40f, -100 * listedRoomCount, 0f);
                        go.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                        // textName is declared inside the loop, so each button's listener joins
                        // its own room rather than the last one listed.
                        go.GetComponent<Button>().onClick.AddListener(() => { GetRoomName(textName); });
                    }
                }
            }
            // Reports an empty result when rooms exist but none passes the filters. The else
            // branch covers an empty room list.
            if (listedRoomCount == 0)
                ShowPopUp.instance.ShowOneButtonDialogue("No rooms available, try creating one..!", "Ok", null);
        }
        else
        {
            ShowPopUp.instance.ShowOneButtonDialogue("No rooms available, try creating one..!", "Ok", null);
        }
    }

    /// <summary>
    /// Stores the chosen room and loads the scene of the first game name found in it, testing
    /// TeenPatti, then Rummy, then Poker. A name containing none of these loads nothing, but
    /// roomNameToBeJoined is still overwritten.
    /// </summary>
    public void GetRoomName(string roomName)
    {
        roomNameToBeJoined = roomName;
        if (roomName.Contains("TeenPatti"))
        {
            SceneManager.LoadScene("3PattiGame");
        }
        else if (roomName.Contains("Rummy"))
        {
            SceneManager.LoadScene("RummyGame");
        }
        else if (roomName.Contains("Poker"))
        {
            SceneManager.LoadScene("PokerGame");
        }
    }

    /// <summary>
    /// Hides the list and resets the row counter. Destroy takes effect at the end of the frame, so
    /// childCount does not shrink during the loop and every row is removed.
    /// </summary>
    public void CloseRoomListPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        listOfRoomsPopUp.SetActive(false);
        listedRoomCount = 0;
        for (int i = 0; i < groupScrollParent.transform.childCount; i++)
        {
            Destroy(groupScrollParent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Looks for a room whose name contains the game prefix, then Public or Paid depending on
    /// isGameFree, then the bet limit and an underscore. The underscore stops a limit of 50 from
    /// matching "TeenPattiPublic500_". SceneManager.LoadScene takes effect on the next frame, so
    /// the loop keeps running and the last matching room's name is the one stored. When nothing
    /// matches, this method does nothing.
    /// </summary>
    public void AutoJoinRoom()
    {
        hostData = PhotonNetwork.GetRoomList();
        Debug.Log(hostData.Length);
        int roomCount = hostData.Length;
        if (roomCount != 0)
        {
            for (int k = 0; k < roomCount; k++)
            {
                if (GLOBALS.gameNoSelected == 1)
                {
                    if ((hostData[k].name.Contains("TeenPattiPublic" + maxBetLimitInt + "_") && isGameFree) || (hostData[k].name.Contains("TeenPattiPaid" + maxBetLimitInt + "_") && !isGameFree))
                    {
                        Debug.Log("Match found for Teen Patti");
                        roomNameToBeJoined = hostData[k].name;
                        SceneManager.LoadScene("3PattiGame");
                    }
                }
                else
                if (GLOBALS.gameNoSelected == 2)
                {
                    if ((hostData[k].name.Contains("RummyPublic" + maxBetLimitInt + "_") && isGameFree) || (hostData[k].name.Contains("RummyPaid" + maxBetLimitInt + "_") && !isGameFree))
                    {
                        Debug.Log("Match found for Rummy");
                        roomNameToBeJoined = hostData[k].name;
                        SceneManager.LoadScene("RummyGame");
                    }
                }
                else
                if (GLOBALS.gameNoSelected == 3)
                {
                    if ((hostData[k].name.Contains("PokerPublic" + maxBetLimitInt + "_") && isGameFree) || (hostData[k].name.Contains("PokerPaid" + maxBetLimitInt + "_") && !isGameFree))
                    {
                        Debug.Log("Match found for Poker");
                        roomNameToBeJoined = hostData[k].name;
                        SceneManager.LoadScene("PokerGame");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the selected game's scene only when the name equals that game's private room name and
    /// isGameFree is true, and stores the name as the room to join.
    /// </summary>
    public void AutoJoinPrivateRoom(string RoomName = "TeenPattiPrivate")
    {
        RoomName = "TeenPattiPrivate";
        if (GLOBALS.gameNoSelected == 1)
        {
            if (RoomName == "TeenPattiPrivate" && isGameFree)
            {
                Debug.Log("Match found for Teen Patti Private");
                roomNameToBeJoined = RoomName;
                SceneManager.LoadScene("3PattiGame");
            }
        }
        else
        if (GLOBALS.gameNoSelected == 2)
        {
            if (RoomName == "RummyPrivate" && isGameFree)
            {
                Debug.Log("Match found for Rummy Private");
                roomNameToBeJoined = RoomName;
                SceneManager.LoadScene("RummyGame");
            }
        }
        else
        if (GLOBALS.gameNoSelected == 3)
        {
            if (RoomName == "PokerPrivate" && isGameFree)
            {
                Debug.Log("Match found for Poker Private");
                roomNameToBeJoined = RoomName;
                SceneManager.LoadScene("PokerGame");
            }
        }
    }

    #endregion PASSED FROM THE DOOR

    #region REFERENCE FROM THE DOOR

    /// <summary>
    /// Asks the server whether a spin is allowed and then reads canSpin after a fixed two seconds,
    /// without waiting for the reply itself. The loading overlay covers that wait.
    /// </summary>
    public void SpinTheWheel()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        string strURl = "http://casino-games.example/casino-game/ws/time-spin.php?player_id=" + userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToCheck24Hours(strURl));
        loadingRoutine = StartCoroutine(ShowLoading());

        Invoke("CheckResult", 2f);
    }

    /// <summary>
    /// Hides the overlay and opens the wheel or shows the once-per-24-hours message, depending on
    /// canSpin at that moment.
    /// </summary>
    private void CheckResult()
    {
        StopLoadingScreen();
        if (canSpin)
        {
            spinWheelGO.SetActive(true);
        }
        else
        {
            ShowPopUp.instance.ShowOneButtonDialogue("You get only one spin per 24 hours..! Try after 24 hours..!", "Ok", null);
        }
    }

    public void CloseWheelGO()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        spinWheelGO.SetActive(false);
    }

    #endregion REFERENCE FROM THE DOOR

    #region FYSBOOK CONFIG

    /// <summary>
    /// Requests profile, email and friends-list read permissions. AuthCallback handles the result.
    /// </summary>
    public void FBLogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");

        permissions.Add("user_friends");

        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }

    /// <summary>
    /// On a successful login it asks the Graph API for id, names and email, which UserCallBack
    /// receives. It also requests the friends list using the current userDetails.id and shows the
    /// loading overlay. A cancelled or failed login only writes a log line.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;

            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
            }
            FB.API("me?fields=id,first_name,last_name,email", HttpMethod.GET, UserCallBack);
            GetFriendsListDetail();
            loadingRoutine = StartCoroutine(ShowLoading());
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Reports activation to Facebook whenever the app returns to the foreground. If the SDK is not
    /// yet initialized, it initializes it first and activates in the init callback.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            // app resume
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
        }
    }

    /// <summary>
    /// Reads data.url from a Graph picture result and downloads it into profilePic. It does nothing
    /// when the result has an error or was cancelled.
    /// </summary>
    private void ProfilePhotoCallback(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            IDictionary data = result.ResultDictionary["data"] as IDictionary;
            string url = data["url"] as string;

            StartCoroutine(fetchProfilePic(url));
        }
    }

    /// <summary>
    /// Waits for the download to finish and then assigns the resulting texture to profilePic.
    /// </summary>
    private IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        profilePic.texture = www.texture;
    }

    /// <summary>
    /// Parses the result's text as JSON and copies the id, names and email. A missing email is
    /// replaced with an address built from fbId, so registration always has an email. The sign-up
    /// query uses the first and last names joined with no space, empty passwords and fb=1. The
    /// picture URL is escaped in full so it travels as a single parameter value.
    /// </summary>
    private void UserCallBack(IGraphResult result)
    {
        get_data = result.ToString();
        JSONNode data = JSONNode.Parse(get_data);
        fbFirstName = data["first_name"].AsString;
        fbLastName = data["last_name"].AsString;
        fbEmail = data["email"].AsString;
        fbId = data["id"].AsString;

        if (fbEmail == null || fbEmail == string.Empty)
        {
            fbEmail = fbId + "@fb.com";
        }
        else
        {
        }

        fbProfilePic = WWW.EscapeURL("https://graph.facebook.com/" + fbId + "/picture?type=large");

        print("photossss" + fbProfilePic);
        fbSignUp = "http://casino-games.example/casino-game/ws/register.php?user_name="
                        + Uri.EscapeDataString(fbFirstName + fbLastName) + "&email=" + Uri.EscapeDataString(fbEmail) + "&password=" + "&re_password=" +
                        "&fb=" + 1 + "&profile_picture=" + fbProfilePic;

        // Passes both the email and the prepared sign-up query. The registration check can then
        // decide whether to sign up or log in.
        CheckWhetherIDRegistered(fbEmail, fbSignUp);
        Debug.Log("FB ID From FB:" + fbId);
        Debug.Log("Email ID From FB:" + fbEmail);
        Debug.Log("First Name From FB:" + fbFirstName);
        Debug.Log("Last Name From FB:" + fbLastName);
    }

    /// <summary>
    /// Builds a status message that is never printed, then activates the app with Facebook.
    /// </summary>
    private void OnInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        FB.ActivateApp();
        if (AccessToken.CurrentAccessToken != null)
        {
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    #endregion FYSBOOK CONFIG

    /// <summary>
    /// Downloads the stored profile picture only when the user is logged in to Facebook and
    /// userDetails has a picture URL.
    /// </summary>
    private void GetProfilePic()
    {
        if (FB.IsLoggedIn)
        {
            if (userDetails.profile_picture != null)
            {
                StartCoroutine(fetchProfilePic(userDetails.profile_picture));
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    private void CheckWhetherIDRegistered(string emailID, string socialSignUp)
    {
        string strURL = "http://casino-games.example/casino-game/ws/users-list.php";
        StartCoroutine(WebServiceController.instance.WaitToCheckIfIDIsRegistered(strURL, emailID, socialSignUp));
    }

    public void CloseTablePopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        valueOfTablePopUp.SetActive(false);
    }

    public void OpenTablePopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        valueOfTablePopUp.SetActive(true);
    }

    /// <summary>
    /// Requires a balance of at least 15 times the chosen maximum bet. For example, a 100 limit
    /// needs 1,500 chips, and a balance of 1,499 is refused. It then tries to join a matching room.
    /// DelayLoadScene is scheduled for two seconds later, if this object still exists, so a game
    /// scene loads even when no room matched.
    /// </summary>
    public void CreateTableOfRange(int maxBetLimit)
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        if (userDetails.final_balance < (maxBetLimit * 15))
        {
            ShowPopUp.instance.ShowOneButtonDialogue("You don't have enough chips to create this room.\nPlease buy some or create lower ranged room..!", "Ok", null);
        }
        else
        {
            maxBetLimitInt = maxBetLimit;

            hostData = PhotonNetwork.GetRoomList();
            if (isGamePrivate)
            {
                AutoJoinPrivateRoom("TeenPattiPrivate");
            }
            else
            {
                AutoJoinRoom();
            }
            Invoke("DelayLoadScene", 2f);
        }
    }

    /// <summary>
    /// Only game numbers 1 to 3 load a scene. Andar Bahar's 4, or any other value, leaves the menu
    /// in place.
    /// </summary>
    private void DelayLoadScene()
    {
        if (GLOBALS.gameNoSelected == 1)
        {
            SceneManager.LoadScene("3PattiGame");
        }
        else if (GLOBALS.gameNoSelected == 2)
        {
            SceneManager.LoadScene("RummyGame");
        }
        else if (GLOBALS.gameNoSelected == 3)
        {
            SceneManager.LoadScene("PokerGame");
        }
    }

    public void FBShare()
    {
        ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.example.kingofcasino"));
    }

    /// <summary>
    /// Posts a feed share of the given link with a fixed title, caption and description and no
    /// callback.
    /// </summary>
    public void ShareLink(Uri uri)
    {
        FB.FeedShare(
            null,
            uri,
            "King Of Casino",
            "This is Best Casino Game. You Can Download From this PlayStore Link",
            "In Our Game There Are Three Games ,Teen Patti ,Rummy ,Poker",
            null,
            null,
            null
        );
    }

    public void HandleResult(IAppInviteResult result)
    {
    }

    #region Friends Lobby

    #region CHIPS TRANSFER

    /// <summary>
    /// Sends only when the amount is at least 1 and strictly below the balance. With a balance of
    /// 1,000, 999 chips can be sent but 1,000 cannot. The local balance is reduced and shown before
    /// the two server updates are made. Both updates use the same endpoint: one for the user's own
    /// id with result 0, and one for idSelectedToTransfer with result 1 and the extra false
    /// argument.
    /// </summary>
    public void TransferChips()
    {
        if (chipsSelectedToTransfer < 1)
        {
            return;
        }
        else
        {
            if (chipsSelectedToTransfer < userDetails.final_balance)
            {
                print("int");

                userDetails.final_balance -= chipsSelectedToTransfer;

                string strURL = "http://casino-games.example/casino-game/ws/update-final-balance.php?player_id=" + userDetails.id + "&get_set=1&result=" + 0 + "&balance=" + chipsSelectedToTransfer;
                StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(strURL));

                string strURL1 = "http://casino-games.example/casino-game/ws/update-final-balance.php?player_id=" + idSelectedToTransfer + "&get_set=1&result=" + 1 + "&balance=" + chipsSelectedToTransfer;
                StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(strURL1, false));

                FriendsDetailManager.instance.OpenCloseTransfarPanel(false);
                balanceOfUser.text = string.Empty + userDetails.final_balance;
            }
            else
            {
                FriendsDetailManager.instance.OpenCloseTransfarPanel(false);
                ShowPopUp.instance.ShowOneButtonDialogue("No More Chips Available, Try Next Time..!", "Ok", null);
            }
        }
    }

    #endregion CHIPS TRANSFER

    #region FRIENDS DETAIL

    public void GetFriendsListDetail()
    {
        string strURL = "http://casino-games.example/casino-game/ws/friend-list.php?player_id=" + userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendsDetails(strURL));
    }

    /// <summary>
    /// TryParse writes 0 when the text is not a number, so TransferChips then returns without doing
    /// anything.
    /// </summary>
    public void OnValueChangeChipsInput()
    {
        long.TryParse(chipsInputBox.text, out chipsSelectedToTransfer);
    }

    #endregion FRIENDS DETAIL

    #endregion Friends Lobby

    public void SoundOnOff(Text texts)
    {
        SoundManager.instance.SoundOnOff(texts);
    }

    public void UploadPlayerImage()
    {

    }

    /// <summary>
    /// A read-only balance query, with get_set 0 and zero amounts, called every ten seconds after
    /// login.
    /// </summary>
    public void CheckUserBalance()
    {
        string strURL = "http://casino-games.example/casino-game/ws/update-final-balance.php?player_id=" + userDetails.id + "&get_set=0&result=0&balance=0";
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(strURL));
    }

    #region IN APP PURCHASE

    public void BuyChips(bool value)
    {
        purchaseCoinPanel.gameObject.SetActive(value);
    }

    #endregion IN APP PURCHASE

    public void OpenRequestRecievedPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        requestRecievedPopUp.SetActive(true);
    }

    public void CloseRequestRecievedPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        requestRecievedPopUp.SetActive(false);
    }

    /// <summary>
    /// Builds the share text with the user's referral code and copies it through both TextEditor
    /// and UniClipboard. It then shows the same code in a dialogue.
    /// </summary>
    public void CopyLinkToClipboard()
    {
        TextEditor textEditor = new TextEditor();

        string textToCopy = "Download the game King Of Casino: https://play.google.com/store/apps/details?id=com.example.kingofcasino" + "\n\nAnd earn 1,00,000 Bonus Chips by entering this referral code: " + userDetails.ref_Code;

        textEditor.text = textToCopy;
        textEditor.SelectAll();
        textEditor.Copy();

        UniClipboard.SetText(textToCopy);
        ShowPopUp.instance.ShowOneButtonDialogue("\nGame Link copied to Clipboard..!\n\nNow you can share it with your friends on Whatsapp and Facebook..!\n\nYour referral code is: " + userDetails.ref_Code, "Okay", null);
    }

    /// <summary>
    /// Caches the input text. EnterRefCode sends this cached value, not the field's current text.
    /// </summary>
    public void RefCodeEntered()
    {
        refCodeEntered = refCodeText.text;
    }

    /// <summary>
    /// Submits the cached referral code for the current user and shows the loading overlay while
    /// the request runs.
    /// </summary>
    public void EnterRefCode()
    {
        string strURL = "http://casino-games.example/casino-game/ws/add_reward_balance.php?ref_code=" + refCodeEntered + "&user_id=" + userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetReferralCode(strURL));
        loadingRoutine = StartCoroutine(ShowLoading());
    }

    public void CloseRefCodePopUp()
    {
        refCodePopUp.SetActive(false);
    }
}
