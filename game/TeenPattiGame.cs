/*
 * Runs one client's side of a five-seat Teen Patti table over Photon. Per-seat state lives in
 * arrays indexed by seat 0 to 4, and every change is mirrored to all clients through the PunRPC
 * methods. Enabling the component connects to Photon and joins or creates a room. A chain of
 * delayed Invoke calls then picks a seat, exchanges player details, collects the boot, deals,
 * shares the card values and starts the turn timer. Blind, chaal, pack, side show and show change
 * the pot locally, post balance updates to a web service and pass the turn by RPC. The winner's
 * client then restarts the round for everyone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TeenPattiGame : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable so other scripts can reach the active table through it.
    /// </summary>
    public static TeenPattiGame instance;
    /// <summary>
    /// Copied from the Photon player in OnConnectedToMaster.
    /// </summary>
    public string UserId;
    public string previousRoom = null;


    public Text nameOfPlayer, balanceOfPlayer;

    /// <summary>
    /// Occupied seat numbers (0 to 4) in the order they were reported. SeatsAlreadyTaken and
    /// SeatNoAssigned fill it and RemovePlayerIndex trims it. Its Count serves as the player count
    /// in most of the game logic.
    /// </summary>
    public List<int> seatsForPlayer;
    /// <summary>
    /// This client's table seat, 0 to 4. It is the same number on every client, unlike the local
    /// display slots the UI arrays use.
    /// </summary>
    public int seatForThisPlayer = new int();
    /// <summary>
    /// Four opponent display slots. playerDetailObj[slot] shows a seated opponent and
    /// inviteFriendObj[slot] shows the invite for an empty seat. Slot numbers come from the mapping
    /// in GetUserFourPlayerIndex.
    /// </summary>
    public GameObject[] inviteFriendObj, playerDetailObj;

    public bool isSeatAssigned, isGameRunning;

    /// <summary>
    /// Stake for this client's next blind or chaal. It starts at maxBetLimitInt / 5, or 100000 when
    /// no limit is set, so a limit of 5000 gives 1000.
    /// </summary>
    public long betAmount = new long();
    /// <summary>
    /// Pot total. It starts at 50 per occupied seat after the boot, grows with each bet and is
    /// shared through UpdatePotAmountAndBetAmount.
    /// </summary>
    public long totalPotValue = new long();
    /// <summary>
    /// Floor for the bet controls: IncreaseBet doubles from it and DecreaseBet will not halve below
    /// it.
    /// </summary>
    public long lastBetValue = new long();

    public Text betAmountTxt;
    public int playersJoined = new int();
    public Image timerFiller;
    /// <summary>
    /// Seconds elapsed in the current turn, advanced in LateUpdate while startTimer is set.
    /// </summary>
    private float timer;
    public bool startTimer, timeOver;

    public GameObject timerImage;

    public SpritesForCards[] spritesForCards;
    public Text potAmountTxt;

    public GameObject[] bootTexts;

    public GameObject seeCards, chaalBtn, blindBtn, sideShowBtn, showBtn;

    /// <summary>
    /// Indexed by seat 0 to 4. Set through the IsPacked RPC and cleared in RestartGame.
    /// </summary>
    public bool[] isPacked;
    /// <summary>
    /// Indexed by seat 0 to 4. Set through CardsSeenByUsers and cleared in RestartGame.
    /// </summary>
    public bool[] cardsSeen;

    public bool isMyTurn = new bool();
    public GameObject betUiGO;
    /// <summary>
    /// Seats that have packed this round, each listed once. Compared with seatsForPlayer.Count to
    /// find the last player standing.
    /// </summary>
    public List<int> playersPacked;
    /// <summary>
    /// Seat number of the round's winner, set by CheckIfOnlyOnePlayerLeft or WinnerForThisGameIs.
    /// </summary>
    public int winnerForGameIs = new int();

    public Text[] namesOfPlayersJoinedTxt;
    public List<UnityEngine.UI.Image> rightSign = new List<UnityEngine.UI.Image>();
    /// <summary>
    /// Parallel per-seat arrays indexed by seat 0 to 4. SendNames, SendIds, SendBalence and
    /// SendProfileLink fill them, and RemovePlayerIndex empties an entry.
    /// </summary>
    public string[] namesOfPlayersJoined,
        idOfPlayersJoined,
        finalBalenceOfPlayersJoined,
        profilePicLink;

    public RawImage[] profileImgsList, profilePicInfoPopUp;
    public GameObject[] infoPopUpList;
    public List<UnityEngine.UI.Image> winAnimationList = new List<UnityEngine.UI.Image>();

    public GameObject requestPopUp;
    public Text description;

    public Sprite deckBG;

    public bool isPlayedOnce;

    public GameObject settingPopUp, acceptDeclineSideShowPopUp, videoCallGO, videoCallInAppPanel, CoinPopUp;

    public AudioClip buttonClickSound,
        packBtnSound,
        increaseBetAmountSound,
        decreaseBetAmountSound,
        chaalBtnSound,
        blindBtnSound,
        showBtnSound,
        sideShowBtnSound;
    public GameObject loadingScreen;
    public Text roomNameTxt;
    public string createdRoomName;
    /// <summary>
    /// turnOfPlayerToStart is the seat that opens the round. Its client also deals the cards and
    /// broadcasts their values.
    /// </summary>
    public int turnOfPlayerToStart = new int(), potLimitAmount;

    /// <summary>
    /// Numeric id of the player whose friend request is shown, parsed in SendRequestPopUp and sent
    /// by AcceptFriendRequest or RejectFriendRequest.
    /// </summary>
    int playerWhoSentReq = new int();

    public Sprite defaultPlayerImage;

    public GameObject friendsListInviteObj;
    /// <summary>
    /// playerTurnInGame is the seat whose turn it is now, advanced by DecideNextPlayerTurn and set
    /// on all clients by TellUsersNextPlayer.
    /// </summary>
    public int inviteSenderID, inviteRecieverID, playerTurnInGame = new int();

    /// <summary>
    /// True when this client created the room rather than joining a named one. It shortens the
    /// seating delays and lets this client broadcast its max bet limit.
    /// </summary>
    public bool createdNewRoom;
    /// <summary>
    /// Set when the user's id is already present in idOfPlayersJoined, so the earlier seat is
    /// reused.
    /// </summary>
    bool checkIfWasPlaying;
    /// <summary>
    /// Set once a MaxBetLimit RPC has arrived. From then on this client also rebroadcasts the limit
    /// to newcomers.
    /// </summary>
    bool isMaxLimitGotFromOthers;

    /// <summary>
    /// Sent as 1 in GameRunningOrNot; receivers act only on that value.
    /// </summary>
    int gameRunningInt;

    /// <summary>
    /// Other occupied seats as table seat numbers, excluding this player's, each added once. Layout
    /// code reads its first seatsForPlayer.Count - 1 entries.
    /// </summary>
    public List<int> tableSeatToBeShown;
    /// <summary>
    /// Scratch result shared by the seat-to-slot mapping methods. Each call overwrites it, and a
    /// seat that matches no branch leaves the previous value in place.
    /// </summary>
    int slotOfSeat = new int();
    /// <summary>
    /// Opponent seat chosen by Show and WinnerForThisGameIs: the last unpacked other seat in
    /// seatsForPlayer.
    /// </summary>
    int otherPlayerShowAgainst = new int();

    /// <summary>
    /// Partner for a side show. On the requester it is the seat being asked; on the target it is
    /// the requester's seat.
    /// </summary>
    public int seatToBeSideShownWith = new int();
    public bool isAskedForSideShow;

    /// <summary>
    /// Requester and target seats from the latest SideShowApproveDecline RPC, stored on every
    /// client. AcceptSideShow compares them in this order.
    /// </summary>
    int sideShowRequesterSeat, sideShowTargetSeat;

    /// <summary>
    /// Card codes of this player's hand, read from Logic3Patti in SeeCards.
    /// </summary>
    int card1ForMainPlayer = new int();
    int card2ForMainPlayer = new int();
    int card3ForMainPlayer = new int();

    /// <summary>
    /// Debounce flag for Chaal and Blind, cleared by ClickedOnceOff 0.5 seconds after a click.
    /// </summary>
    bool clickedOnce;

    public GameObject[] cardsForMainPlayer, cardsForPlayer1, cardsForPlayer2, cardsForPlayer3, cardsForPlayer4;

    /// <summary>
    /// Counts wraps from seat 4 to seat 0 during one DecideNextPlayerTurn search. More than 10
    /// wraps stop the search.
    /// </summary>
    int turnWrapCount;

    /// <summary>
    /// Walk position used by SetUIOnOffForPlayers to find the occupied seat below this one.
    /// </summary>
    int previousPlayer = new int();

    /// <summary>
    /// Seconds since a side-show request reached this client. LateUpdate auto-accepts after 30.
    /// </summary>
    float sideShowTimer;


    /// <summary>
    /// Resets the stored LastTurn to 0 at start. The starting-seat rotation then begins after seat
    /// 0 unless another client supplies a turn.
    /// </summary>
    void Awake()
    {
        PhotonNetwork.autoJoinLobby = true;
        PlayerPrefs.SetInt("LastTurn", 0);
    }

    /// <summary>
    /// Fills the local name and balance, derives the starting bet, starts connecting and begins
    /// polling the balance every 10 seconds. Both branches call ConnectUsingSettings and then reach
    /// OnJoinedLobby: directly when already connected, after 1 second otherwise.
    /// </summary>
    private void OnEnable()
    {
        description.text = "Joining..";
        instance = this;
        chaalBtn.SetActive(false);
        nameOfPlayer.text = LoginScreenScript.userDetails.user_name;
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
        if (LoginScreenScript.maxBetLimitInt == 0)
        {
            betAmount = 100000;
        }
        else
        {
            // Integer division: a limit of 5000 gives 1000, and a limit of 12 gives 2.
            betAmount = LoginScreenScript.maxBetLimitInt / 5;
        }
        betAmountTxt.text = betAmount.ToString();
        lastBetValue = betAmount;
        if (PhotonNetwork.connected)
        {
			Debug.Log("Is Connected and join new lobby");
            PhotonNetwork.ConnectUsingSettings("1");
            PhotonNetwork.autoJoinLobby = true;
            OnJoinedLobby();
        }
        else
        {
			Debug.Log("Is Not Connected and join new lobby in 1 sec");
            PhotonNetwork.Disconnect();
            PhotonNetwork.ConnectUsingSettings("1");
            PhotonNetwork.autoJoinLobby = true;
            Invoke("OnJoinedLobby", 1f);
        }
        GetProfilePic();
        // Cancelling first stops a re-enabled component from running two polling loops.
        CancelInvoke("CheckUserBalance");
        InvokeRepeating("CheckUserBalance", 0f, 10f);
    }

    /// <summary>
    /// Acts as a connection poll, reached from OnEnable as well as by name. Once connected it moves
    /// on to OnConnectedToMaster. Otherwise it disconnects, reconnects and calls itself again 1
    /// second later, repeating until a connection is reported.
    /// </summary>
    public void OnJoinedLobby()
    {
        if (PhotonNetwork.connected)
        {
            Debug.Log("On joined lobby");
            OnConnectedToMaster();
        }
        else
        {
            PhotonNetwork.Disconnect();
            PhotonNetwork.ConnectUsingSettings("1");
            Invoke("OnJoinedLobby", 1f);
        }
    }

    /// <summary>
    /// Joins the room named in roomNameToBeJoined when one is set, otherwise creates a room. A name
    /// is a prefix, the max bet limit and a random 0 to 4999, e.g. a free public table with a 5000
    /// limit as TeenPattiPublic5000_1234. Free games use the Private or Public prefix and paid
    /// games Private or Paid. Paid games also open the video-call panel and start its timer. Rooms
    /// hold at most 5 players, and PlayerTtl keeps a dropped player's place for 5000 ms.
    /// </summary>
    public void OnConnectedToMaster()
    {
        UserId = PhotonNetwork.player.UserId;
        if (PhotonNetwork.connected)
        {
            if (!string.IsNullOrEmpty(LoginScreenScript.roomNameToBeJoined))
            {
                PhotonNetwork.JoinRoom(LoginScreenScript.roomNameToBeJoined);
            }
            else
            {
                createdNewRoom = true;
				Debug.Log("Created New Room");
                if (LoginScreenScript.isGameFree)
                {
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int randNum = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        // The label in OnJoinedRoom shows this name, so it is built from the same
                        // parts passed to CreateRoom.
                        createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                    }
                    else
                    {
                        int randNum = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                    }
                }
                else
                {
                    videoCallGO.SetActive(true);
                    videoCallGO.transform.parent.gameObject.SetActive(true);
                    TimerUtility.instance.StartTimerForVideoCall();
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int randNum = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                    }
                    else
                    {
                        int randNum = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                    }          
                }
            }
        }
    }

    /// <summary>
    /// Creates a room with the same naming and options as OnConnectedToMaster. Unlike that method,
    /// it does not open the video-call panel for paid games.
    /// </summary>
    public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        createdNewRoom = true;
		Debug.Log("Created New Room");
        if (LoginScreenScript.isGameFree)
        {
            if (LoginScreenScript.isGamePrivate)
            {
                int randNum = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
            }
            else
            {
                int randNum = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
            }
        }
        else
        {
            if (LoginScreenScript.isGamePrivate)
            {
                int randNum = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
            }
            else
            {
                int randNum = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
            }
        }

    }

    /// <summary>
    /// Only rooms whose name contains TeenPatti are played. After joining one, this client asks
    /// everyone whether a game is running and what the last turn was. It then seats itself after 3
    /// seconds when it joined an existing room, or after 1 second when it created the room. Joining
    /// any other room creates a new TeenPatti room instead.
    /// </summary>
    public void OnJoinedRoom()
    {
        string roomName = PhotonNetwork.room.Name;
        // With the key deleted, GetInt returns 0 until setCurrentTurn or DecidePlayerToStartWith
        // stores a value. checkTurnInGame treats 0 as nothing to share.
        PlayerPrefs.DeleteKey("LastTurn");
		Debug.Log("Room Name: " + roomName);

        if (roomName.Contains("TeenPatti"))
        {
            GetComponent<PhotonView>().RPC("CheckIfGameIsRunning", PhotonTargets.All);
            GetComponent<PhotonView>().RPC("checkTurnInGame", PhotonTargets.All);
            if (!createdNewRoom)
            {
                createdRoomName = LoginScreenScript.roomNameToBeJoined;
                roomNameTxt.text = "Room Name: " + LoginScreenScript.roomNameToBeJoined;
                Invoke("DelayedSeatJoining", 3f);
            }
            else
            {
                roomNameTxt.text = "Room Name: " + createdRoomName;
                Invoke("DelayedSeatJoining", 1f);
            }
        }
        else
        {
            if (LoginScreenScript.isGameFree)
            {
                if (LoginScreenScript.isGamePrivate)
                {
                    int randNum = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                }
                else
                {
                    int randNum = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "TeenPattiPublic" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                }
            }
            else
            {
                if (LoginScreenScript.isGamePrivate)
                {
                    int randNum = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "TeenPattiPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                }
                else
                {
                    int randNum = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "TeenPattiPaid" + LoginScreenScript.maxBetLimitInt + "_" + randNum;
                }
            }
        }
    }

    /// <summary>
    /// Continues seating after the join delay. A running game only produces a waiting notice, and
    /// the client still takes a seat. A joiner counts itself and first checks whether it was
    /// already seated. A creator picks a seat at 0.5 s and, at 1.5 s, asks all clients to report
    /// their seats and the bet limit.
    /// </summary>
    void DelayedSeatJoining()
    {
        if (isGameRunning)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Waiting for game to complete and new game to start..!", "Okay", ShowPopUp.instance.DisableScreen);
        }
        if (!createdNewRoom)
        {
            Debug.Log("&&&&&&& Total Seat of player &&&&&&&& " + seatsForPlayer.Count);
            playersJoined++;
            Logic3Patti.noOfPlayersConnected++;
        }
        description.text = "Room Joined..";
        if (createdNewRoom)
        {
			Debug.Log("Invoke  SeatNoAssigned & DelaySeatAssignedCall");
            Invoke("SeatNoAssigned", 0.5f);
            Invoke("DelaySeatAssignedCall", 1.5f);
        }
        else
        {
            Invoke("DelayCheckIfWasAlreadyPlaying", 0.6f);
        }
    }

    /// <summary>
    /// Looks for this user's id among the five seats' ids received so far. A match restores that
    /// seat without drawing a new one. Without a match, seat reports are requested at 1 s and the
    /// random pick waits until 3 s, giving the reports time to fill seatsForPlayer before the draw.
    /// </summary>
    void DelayCheckIfWasAlreadyPlaying()
    {
        for (int i = 0; i < 5; i++)
        {
            if (idOfPlayersJoined[i] == LoginScreenScript.userDetails.id)
            {
				Debug.Log("Player was already playing and assign the same seat to this");
                checkIfWasPlaying = true;
                seatForThisPlayer = i;
                isSeatAssigned = true;
            }
        }
        if (!checkIfWasPlaying)
        {
            Invoke("DelaySeatAssignedCall", 1f);
            Invoke("SeatNoAssigned", 3f);
        }
    }

    /// <summary>
    /// Broadcasts CheckIfSeatAssigned to every client, this one included.
    /// </summary>
    void DelaySeatAssignedCall()
    {
        GetComponent<PhotonView>().RPC("CheckIfSeatAssigned", PhotonTargets.All);
    }

    /// <summary>
    /// Runs on every client. Seated clients re-announce their seat. The creator, or any client that
    /// has already adopted a limit, re-announces the max bet limit. A newcomer that missed the
    /// earlier RPCs therefore still receives both.
    /// </summary>
    [PunRPC]
    public void CheckIfSeatAssigned()
    {
		Debug.Log("Check if seat is assigned");
        if (isSeatAssigned)
        {
			Debug.Log("Seate Alredy taken");
            GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        }

        if (createdNewRoom || isMaxLimitGotFromOthers)
        {
			Debug.Log("MaxBetLimmit");
            GetComponent<PhotonView>().RPC("MaxBetLimit", PhotonTargets.All, LoginScreenScript.maxBetLimitInt);
        }
    }

    /// <summary>
    /// Only the client in the starting seat answers, and only while a game runs, so late joiners
    /// learn isGameRunning from exactly one sender.
    /// </summary>
    [PunRPC]
    public void CheckIfGameIsRunning()
    {
        if (seatForThisPlayer == turnOfPlayerToStart && isGameRunning)
        {
            gameRunningInt = 1;
            GetComponent<PhotonView>().RPC("GameRunningOrNot", PhotonTargets.All, gameRunningInt);
        }
    }

    /// <summary>
    /// Only ever sets the flag to true; RestartGame is what clears it.
    /// </summary>
    [PunRPC]
    public void GameRunningOrNot(int gameRunningOrNot)
    {
        if (gameRunningOrNot == 1)
        {
            isGameRunning = true;
        }
    }

    /// <summary>
    /// Adds the seat once, so the repeated announcements from CheckIfSeatAssigned and
    /// GetListOfPlayersJoinedInRoom leave one entry per seat.
    /// </summary>
    [PunRPC]
    public void SeatsAlreadyTaken(int seatsTaken)
    {
		Debug.Log("SeatsAlerdyTaken");
        if (!seatsForPlayer.Contains(seatsTaken))
        {
			Debug.Log("****SEAT TAKEN : " + seatsTaken);
            seatsForPlayer.Add(seatsTaken);
        }
    }

    /// <summary>
    /// Adopts the broadcast limit as this client's own and recomputes the starting bet the same way
    /// OnEnable does. A limit of 0 gives 100000; otherwise the bet is limit / 5.
    /// </summary>
    [PunRPC]
    public void MaxBetLimit(int maxBetLimitForAll)
    {
        LoginScreenScript.maxBetLimitInt = maxBetLimitForAll;
        if (maxBetLimitForAll == 0)
        {
            betAmount = 100000;
        }
        else
        {
            betAmount = maxBetLimitForAll / 5;
        }
        isMaxLimitGotFromOthers = true;
        betAmountTxt.text = betAmount.ToString();
        lastBetValue = betAmount;
    }

    /// <summary>
    /// Draws seats 0 to 4 at random until one is not in seatsForPlayer, takes it and announces it.
    /// If a game is already running, the new seat is marked packed on all clients at once so it
    /// sits out the current round. Finally every client is asked to broadcast its details.
    /// </summary>
    public void SeatNoAssigned()
    {
		Debug.Log("SeatNoAssigned");
        int randomSeatNo = UnityEngine.Random.Range(0, 5);
        while (seatsForPlayer.Contains(randomSeatNo))
        {
            randomSeatNo = UnityEngine.Random.Range(0, 5);
        }
        isSeatAssigned = true;
        seatsForPlayer.Add(randomSeatNo);
        seatForThisPlayer = randomSeatNo;
		Debug.Log("@@@ Player Got This Seat : " + seatForThisPlayer);
        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        if (isGameRunning)
        {
            GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        }
        GetComponent<PhotonView>().RPC("GetListOfPlayersJoinedInRoom", PhotonTargets.All);
    }

    /// <summary>
    /// Handled on every client; clients without a seat ignore it. It ends with playersJoined and
    /// noOfPlayersConnected equal to seatsForPlayer.Count. It then re-announces this seat and sends
    /// this user's name, id, balance and picture link to all. With no game running, the layout pass
    /// and boot collection are rescheduled to 5 s and 8 s from now. CancelInvoke keeps only the
    /// latest pair, so each new join pushes the start back.
    /// </summary>
    [PunRPC]
    public void GetListOfPlayersJoinedInRoom()
    {
		Debug.Log("GetList of player joint in room");
        if (!isSeatAssigned)
        {
            return;
        }
        playersJoined++;
        Logic3Patti.noOfPlayersConnected++;
        playersJoined = seatsForPlayer.Count;
        Logic3Patti.noOfPlayersConnected = seatsForPlayer.Count;
		Debug.Log("** totalSeat of Player " + seatsForPlayer.Count + "player Joined " + playersJoined);
        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);

        // Each receiver stores the value under this client's seat number, so every client's
        // per-seat arrays line up with the shared seat numbers.
        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name);
        GetComponent<PhotonView>().RPC("SendIds", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.id);
        GetComponent<PhotonView>().RPC("SendBalence", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name, LoginScreenScript.userDetails.final_balance.ToString());
        GetComponent<PhotonView>().RPC("SendProfileLink", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.profile_picture.ToString());
        if (!isGameRunning)
        {
            CancelInvoke("DelayedCallOnOff");
            CancelInvoke("CollectBootFromPlayers");
            Invoke("DelayedCallOnOff", 5f);
            Invoke("CollectBootFromPlayers", 8f);
        }
    }

    /// <summary>
    /// seatNo indexes the five-entry arrays, so it must be a seat 0 to 4.
    /// </summary>
    [PunRPC]
    public void SendNames(int seatNo, string username)
    {
        namesOfPlayersJoined[seatNo] = username;
		Debug.Log("send name " + username + " seatNo " + seatNo);
    }

    [PunRPC]
    public void SendIds(int seatNo, string playerId)
    {
        idOfPlayersJoined[seatNo] = playerId;
		Debug.Log("send id");
    }

    /// <summary>
    /// Only the balance is stored; username is part of the RPC signature but is not kept.
    /// </summary>
    [PunRPC]
    public void SendBalence(int seatNo, string username, string balence)
    {
        finalBalenceOfPlayersJoined[seatNo] = balence;
		Debug.Log("send balance");
    }

    [PunRPC]
    public void SendProfileLink(int seatNo, string profilePhotoLink)
    {
        profilePicLink[seatNo] = profilePhotoLink;
		Debug.Log("send photo");
    }

    /// <summary>
    /// Every client receives the request, and only the one whose user id equals playerId shows the
    /// popup. The requester's name comes from the index of its id in idOfPlayersJoined, read back
    /// from namesOfPlayersJoined. The id is parsed with int.Parse, so it must be numeric text.
    /// </summary>
    [PunRPC]
    public void SendRequestPopUp(string playerId, string playerIDWhoSentReq)
    {
        if (playerId == LoginScreenScript.userDetails.id)
        {
            print("playerId " + playerId);
            requestPopUp.SetActive(true);

            requestPopUp.gameObject.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = namesOfPlayersJoined[Array.IndexOf(idOfPlayersJoined, playerIDWhoSentReq)] + " Send you a Friend Request ?";
            playerWhoSentReq = int.Parse(playerIDWhoSentReq);
        }
    }

    /// <summary>
    /// Broadcast to all clients; SendRequestPopUp filters on the target id from requestedPlayerid.
    /// </summary>
    public void SendFriendRequest()
    {
        GetComponent<PhotonView>().RPC("SendRequestPopUp", PhotonTargets.All, LoginScreenScript.requestedPlayerid.ToString(), LoginScreenScript.userDetails.id);
    }

    /// <summary>
    /// Starts a round. It needs at least two seats and no running game, then marks the game
    /// running. A boot chip is animated toward the pot from this player's position and from each
    /// active opponent slot. The local balance drops by 50 and the same 50 is posted to the balance
    /// service. The pot total appears 1 second later.
    /// </summary>
    void CollectBootFromPlayers()
    {
        if (seatsForPlayer.Count < 2)
        {
            return;
        }

        if (isGameRunning)
        {
            return;
        }

        description.gameObject.SetActive(false);
        isGameRunning = true;

        potAmountTxt.gameObject.SetActive(true);

        // Earlier tweens are stopped before the chips jump back to their starting points.
        for (int i = 0; i < 5; i++)
        {
            iTween.Stop(bootTexts[i]);
        }

        // Start points for the boot chips. Index 0 is this player, and indexes 1 to 4 follow
        // opponent slots 0 to 3 (playerDetailObj).
        bootTexts[0].transform.localPosition = new Vector3(-133, 157, 0);
        bootTexts[1].transform.localPosition = new Vector3(5, 26, 0);
        bootTexts[2].transform.localPosition = new Vector3(-15, 18, 0);
        bootTexts[3].transform.localPosition = new Vector3(-18, -7, 0);
        bootTexts[4].transform.localPosition = new Vector3(7, -20, 0);

        bootTexts[0].SetActive(true);
        iTween.MoveTo(bootTexts[0], iTween.Hash("x", -47, "y", 248, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        if (playerDetailObj[0].activeInHierarchy)
        {
            bootTexts[1].SetActive(true);
            iTween.MoveTo(bootTexts[1], iTween.Hash("x", 327.5f, "y", -190, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (playerDetailObj[1].activeInHierarchy)
        {
            bootTexts[2].SetActive(true);
            iTween.MoveTo(bootTexts[2], iTween.Hash("x", -414, "y", -192, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (playerDetailObj[2].activeInHierarchy)
        {
            bootTexts[3].SetActive(true);
            iTween.MoveTo(bootTexts[3], iTween.Hash("x", -437.4f, "y", 184, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        if (playerDetailObj[3].activeInHierarchy)
        {
            bootTexts[4].SetActive(true);
            iTween.MoveTo(bootTexts[4], iTween.Hash("x", 398.8f, "y", 180, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        // Uses get_set 1 and result 0 with the amount as balance, the same form Chaal, Blind and
        // Show use for their stakes.
        string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set="+1 + "&result=" + 0 + "&balance=" +  50;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));

        LoginScreenScript.userDetails.final_balance -= 50;
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
        
        Invoke("ShowPotValueNow", 1f);
    }

    /// <summary>
    /// The pot is computed from the seat count, not from received chips: 3 seats give 150.
    /// </summary>
    void ShowPotValueNow()
    {
        for (int i = 0; i < 5; i++)
        {
            iTween.Stop(bootTexts[i]);
            bootTexts[i].SetActive(false);
        }
        totalPotValue = seatsForPlayer.Count * 50;
        potAmountTxt.text = totalPotValue.ToString();
    }

    /// <summary>
    /// Chooses the opening seat by rotating from the stored LastTurn. It starts at LastTurn + 1,
    /// wraps after 4 to 0 and takes the first occupied seat. With LastTurn 2 and seats {0, 2, 4},
    /// seat 3 is empty, so seat 4 opens. The choice is saved and broadcast. The loop exits only on
    /// an occupied seat, so seatsForPlayer must not be empty.
    /// </summary>
    public void DecidePlayerToStartWith()
    {
		Debug.Log("Last turn " + PlayerPrefs.GetInt("LastTurn"));
        turnOfPlayerToStart = PlayerPrefs.GetInt("LastTurn", 0);

        while (true)
        {
            turnOfPlayerToStart++;
            if (turnOfPlayerToStart > 4)
            {
                turnOfPlayerToStart = 0;
            }
            if (seatsForPlayer.Contains(turnOfPlayerToStart))
            {
                PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStart);
                PlayerPrefs.Save();
				Debug.Log("new Last Turn " + turnOfPlayerToStart);


                break;
            }
        }

        playerTurnInGame = turnOfPlayerToStart;
        GetComponent<PhotonView>().RPC("TellUsersPlayerToStartWith", PhotonTargets.All, playerTurnInGame);
    }

    /// <summary>
    /// Every client holding a nonzero LastTurn broadcasts it to the table.
    /// </summary>
    [PunRPC]
    public void checkTurnInGame()
    {
        if (PlayerPrefs.GetInt("LastTurn") != 0)
        {
            GetComponent<PhotonView>().RPC("setCurrentTurn", PhotonTargets.All, PlayerPrefs.GetInt("LastTurn"));
        }
    }

    /// <summary>
    /// Seated clients ignore it. A newcomer without a seat adopts the turn, so its own rotation
    /// continues from the table's.
    /// </summary>
    [PunRPC]
    public void setCurrentTurn(int turnNo)
    {
		Debug.Log("setTurn No " + turnNo);
        if (isSeatAssigned)
        {
            return;
        }
        PlayerPrefs.SetInt("LastTurn", turnNo);
        turnOfPlayerToStart = turnNo;
        playerTurnInGame = turnNo;
    }

    /// <summary>
    /// All clients set the opening and current turn and move the turn marker. Clients without a
    /// seat also store the turn as LastTurn.
    /// </summary>
    [PunRPC]
    public void TellUsersPlayerToStartWith(int turnOfPlayerToStartWith)
    {
		Debug.Log("called in all with this turn " + turnOfPlayerToStartWith);
        if (!isSeatAssigned)
        {
            PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStartWith);
        }
        turnOfPlayerToStart = turnOfPlayerToStartWith;
        playerTurnInGame = turnOfPlayerToStartWith;
        OffRightSign();
        // ShowUserTurn turns the table seat into one of the five marker positions.
        rightSign[ShowUserTurn(playerTurnInGame)].gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes this client's view. It re-sends its name and redraws the table from the seat
    /// count. With two or more seats and no running game, the starting player deals through
    /// Logic3Patti and, 2 seconds later, broadcasts the dealt values. SetOnOffPlayerBg runs first
    /// and, with two or more seats, clears isGameRunning before the check below.
    /// </summary>
    void DelayedCallOnOff()
    {
		Debug.Log ("DelayCallOnOff call ");

        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name);

        
		Debug.Log("##Number of Player Connected ##" + Logic3Patti.noOfPlayersConnected);
		Debug.Log("** totalSeat of Player " + seatsForPlayer.Count);

        SetOnOffPlayerBg(seatsForPlayer.Count);
        if (isGameRunning)
        {
            return;
        }
        if (seatsForPlayer.Count > 1)
        {
            if (turnOfPlayerToStart == seatForThisPlayer)
            {
                for (int i = 0; i < 5; i++)
                {
					Debug.Log("Assign Cards To Players");
                    Logic3Patti.instance.AssignCardsToPlayers();
                }
            }
            // Scheduled on every client; inside, only the starting seat sends the card values.
            Invoke("CallFunctionToAssignValues", 2f);
        }
		Debug.Log ("DelayCallOnOff End");
    }

    /// <summary>
    /// Rebuilds the opponent area. Card backs follow whether each slot's panel is active. With one
    /// player, all four opponent panels become invites. Otherwise the starting seat is decided and
    /// every other occupied seat is added to tableSeatToBeShown once. Each seat is placed in its
    /// display slot with its name, and the deal animation starts when no game is running. Full
    /// details and pictures follow 2 seconds later.
    /// </summary>
    public void SetOnOffPlayerBg(int playerJoined)
    {
        int totalSeats;
		Debug.Log("SetOnOffPlayer called  player Joined total " + playerJoined);
        if (playerDetailObj[0].activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer1[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer1[i].SetActive(false);
            }
        }

        if (playerDetailObj[1].activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer2[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer2[i].SetActive(false);
            }
        }
        if (playerDetailObj[2].activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer3[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer3[i].SetActive(false);
            }
        }
        if (playerDetailObj[3].activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer4[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                cardsForPlayer4[i].SetActive(false);
            }
        }

        if (playerJoined == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                playerDetailObj[i].SetActive(false);
                inviteFriendObj[i].SetActive(true);
            }
            description.text = "Waiting For Other Players To Join..";
        }
        else
        {
            totalSeats = seatsForPlayer.Count;

            // Each client with two or more seats runs this, and each broadcasts the opening seat
            // it computed from its own LastTurn.
            DecidePlayerToStartWith();
            for (int i = 0; i < totalSeats; i++)
            {
                if (seatsForPlayer[i] != seatForThisPlayer)
                {
                    if (!tableSeatToBeShown.Contains(seatsForPlayer[i]))
                    {
                        tableSeatToBeShown.Add(seatsForPlayer[i]);
                    }
                }
            }
            if (seatsForPlayer.Count > 1)
            {
                description.text = "The Game Will Start Shortly..";
                // Clearing the flag here means the !isGameRunning check below, and the one in
                // DelayedCallOnOff, pass whenever two or more seats are filled.
                isGameRunning = false;
            }

            // Same mapping as GetUserFourPlayerIndex: opponents are laid out walking up from two
            // seats past this player's, wrapping and skipping its own seat. For own seat 0, seats
            // 2, 3, 4, 1 go to slots 0, 1, 2, 3. Only the first Count - 1 entries of
            // tableSeatToBeShown are placed.
            for (int i = 0; i < totalSeats - 1; i++)
            {
                // A seat that matches no branch, such as this player's own, falls into slot 0.
                int playerSlot = 0;

                if (seatForThisPlayer == 0)
                {

                    if (tableSeatToBeShown[i] == 1)
                    {
                        playerSlot = 3;
                    }
                    else if (tableSeatToBeShown[i] == 2)
                    {
                        playerSlot = 0;
                    }
                    else if (tableSeatToBeShown[i] == 3)
                    {
                        playerSlot = 1;
                    }
                    else if (tableSeatToBeShown[i] == 4)
                    {
                        playerSlot = 2;
                    }
                }

                if (seatForThisPlayer == 1)
                {

                    if (tableSeatToBeShown[i] == 0)
                    {
                        playerSlot = 2;
                    }
                    else if (tableSeatToBeShown[i] == 2)
                    {
                        playerSlot = 3;
                    }
                    else if (tableSeatToBeShown[i] == 3)
                    {
                        playerSlot = 0;
                    }
                    else if (tableSeatToBeShown[i] == 4)
                    {
                        playerSlot = 1;
                    }
                }


                if (seatForThisPlayer == 2)
                {

                    if (tableSeatToBeShown[i] == 0)
                    {
                        playerSlot = 1;
                    }
                    else if (tableSeatToBeShown[i] == 1)
                    {
                        playerSlot = 2;
                    }
                    else if (tableSeatToBeShown[i] == 3)
                    {
                        playerSlot = 3;
                    }
                    else if (tableSeatToBeShown[i] == 4)
                    {
                        playerSlot = 0;
                    }
                }

                if (seatForThisPlayer == 3)
                {

                    if (tableSeatToBeShown[i] == 0)
                    {
                        playerSlot = 0;
                    }
                    else if (tableSeatToBeShown[i] == 1)
                    {
                        playerSlot = 1;
                    }
                    else if (tableSeatToBeShown[i] == 2)
                    {
                        playerSlot = 2;
                    }
                    else if (tableSeatToBeShown[i] == 4)
                    {
                        playerSlot = 3;
                    }
                }

                if (seatForThisPlayer == 4)
                {

                    if (tableSeatToBeShown[i] == 0)
                    {
                        playerSlot = 3;
                    }
                    else if (tableSeatToBeShown[i] == 1)
                    {
                        playerSlot = 0;
                    }
                    else if (tableSeatToBeShown[i] == 2)
                    {
                        playerSlot = 1;
                    }
                    else if (tableSeatToBeShown[i] == 3)
                    {
                        playerSlot = 2;
                    }
                }
				Debug.Log("Assign names and details");
                AssignNamesOfPlayer(playerSlot, namesOfPlayersJoined[tableSeatToBeShown[i]]);
                playerDetailObj[playerSlot].SetActive(true);
                inviteFriendObj[playerSlot].SetActive(false);
            }
            if (!isGameRunning)
            {
                StartCoroutine(AssignToParticularPlayer());
				Debug.Log("game running is false");
            }

            Invoke("AssignValuesToPassOnLate", 2f);

			Debug.Log("End seat onOff Bg");
        }
    }

    /// <summary>
    /// Runs 2 seconds after the layout pass, once the detail RPCs have had time to arrive. It fills
    /// each opponent's info popup and both picture targets for the same first Count - 1 seats the
    /// layout used.
    /// </summary>
    void AssignValuesToPassOnLate()
    {
        int totalPlayerValue = seatsForPlayer.Count;
        for (int i = 0; i < totalPlayerValue - 1; i++)
        {
            int playerSlot = GetUserFourPlayerIndex(tableSeatToBeShown[i]);
            AssignAllDetails(playerSlot, idOfPlayersJoined[tableSeatToBeShown[i]], namesOfPlayersJoined[tableSeatToBeShown[i]], finalBalenceOfPlayersJoined[tableSeatToBeShown[i]]);
            AssignPictureOfPlayer(playerSlot, profilePicLink[tableSeatToBeShown[i]]);
        }
    }

    /// <summary>
    /// Fills info popup i with the name and coin text and stores the id and name on its PlayerId
    /// component for friend actions. id1 goes through int.Parse, so it must be numeric text.
    /// </summary>
    public void AssignAllDetails(int i, string id1, string username, string balance)
    {
        infoPopUpList[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Name: " + username;
        infoPopUpList[i].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "Coin: " + balance;

        infoPopUpList[i].GetComponent<PlayerId>().friendPlayerId = int.Parse(id1);
        infoPopUpList[i].GetComponent<PlayerId>().friendName = username;
    }

    public void AssignNamesOfPlayer(int i, string username)
    {
        namesOfPlayersJoinedTxt[i].text = username;
    }

    /// <summary>
    /// Starts two downloads, one for the table picture and one for the info popup. An empty link is
    /// skipped inside fetchAllProfilePic.
    /// </summary>
    public void AssignPictureOfPlayer(int i, string link)
    {
        StartCoroutine(fetchAllProfilePic(profileImgsList[i], link));
        StartCoroutine(fetchAllProfilePic(profilePicInfoPopUp[i], link));
    }

    /// <summary>
    /// Deal animation. After 3 seconds this player's cards are dealt, then each active opponent
    /// slot p gets AssignCardsToPlayer(p + 1). Two seconds later only the starting seat's client
    /// shows the bet panel, and every client starts the turn timer.
    /// </summary>
    IEnumerator AssignToParticularPlayer()
    {
        yield return new WaitForSeconds(3f);

        AssignCards();
        for (int place = 0; place < 4; place++)
        {
            if (!playerDetailObj[place].activeInHierarchy)
            {
                continue;
            }
            switch (place)
            {
                case 0:
                    AssignCardsToPlayer1();
                    break;
                case 1:
                    AssignCardsToPlayer2();
                    break;
                case 2:
                    AssignCardsToPlayer3();
                    break;
                case 3:
                    AssignCardsToPlayer4();
                    break;
            }
        }
        
        yield return new WaitForSeconds(2f);
        if (turnOfPlayerToStart == seatForThisPlayer)
        {
			Debug.Log("my turn is " + turnOfPlayerToStart);
            betUiGO.SetActive(true);
        }
        else
        {
			Debug.Log("player turn is " + turnOfPlayerToStart);
            betUiGO.SetActive(false);
        }

        startTimer = true;
    }

    /// <summary>
    /// This player's own cards and the timer image appear only once more than one player has
    /// joined.
    /// </summary>
    void AssignCards()
    {
        seeCards.SetActive(true);
		Debug.Log("Assign Cards self");
        if (playersJoined > 1)
        {
            timerImage.SetActive(true);
            AssignCardsToSelf();
        }
    }

    /// <summary>
    /// Each card tweens from its stacked start point to its place while growing from scale 0.5 to
    /// 1. The three cards start 0.5 s apart, so they land one after another over 1.5 s.
    /// </summary>
    public void AssignCardsToSelf()
    {
        for (int i = 0; i < 3; i++)
        {
            cardsForMainPlayer[i].SetActive(true);
        }
        iTween.MoveTo(cardsForMainPlayer[0], iTween.Hash("x", 29, "y", 19.12, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForMainPlayer[1], iTween.Hash("x", 75, "y", 31.12, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForMainPlayer[2], iTween.Hash("x", 121, "y", 19.12, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForMainPlayer[0], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForMainPlayer[1], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForMainPlayer[2], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Same staggered deal as AssignCardsToSelf for opponent slot 0. Only the target positions
    /// differ from slot to slot.
    /// </summary>
    public void AssignCardsToPlayer1()
    {
		Debug.Log("AssignPlayer1 card");
        for (int i = 0; i < 3; i++)
        {
            cardsForPlayer1[i].SetActive(true);
        }
        iTween.MoveTo(cardsForPlayer1[0], iTween.Hash("x", 47.2, "y", 29.6, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer1[1], iTween.Hash("x", 64.2, "y", 36.6, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer1[2], iTween.Hash("x", 86.2, "y", 29.6, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer1[0], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer1[1], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer1[2], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void AssignCardsToPlayer2()
    {
		Debug.Log("AssignPlayer2 card");
        for (int i = 0; i < 3; i++)
        {
            cardsForPlayer2[i].SetActive(true);
        }
        iTween.MoveTo(cardsForPlayer2[0], iTween.Hash("x", -80.88, "y", 29.6, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer2[1], iTween.Hash("x", -63.88, "y", 36.6, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer2[2], iTween.Hash("x", -41.88, "y", 29.6, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer2[0], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer2[1], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer2[2], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void AssignCardsToPlayer3()
    {
		Debug.Log("AssignPlayer3 card");
        for (int i = 0; i < 3; i++)
        {
            cardsForPlayer3[i].SetActive(true);
        }
        iTween.MoveTo(cardsForPlayer3[0], iTween.Hash("x", -82.36, "y", 16.64, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer3[1], iTween.Hash("x", -65.34, "y", 23.64, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer3[2], iTween.Hash("x", -43.34, "y", 16.64, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer3[0], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer3[1], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer3[2], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Staggered deal for opponent slot 3, the last of the four card groups.
    /// </summary>
    public void AssignCardsToPlayer4()
    {
		Debug.Log("AssignPlayer4 card");
        for (int i = 0; i < 3; i++)
        {
            cardsForPlayer4[i].SetActive(true);
        }
        iTween.MoveTo(cardsForPlayer4[0], iTween.Hash("x", 46.8, "y", 9.1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer4[1], iTween.Hash("x", 63.8, "y", 16.1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(cardsForPlayer4[2], iTween.Hash("x", 85.4, "y", 9.1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer4[0], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer4[1], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(cardsForPlayer4[2], iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Runs on every client, but only the starting seat sends, since it dealt in DelayedCallOnOff.
    /// Each seated player's three card codes go to every client, so all clients hold the same hands
    /// in Logic3Patti.
    /// </summary>
    public void CallFunctionToAssignValues()
    {
		Debug.Log("Call function to assign values");
        if (seatForThisPlayer == turnOfPlayerToStart)
        {
			Debug.Log("^^^ ITS TRUe ^^^");
            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                GetComponent<PhotonView>().RPC("AssignValuesOfCards", PhotonTargets.All,
                    seatsForPlayer[i],
                    Logic3Patti.instance.player[seatsForPlayer[i]].cardsForPlayer[0],
                    Logic3Patti.instance.player[seatsForPlayer[i]].cardsForPlayer[1],
                    Logic3Patti.instance.player[seatsForPlayer[i]].cardsForPlayer[2]);
            }
        }
    }
    /// <summary>
    /// Stores the three card codes for a seat. The first delivery after a restart adds them; a
    /// later one, when more than one card is already stored, overwrites them in place. It also
    /// resets the buttons for a blind turn. In a game with fewer than three seats, Show is offered
    /// when this player has already seen its cards.
    /// </summary>
    [PunRPC]
    public void AssignValuesOfCards(int seatOfPlayer, int value1, int value2, int value3)
    {
		Debug.Log("***********************Assign Value Of Cards To Players*******************");
		Debug.Log("Value 1: " + value1 + "Value 2: " + value2 + "Value 3: " + value3);
        if (Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer.Count > 1)
        {
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer[0] = value1;
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer[1] = value2;
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer[2] = value3;
        }
        else
        {
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer.Add(value1);
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer.Add(value2);
            Logic3Patti.instance.player[seatOfPlayer].cardsForPlayer.Add(value3);
        }
        chaalBtn.SetActive(false);
        blindBtn.SetActive(true);

        if (seatsForPlayer.Count < 3)
        {
            if (cardsSeen[seatForThisPlayer])
            {
                showBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears the leaving seat's details on every client and resets its picture slot to the default
    /// image. The seat is removed from seatsForPlayer unless it is the only entry, and from the
    /// opponent list. Two seconds later CheckIfOnlyOnePlayerLeft may declare the remaining player
    /// the winner. While anyone is left, the layout is redrawn with the new count.
    /// </summary>
    [PunRPC]
    public void RemovePlayerIndex(int seatToBeRemoved)
    {
        for (int i = 0; i < namesOfPlayersJoined.Length; i++)
        {
            if (i == seatToBeRemoved)
            {
                namesOfPlayersJoined[i] = string.Empty;
                idOfPlayersJoined[i] = string.Empty;
                finalBalenceOfPlayersJoined[i] = string.Empty;
                profilePicLink[i] = string.Empty;
                // The picture slot comes from GetUserFourPlayerIndex. On the leaver's own client
                // its seat matches no branch, so the previous slotOfSeat is used.
                profileImgsList[GetUserFourPlayerIndex(i)].texture = defaultPlayerImage.texture;
            }
        }
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            if (seatsForPlayer[i] == seatToBeRemoved)
            {
                if (seatsForPlayer.Count > 1)
                {
                    seatsForPlayer.RemoveAt(i);
                }
            }
        }
        tableSeatToBeShown.Remove(seatToBeRemoved);
        playersJoined--;
        Logic3Patti.noOfPlayersConnected--;
        Invoke("CheckIfOnlyOnePlayerLeft", 2f);
        if (playersJoined > 0)
        {
            SetOnOffPlayerBg(playersJoined);
        }
    }

    /// <summary>
    /// Announces this seat's removal to all clients and clears the room name and bet limit in
    /// LoginScreenScript, so the next visit starts fresh. Two seconds later the client disconnects
    /// and loads LoginScene.
    /// </summary>
    public void LeaveRoom()
    {
        loadingScreen.SetActive(true);
        GetComponent<PhotonView>().RPC("RemovePlayerIndex", PhotonTargets.All, seatForThisPlayer);
        betUiGO.SetActive(false);
        LoginScreenScript.maxBetLimitInt = 0;
        LoginScreenScript.roomNameToBeJoined = null;
        Invoke("LoadSceneAfterAWhile", 2f);
    }

    void LoadSceneAfterAWhile()
    {
        PhotonNetwork.Disconnect();
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        SceneManager.LoadScene("LoginScene");
    }

    public void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        previousRoom = null;
    }


    /// <summary>
    /// A dropped connection takes the same path as leaving the table by choice.
    /// </summary>
    public void OnConnectionFail(DisconnectCause cause)
    {
		Debug.Log("Disconnected due to: " + cause + ". this.previousRoom: " + previousRoom);
        LeaveRoom();
    }


    /// <summary>
    /// Pays betAmount, adds it to the pot and broadcasts the new amounts, then picks the opponent.
    /// StopShowingSeeBtn makes every client reveal its own cards, and this client shows the
    /// opponent's hand. Logic3Patti compares the two hands, and the result is broadcast as the
    /// winner.
    /// </summary>
    public void Show()
    {
        SoundManager.instance.PlaySingle(showBtnSound);

        string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set="+1 + "&result=" + 0 + "&balance=" +  betAmount ;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
        totalPotValue = totalPotValue + betAmount;
        // Sent before the local balance changes. Receivers take betAmount, the pot and
        // lastBetValue from it.
        GetComponent<PhotonView>().RPC("UpdatePotAmountAndBetAmount", PhotonTargets.All, betAmount, totalPotValue, lastBetValue, cardsSeen[seatForThisPlayer]);

        LoginScreenScript.userDetails.final_balance -= betAmount;
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();

        // The opponent is the last seat in seatsForPlayer that is neither packed nor this
        // player's. With seats {0, 2, 3}, own seat 0 and seat 3 packed, the opponent is 2. If no
        // seat qualifies, it stays 0.
        int playerValueShowTo = 0;
        int totalPlayer = seatsForPlayer.Count;
        for (int i = 0; i < totalPlayer; i++)
        {
            if (!playersPacked.Contains(seatsForPlayer[i]))
            {
                if (seatForThisPlayer != seatsForPlayer[i])
                {
                    playerValueShowTo = seatsForPlayer[i];
                }
            }
        }
        otherPlayerShowAgainst = playerValueShowTo;
        GetComponent<PhotonView>().RPC("StopShowingSeeBtn", PhotonTargets.All);
        if (isPacked[seatForThisPlayer])
        {
            SeeCards();
        }
        ShowCardsToAll(otherPlayerShowAgainst);
        betUiGO.SetActive(false);
        Logic3Patti.instance.CheckTwoPlayers(seatForThisPlayer, playerValueShowTo);
        Logic3Patti.instance.CheckFinalWinner(seatForThisPlayer, playerValueShowTo);
        GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, Logic3Patti.instance.actualWinner);
    }

    /// <summary>
    /// Shows seat playerNo's three cards face up in its opponent card group. Here slotOfSeat runs 1
    /// to 4, one more than GetUserFourPlayerIndex, and selects cardsForPlayer1 to 4: for own seat
    /// 0, seat 2 uses group 1 and seat 1 uses group 4. Each card code becomes a type and a value
    /// through Logic3Patti. Both are 1-based, hence the minus one when indexing the sprite tables.
    /// </summary>
    public void ShowCardsToAll(int playerNo)
    {
        if (seatForThisPlayer == 0)
        {
            if (playerNo == 1)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 3;
            }
        }
        else if (seatForThisPlayer == 1)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 2;
            }
        }
        else if (seatForThisPlayer == 2)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 1;
            }
        }
        else if (seatForThisPlayer == 3)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 4;
            }
        }
        else if (seatForThisPlayer == 4)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 3;
            }
        }

        // playerNo must already have three card codes stored, from AssignValuesOfCards.
        int card1 = Logic3Patti.instance.player[playerNo].cardsForPlayer[0];
        int card2 = Logic3Patti.instance.player[playerNo].cardsForPlayer[1];
        int card3 = Logic3Patti.instance.player[playerNo].cardsForPlayer[2];
        int typeOfCard1 = Logic3Patti.instance.ReturnTypeOfCard(card1);
        int typeOfCard2 = Logic3Patti.instance.ReturnTypeOfCard(card2);
        int typeOfCard3 = Logic3Patti.instance.ReturnTypeOfCard(card3);
        int valueOfCard1 = Logic3Patti.instance.ReturnValueOfCard(card1);
        int valueOfCard2 = Logic3Patti.instance.ReturnValueOfCard(card2);
        int valueOfCard3 = Logic3Patti.instance.ReturnValueOfCard(card3);
        if (slotOfSeat == 1)
        {
            cardsForPlayer1[0].GetComponent<Image>().sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
            cardsForPlayer1[1].GetComponent<Image>().sprite = spritesForCards[typeOfCard2 - 1].valueOfCards[valueOfCard2 - 1];
            cardsForPlayer1[2].GetComponent<Image>().sprite = spritesForCards[typeOfCard3 - 1].valueOfCards[valueOfCard3 - 1];
        }
        else if (slotOfSeat == 2)
        {
            cardsForPlayer2[0].GetComponent<Image>().sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
            cardsForPlayer2[1].GetComponent<Image>().sprite = spritesForCards[typeOfCard2 - 1].valueOfCards[valueOfCard2 - 1];
            cardsForPlayer2[2].GetComponent<Image>().sprite = spritesForCards[typeOfCard3 - 1].valueOfCards[valueOfCard3 - 1];
        }
        else if (slotOfSeat == 3)
        {
            cardsForPlayer3[0].GetComponent<Image>().sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
            cardsForPlayer3[1].GetComponent<Image>().sprite = spritesForCards[typeOfCard2 - 1].valueOfCards[valueOfCard2 - 1];
            cardsForPlayer3[2].GetComponent<Image>().sprite = spritesForCards[typeOfCard3 - 1].valueOfCards[valueOfCard3 - 1];
        }
        else if (slotOfSeat == 4)
        {
            cardsForPlayer4[0].GetComponent<Image>().sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
            cardsForPlayer4[1].GetComponent<Image>().sprite = spritesForCards[typeOfCard2 - 1].valueOfCards[valueOfCard2 - 1];
            cardsForPlayer4[2].GetComponent<Image>().sprite = spritesForCards[typeOfCard3 - 1].valueOfCards[valueOfCard3 - 1];
        }
    }

    /// <summary>
    /// Maps a table seat, this player's own included, to one of the five turn-marker and
    /// win-animation positions. The position is (seat - own seat - 2) wrapped into 0 to 4, so this
    /// player's seat is always 3. For own seat 0, seats 2, 3, 4, 0, 1 give 0, 1, 2, 3, 4.
    /// </summary>
    public int ShowUserTurn(int playerNo)
    {
        if (seatForThisPlayer == 0)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 2;
            }
        }
        else if (seatForThisPlayer == 1)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 1;
            }
        }
        else if (seatForThisPlayer == 2)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 0;
            }
        }
        else if (seatForThisPlayer == 3)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 4;
            }
        }
        else if (seatForThisPlayer == 4)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 4;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 3;
            }
        }

        return slotOfSeat;
    }

    /// <summary>
    /// Maps another seat to one of the four opponent slots by walking up from two seats past this
    /// player's, wrapping and skipping its own seat. For own seat 1, seats 3, 4, 0, 2 give slots 0,
    /// 1, 2, 3. The own seat has no branch, so slotOfSeat keeps whatever an earlier call left
    /// there.
    /// </summary>
    public int GetUserFourPlayerIndex(int playerNo)
    {
        if (seatForThisPlayer == 0)
        {
            if (playerNo == 1)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 2;
            }
        }
        else if (seatForThisPlayer == 1)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 1;
            }
        }
        else if (seatForThisPlayer == 2)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 0;
            }
        }
        else if (seatForThisPlayer == 3)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 2;
            }
            else if (playerNo == 4)
            {
                slotOfSeat = 3;
            }
        }
        else if (seatForThisPlayer == 4)
        {
            if (playerNo == 0)
            {
                slotOfSeat = 3;
            }
            else if (playerNo == 1)
            {
                slotOfSeat = 0;
            }
            else if (playerNo == 2)
            {
                slotOfSeat = 1;
            }
            else if (playerNo == 3)
            {
                slotOfSeat = 2;
            }
        }
		Debug.Log("Seat of player: " + seatForThisPlayer);
		Debug.Log("Seat of player to show: " + playerNo);
		Debug.Log("Value of slotOfSeat: " + slotOfSeat);

        return slotOfSeat;
    }

    /// <summary>
    /// Hides all five turn markers, since rightSign holds one per ShowUserTurn position.
    /// </summary>
    public void OffRightSign()
    {
        for (int i = 0; i < 5; i++)
        {
            rightSign[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all five win animations, one per ShowUserTurn position.
    /// </summary>
    public void OffWinAnimation()
    {
        for (int i = 0; i < 5; i++)
        {
            winAnimationList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every client reveals its own hand through SeeCards, which also broadcasts CardsSeenByUsers,
    /// and then hides the turn markers.
    /// </summary>
    [PunRPC]
    public void StopShowingSeeBtn()
    {
        seeCards.SetActive(false);
        SeeCards();
        OffRightSign();
    }

    /// <summary>
    /// Folds: all clients mark this seat packed. With more than two seats, play passes to the next
    /// player. With two, the check scheduled by IsPacked ends the round. The timer stops either
    /// way.
    /// </summary>
    public void Pack()
    {
        SoundManager.instance.PlaySingle(packBtnSound);
        GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        if (seatsForPlayer.Count > 2)
        {
            DecideNextPlayerTurn();
        }
        betUiGO.SetActive(false);
        timer = 0;
        timeOver = true;
        startTimer = false;
        timerFiller.fillAmount = 0;
    }

    /// <summary>
    /// Target of the RPC sent from WinnerForThisGameIs; it only logs.
    /// </summary>
    [PunRPC]
    public void IsThisFuncCalled()
    {
		Debug.Log("LAST Yes this is called");
    }
    /// <summary>
    /// Finds the side-show partner by walking down from the seat below this one, wrapping from 0 to
    /// 4, to the first occupied seat that has not packed. For own seat 1 with seats {0, 1, 3} and
    /// seat 0 packed, the walk checks 0, then 4, then 3, and asks seat 3. Reaching its own seat
    /// again means there is no partner, and nothing is sent.
    /// </summary>
    public void SideShow()
    {
        if (seatForThisPlayer - 1 < 0)
        {
            seatToBeSideShownWith = 4;
        }
        else
        {
            seatToBeSideShownWith = seatForThisPlayer - 1;
        }
		Debug.Log("seatToBeSideShownWith: " + seatToBeSideShownWith);
        while (seatToBeSideShownWith != seatForThisPlayer)
        {
            if (seatsForPlayer.Contains(seatToBeSideShownWith) && !isPacked[seatToBeSideShownWith])
            {
                betUiGO.SetActive(false);
                startTimer = false;
                GetComponent<PhotonView>().RPC("SideShowApproveDecline", PhotonTargets.All, seatForThisPlayer, seatToBeSideShownWith);
                break;
            }
            seatToBeSideShownWith--;
            if (seatToBeSideShownWith < 0)
            {
                seatToBeSideShownWith = 4;
            }
			Debug.Log("seatToBeSideShownWith: " + seatToBeSideShownWith);
        }
    }

    /// <summary>
    /// Every client records the pair. Only the target opens the accept/decline popup and starts the
    /// 30-second auto-accept count in LateUpdate.
    /// </summary>
    [PunRPC]
    public void SideShowApproveDecline(int playerWhoAskedForSideShow, int playerWhoIsAskedToShow)
    {
        sideShowRequesterSeat = playerWhoAskedForSideShow;
        sideShowTargetSeat = playerWhoIsAskedToShow;

        if (playerWhoIsAskedToShow == seatForThisPlayer)
        {
            seatToBeSideShownWith = playerWhoAskedForSideShow;
            isAskedForSideShow = true;
            sideShowTimer = 0;
            EitherAcceptOrDecline();
        }
    }

    void EitherAcceptOrDecline()
    {
        acceptDeclineSideShowPopUp.SetActive(true);
    }

    /// <summary>
    /// Compares the two hands in Logic3Patti on the target's client, then packs the losing seat 2
    /// seconds later.
    /// </summary>
    public void AcceptSideShow()
    {
        Logic3Patti.instance.CheckTwoPlayers(sideShowRequesterSeat, sideShowTargetSeat);
        Invoke("DelayAcceptSideShow", 2f);
    }

    /// <summary>
    /// If this player did not win, it packs itself; otherwise it packs the requester. Either way,
    /// the turn then moves on.
    /// </summary>
    void DelayAcceptSideShow()
    {
        if (Logic3Patti.instance.actualWinner != seatForThisPlayer)
        {
            GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        }
        else
        {
            GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatToBeSideShownWith);
        }

        isAskedForSideShow = false;
        acceptDeclineSideShowPopUp.SetActive(false);
        DecideNextPlayerTurn();
    }

    /// <summary>
    /// Declining packs nobody; it closes the popup and passes the turn.
    /// </summary>
    public void DeclineSideShow()
    {
        isAskedForSideShow = false;
        acceptDeclineSideShowPopUp.SetActive(false);
        DecideNextPlayerTurn();
    }

    /// <summary>
    /// Reveals this player's own hand: it announces that to all, then turns the three stored codes
    /// into sprites. A failure, such as no cards stored yet, is only printed. The buttons still
    /// switch from blind to chaal, and Show is offered when fewer than three seats are filled.
    /// </summary>
    public void SeeCards()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        GetComponent<PhotonView>().RPC("CardsSeenByUsers", PhotonTargets.All, seatForThisPlayer);
        cardsSeen[seatForThisPlayer] = true;
        seeCards.SetActive(false);

        try
        {
            print(GetUserFourPlayerIndex(seatForThisPlayer));

            card1ForMainPlayer = Logic3Patti.instance.player[seatForThisPlayer].cardsForPlayer[0];
            card2ForMainPlayer = Logic3Patti.instance.player[seatForThisPlayer].cardsForPlayer[1];
            card3ForMainPlayer = Logic3Patti.instance.player[seatForThisPlayer].cardsForPlayer[2];
            int typeOfCard1 = Logic3Patti.instance.ReturnTypeOfCard(card1ForMainPlayer);
            int typeOfCard2 = Logic3Patti.instance.ReturnTypeOfCard(card2ForMainPlayer);
            int typeOfCard3 = Logic3Patti.instance.ReturnTypeOfCard(card3ForMainPlayer);
            int valueOfCard1 = Logic3Patti.instance.ReturnValueOfCard(card1ForMainPlayer);
            int valueOfCard2 = Logic3Patti.instance.ReturnValueOfCard(card2ForMainPlayer);
            int valueOfCard3 = Logic3Patti.instance.ReturnValueOfCard(card3ForMainPlayer);
            cardsForMainPlayer[0].GetComponent<Image>().sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
            cardsForMainPlayer[1].GetComponent<Image>().sprite = spritesForCards[typeOfCard2 - 1].valueOfCards[valueOfCard2 - 1];
            cardsForMainPlayer[2].GetComponent<Image>().sprite = spritesForCards[typeOfCard3 - 1].valueOfCards[valueOfCard3 - 1];
        }
        catch (Exception e)
        {
            print(e.Message);
        }
        chaalBtn.SetActive(true);
        if (seatsForPlayer.Count < 3)
        {
            showBtn.SetActive(true);
        }
        blindBtn.SetActive(false);
    }

    /// <summary>
    /// Doubles from lastBetValue and caps the result at a nonzero max limit. From a last bet of
    /// 1000 it goes to 2000, or to 1500 if the limit is 1500. Once betAmount has reached double,
    /// further presses change nothing.
    /// </summary>
    public void IncreaseBet()
    {
        if (betAmount < (lastBetValue * 2))
        {
            betAmount = lastBetValue * 2;
            if (betAmount > LoginScreenScript.maxBetLimitInt && LoginScreenScript.maxBetLimitInt != 0)
            {
                betAmount = LoginScreenScript.maxBetLimitInt;
            }
            SoundManager.instance.PlaySingle(increaseBetAmountSound);
        }
        betAmountTxt.text = betAmount.ToString();
    }
    /// <summary>
    /// Halves the bet only while it is above lastBetValue: 2000 with a last bet of 1000 goes back
    /// to 1000.
    /// </summary>
    public void DecreaseBet()
    {
        SoundManager.instance.PlaySingle(decreaseBetAmountSound);
        if (betAmount > lastBetValue)
        {
            betAmount = betAmount / 2;
        }
        betAmountTxt.text = betAmount.ToString();
    }

    /// <summary>
    /// Bet for a player who has seen its cards. It is blocked for 0.5 s after a click and refused
    /// with a popup when the balance is below betAmount. Otherwise betAmount is added to the pot
    /// and becomes the new lastBetValue. It is deducted locally and on the server, and the turn
    /// passes, which also broadcasts the new amounts.
    /// </summary>
    public void Chaal()
    {
        if (clickedOnce)
        {
            return;
        }
        SoundManager.instance.PlaySingle(chaalBtnSound);
        clickedOnce = true;
        Invoke("ClickedOnceOff", 0.5f);

        if (betAmount > LoginScreenScript.userDetails.final_balance)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Insufficient Balance.. Please purchase more chips..", "Ok", null);
            return;
        }

        betUiGO.SetActive(false);
        totalPotValue = totalPotValue + betAmount;
        lastBetValue = betAmount;

        betAmountTxt.text = betAmount.ToString();
        potAmountTxt.text = totalPotValue.ToString();

        LoginScreenScript.userDetails.final_balance -= betAmount;

		string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=" + 1 + "&result=" + 0 + "&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
        
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
        DecideNextPlayerTurn();
    }

    void ClickedOnceOff()
    {
        clickedOnce = false;
    }

    /// <summary>
    /// Blind bet, with the same checks and payment as Chaal, but the stake then doubles for what
    /// follows. Paying 1000 makes lastBetValue and betAmount 2000, and DecideNextPlayerTurn
    /// broadcasts those to all clients.
    /// </summary>
    public void Blind()
    {
        if (clickedOnce)
        {
            return;
        }
        SoundManager.instance.PlaySingle(blindBtnSound);
        clickedOnce = true;
        Invoke("ClickedOnceOff", 0.5f);

        if (betAmount > LoginScreenScript.userDetails.final_balance)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Insufficient Balance.. Please purchase more chips..", "Ok", null);
            return;
        }

        betUiGO.SetActive(false);
        totalPotValue = totalPotValue + betAmount;
        potAmountTxt.text = totalPotValue.ToString();

        LoginScreenScript.userDetails.final_balance -= (int)betAmount;

        string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=" + 1 + "&result=" + 0 + "&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
        lastBetValue = betAmount * 2;
        betAmount = lastBetValue;

        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();

        DecideNextPlayerTurn();
    }

    /// <summary>
    /// Opening settings pauses the video-call timer when one exists and hides its panel.
    /// </summary>
    public void SettingsBtn()
    {
        if (TimerUtility.instance != null)
        {
            TimerUtility.instance.StopTimerForVideoCall();
        }
        videoCallGO.transform.parent.gameObject.SetActive(false);
        SoundManager.instance.PlaySingle(buttonClickSound);
        settingPopUp.SetActive(true);
    }

    [PunRPC]
    public void CardsSeenByUsers(int usersWhoSawCards)
    {
        cardsSeen[usersWhoSawCards] = true;
    }
    /// <summary>
    /// Marks the seat packed on every client and lists it once. One second later
    /// CheckIfOnlyOnePlayerLeft checks for a last player or a Show.
    /// </summary>
    [PunRPC]
    public void IsPacked(int usersWhoPacked)
    {
		Debug.Log("is pack call" + usersWhoPacked);
        isPacked[usersWhoPacked] = true;
        if (!playersPacked.Contains(usersWhoPacked))
        {
            playersPacked.Add(usersWhoPacked);
        }

        Invoke("CheckIfOnlyOnePlayerLeft", 1f);
    }

    /// <summary>
    /// Set by the first winner report of a round and cleared in RestartGame.
    /// </summary>
    bool isWinnerAlreadyFound;

    /// <summary>
    /// Ends the round once. isWinnerAlreadyFound blocks repeats until RestartGame clears it, since
    /// Show and CheckIfOnlyOnePlayerLeft can both report a winner, and the latter from several
    /// clients. It lights the winner's animation at its ShowUserTurn position and pays out 1 second
    /// later.
    /// </summary>
    [PunRPC]
    public void WinnerForThisGameIs(int winnerID)
    {
        if (isWinnerAlreadyFound)
        {
            return;
        }
        isWinnerAlreadyFound = true;
		Debug.Log("Winner Fo this gameIs called");
        GetComponent<PhotonView>().RPC("IsThisFuncCalled", PhotonTargets.All);

        int playerValueShowTo = 0;
        int totalPlayer = seatsForPlayer.Count;
        for (int i = 0; i < totalPlayer; i++)
        {
            if (!playersPacked.Contains(seatsForPlayer[i]))
            {
                if (seatForThisPlayer != seatsForPlayer[i])
                {
                    playerValueShowTo = seatsForPlayer[i];
                }
            }
        }
        otherPlayerShowAgainst = playerValueShowTo;
        winnerForGameIs = winnerID;
        OffWinAnimation();
        if (!winAnimationList[ShowUserTurn(winnerForGameIs)].gameObject.activeSelf)
        {
            winAnimationList[ShowUserTurn(winnerForGameIs)].gameObject.SetActive(true);
        }

        Invoke("PotValueAddedToWinner", 1f);
        OffRightSign();
		Debug.Log(isPacked[otherPlayerShowAgainst]);
    }

    /// <summary>
    /// With more than two seats and exactly two unpacked, Show becomes available, e.g. 4 seats with
    /// 2 packed. When all but one seat have packed, e.g. 3 seats with 2 packed, the unpacked seat
    /// is broadcast as the winner. The turn controls and timer then stop.
    /// </summary>
    public void CheckIfOnlyOnePlayerLeft()
    {
		Debug.Log ("check Only player left");
        if (seatsForPlayer.Count > 2 && seatsForPlayer.Count - playersPacked.Count == 2)
        {
			Debug.Log ("SEAT PLAYER COUNT " + seatsForPlayer.Count);
            showBtn.SetActive(true);
        }
        if (seatsForPlayer.Count == playersPacked.Count + 1)
        {
			Debug.Log ("Player is packed");
            int totalPlayerAmong = seatsForPlayer.Count;
			Debug.Log(totalPlayerAmong);
            for (int i = 0; i < totalPlayerAmong; i++)
            {
                if (!playersPacked.Contains(seatsForPlayer[i]))
                {
                    winnerForGameIs = seatsForPlayer[i];
					Debug.Log("Winner Found As rest all packed. ID is: " + winnerForGameIs);
                    GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, winnerForGameIs);
                }
                else
                {
                    potAmountTxt.gameObject.SetActive(false);
                    timerImage.SetActive(false);
                }
            }
            seeCards.SetActive(false);
            betUiGO.SetActive(false);
            timer = 0;
            timeOver = true;
            startTimer = false;
            timerFiller.fillAmount = 0;
        }
		Debug.Log ("last line of check only player");
    }

    /// <summary>
    /// Only the winner's client moves the pot text to its own spot and posts the pot with result 1
    /// to the balance service. Two seconds later it restarts the game for everyone. Other clients
    /// just show the winner's name and stop the timer.
    /// </summary>
    public void PotValueAddedToWinner()
    {
        if (winnerForGameIs == seatForThisPlayer)
        {
            timer = 0;
            timeOver = true;
            startTimer = false;
            timerFiller.fillAmount = 0;
            timerImage.SetActive(false);
            iTween.MoveTo(potAmountTxt.gameObject, iTween.Hash("x", -72f, "y", -315, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=" + 1 + "&result=" + 1 + "&balance=" + totalPotValue;
            StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
            description.gameObject.SetActive(true);
            betUiGO.SetActive(false);
            description.text = "The winner is " + LoginScreenScript.userDetails.user_name;
            Invoke("ClosePotAmountTxt", 0.7f);
            Invoke("DelayRestart", 2f);
        }
        else
        {
            betUiGO.SetActive(false);
            description.gameObject.SetActive(true);
            description.text = "The winner is " + namesOfPlayersJoined[winnerForGameIs];
            timer = 0;
            timeOver = true;
            startTimer = false;
            timerFiller.fillAmount = 0;
            timerImage.SetActive(false);
        }
        OffWinAnimation();
    }

    /// <summary>
    /// Returns the pot text to its centre position and refreshes the shown balance from the stored
    /// user details.
    /// </summary>
    void ClosePotAmountTxt()
    {
        iTween.Stop(potAmountTxt.gameObject);
        potAmountTxt.transform.localPosition = new Vector3(5, 24, 0);
        potAmountTxt.gameObject.SetActive(false);
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
    }

    public void DelayRestart()
    {
        GetComponent<PhotonView>().RPC("RestartGame", PhotonTargets.All);
    }

    /// <summary>
    /// Moves playerTurnInGame to the next occupied, unpacked seat, recursing past empty or packed
    /// seats and wrapping from 4 to 0. With seats {0, 2, 3}, seat 3 packed and the turn at 2, it
    /// tries 3, wraps to 0 and picks 0. After more than 10 wraps the search returns without
    /// choosing. The chosen seat is broadcast, followed by this client's bet, pot and last bet if
    /// it has not packed.
    /// </summary>
    public void DecideNextPlayerTurn()
    {
        playerTurnInGame++;
        if (playerTurnInGame > 4)
        {
            playerTurnInGame = 0;
            Debug.Log("set it 0" + playerTurnInGame);
            turnWrapCount++;
            if (turnWrapCount > 10)
            {
                Debug.Log("return from infinate");
                turnWrapCount = 0;
                return;
            }
        }
		Debug.Log("GOTO  DecideNextPlayerTurn " + playerTurnInGame + " " + isPacked[playerTurnInGame] + " length " + isPacked.Length + " seatPlayerLenght " + seatsForPlayer.Count);
        try
        {
			Debug.Log("# seatplayer " + seatsForPlayer[playerTurnInGame]);
        }
        catch (Exception)
        {
			Debug.Log("no player in seat  " + playerTurnInGame);
        }
        if (seatsForPlayer.Contains(playerTurnInGame) && !isPacked[playerTurnInGame])
        {
			Debug.Log("player turn in game and is turn false");
            turnWrapCount = 0;
            GetComponent<PhotonView>().RPC("TellUsersNextPlayer", PhotonTargets.All, playerTurnInGame);
        }
        else
        {
            DecideNextPlayerTurn();
            return;
        }

        if (!isPacked[seatForThisPlayer])
        {
			Debug.Log("Update Pot ammount");
            GetComponent<PhotonView>().RPC("UpdatePotAmountAndBetAmount", PhotonTargets.All, betAmount, totalPotValue, lastBetValue, cardsSeen[seatForThisPlayer]);
        }
    }

    /// <summary>
    /// Every client adopts the new turn, resets the timer and moves the turn marker. One second
    /// later each client sets up its controls.
    /// </summary>
    [PunRPC]
    public void TellUsersNextPlayer(int turnOfPlayer)
    {
		Debug.Log(turnOfPlayer + "%% Player Turn");
        playerTurnInGame = turnOfPlayer;
        startTimer = false;
        timer = 0;
        timerFiller.fillAmount = 0;

        OffRightSign();
        rightSign[ShowUserTurn(playerTurnInGame)].gameObject.SetActive(true);

        Invoke("SetUIOnOffForPlayers", 1f);
    }

    /// <summary>
    /// Only the player whose turn it is sees the bet panel. If it has seen its cards and Show is
    /// hidden, it walks down from its own seat, wrapping 0 to 4, to the first occupied seat. Side
    /// Show is offered when that player has also seen its cards and more than two seats are filled.
    /// The timer restarts on every client.
    /// </summary>
    public void SetUIOnOffForPlayers()
    {
        if (playerTurnInGame == seatForThisPlayer)
        {
            betUiGO.SetActive(true);
            if (!showBtn.activeInHierarchy && cardsSeen[seatForThisPlayer])
            {
                previousPlayer = seatForThisPlayer;
                while (true)
                {
                    previousPlayer--;
                    if (previousPlayer < 0)
                    {
                        previousPlayer = 4;
                    }
                    if (seatsForPlayer.Contains(previousPlayer))
                    {
                        if (cardsSeen[previousPlayer] && seatsForPlayer.Count > 2)
                        {
                            sideShowBtn.SetActive(true);
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            betUiGO.SetActive(false);
        }
        startTimer = true;
    }

    /// <summary>
    /// Adopts the sender's bet, last bet and pot; the texts update 0.5 seconds later.
    /// </summary>
    [PunRPC]
    public void UpdatePotAmountAndBetAmount(long betAmountSent, long potAmountSent, long lastBetValueSent, bool isBlind)
    {
        betAmount = betAmountSent;
        lastBetValue = lastBetValueSent;
        totalPotValue = potAmountSent;
        Invoke("AssignAmountsToText", 0.5f);
    }

    public void AssignAmountsToText()
    {
        betAmountTxt.text = betAmount.ToString();
        potAmountTxt.text = totalPotValue.ToString();
    }

    /// <summary>
    /// Runs two timers. A side-show request left unanswered for 30 seconds is accepted
    /// automatically. The turn timer fills at 0.01675 per second and ends the turn at half full,
    /// after about 29.85 seconds. Only the client whose turn it is then packs; the others just stop
    /// their timers.
    /// </summary>
    void LateUpdate()
    {
        if (isAskedForSideShow)
        {
            sideShowTimer += Time.deltaTime;
            if (sideShowTimer > 30)
            {
                AcceptSideShow();
                acceptDeclineSideShowPopUp.SetActive(false);
                isAskedForSideShow = false;
            }
        }
        if (!startTimer)
        {
            return;
        }

        timer += Time.deltaTime;

        timerFiller.fillAmount = timer * 0.01675f;
        if (timerFiller.fillAmount >= 0.5)
        {
			Debug.Log("Time Over");
            startTimer = false;
            timeOver = true;
            if (playerTurnInGame == seatForThisPlayer)
            {
                Pack();
            }
        }
    }

    /// <summary>
    /// Hides every card, shrinks it to half scale, stacks it back at its dealing start point and
    /// turns this player's cards face down, ready for the next deal animation.
    /// </summary>
    public void CardsStartingPosition()
    {
        for (int i = 0; i < 3; i++)
        {
            cardsForMainPlayer[i].SetActive(false);
            cardsForPlayer1[i].SetActive(false);
            cardsForPlayer2[i].SetActive(false);
            cardsForPlayer3[i].SetActive(false);
            cardsForPlayer4[i].SetActive(false);

            cardsForMainPlayer[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cardsForPlayer1[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cardsForPlayer2[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cardsForPlayer3[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            cardsForPlayer4[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);

            cardsForMainPlayer[i].GetComponent<Image>().sprite = deckBG;
        }
        cardsForMainPlayer[0].transform.localPosition = new Vector3(-50, 437, 0);
        cardsForPlayer1[0].transform.localPosition = new Vector3(320.5f, 0, 0);
        cardsForPlayer2[0].transform.localPosition = new Vector3(-445f, -12, 0);
        cardsForPlayer3[0].transform.localPosition = new Vector3(-463, 361.5f, 0);
        cardsForPlayer4[0].transform.localPosition = new Vector3(372, 360.5f, 0);
        cardsForMainPlayer[1].transform.localPosition = new Vector3(-44, 440, 0);
        cardsForPlayer1[1].transform.localPosition = new Vector3(326.9f, 2.7f, 0);
        cardsForPlayer2[1].transform.localPosition = new Vector3(-428f, -5, 0);
        cardsForPlayer3[1].transform.localPosition = new Vector3(-446f, 368.5f, 0);
        cardsForPlayer4[1].transform.localPosition = new Vector3(389f, 367.5f, 0);
        cardsForMainPlayer[2].transform.localPosition = new Vector3(-36f, 437f, 0);
        cardsForPlayer1[2].transform.localPosition = new Vector3(335.1f, 0, 0);
        cardsForPlayer2[2].transform.localPosition = new Vector3(-406f, -12, 0);
        cardsForPlayer3[2].transform.localPosition = new Vector3(-424, 361.5f, 0);
        cardsForPlayer4[2].transform.localPosition = new Vector3(411, 360.5f, 0);
    }

    /// <summary>
    /// Resets all round state on every client. This covers Logic3Patti hands and hand-type lists,
    /// the seen and packed flags, the pot, the bet back to its starting value, and the buttons and
    /// cards. The next round is scheduled with the layout and deal pass at 6 s and boot collection
    /// at 9 s; the message closes at 5 s.
    /// </summary>
    [PunRPC]
    public void RestartGame()
    {
		Debug.Log("Restart Game");
        isGameRunning = false;
        isWinnerAlreadyFound = false;
        for (int i = 0; i < 5; i++)
        {
            Logic3Patti.instance.player[i].cardsForPlayer.Clear();
            cardsSeen[i] = false;
            isPacked[i] = false;
            Logic3Patti.instance.highestCard[i] = 0;
        }
        Logic3Patti.instance.listOfCardsDistributed.Clear();
        Logic3Patti.instance.isTrioAchieved.Clear();
        Logic3Patti.instance.isPureSequenceAchieved.Clear();
        Logic3Patti.instance.isSequenceAchieved.Clear();
        Logic3Patti.instance.isColorAchieved.Clear();
        Logic3Patti.instance.isPairAchieved.Clear();
        Logic3Patti.instance.cardDistributionForPlayerNo = 0;
        playersPacked.Clear();

        timeOver = false;
        startTimer = false;

        timerImage.SetActive(false);
        totalPotValue = 0;
        potAmountTxt.text = totalPotValue.ToString();

        if (LoginScreenScript.maxBetLimitInt == 0)
        {
            betAmount = 100000;
        }
        else
        {
            betAmount = LoginScreenScript.maxBetLimitInt / 5;
        }

        betAmountTxt.text = betAmount.ToString();
        lastBetValue = betAmount;

        chaalBtn.SetActive(false);
        showBtn.SetActive(false);
        blindBtn.SetActive(true);
        sideShowBtn.SetActive(false);
        betUiGO.SetActive(false);
        Invoke("CloseDescription", 5f);
        description.text = "New Game Will Start Shortly..";
        CardsStartingPosition();
        for (int i = 0; i < 3; i++)
        {
            cardsForMainPlayer[i].GetComponent<Image>().sprite = deckBG;
            cardsForPlayer1[i].GetComponent<Image>().sprite = deckBG;
            cardsForPlayer2[i].GetComponent<Image>().sprite = deckBG;
            cardsForPlayer3[i].GetComponent<Image>().sprite = deckBG;
            cardsForPlayer4[i].GetComponent<Image>().sprite = deckBG;
        }
        Invoke("DelayedCallOnOff", 6f);
        Invoke("CollectBootFromPlayers", 9f);
    }

    /// <summary>
    /// Puts the pot text back at its centre position and shows it again before the next boot.
    /// </summary>
    void CloseDescription()
    {
        potAmountTxt.transform.localPosition = new Vector3(5, 24, 0);
        potAmountTxt.gameObject.SetActive(true);
        description.gameObject.SetActive(false);
    }


    /// <summary>
    /// Standing up leaves the room exactly as LeaveRoom does.
    /// </summary>
    public void StandUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        LeaveRoom();
    }

    /// <summary>
    /// Closing settings resumes the video-call panel and timer, but only in paid games.
    /// </summary>
    public void ClosePopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        settingPopUp.SetActive(false);
        if (!LoginScreenScript.isGameFree)
        {
            videoCallGO.transform.parent.gameObject.SetActive(true);
            TimerUtility.instance.StartTimerForVideoCall();
        }
    }

    public void PurchaseCoins()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        CoinPopUp.SetActive(true);
        if (TimerUtility.instance != null)
        {
            TimerUtility.instance.StopTimerForVideoCall();
        }
        videoCallGO.transform.parent.gameObject.SetActive(false);
    }

    public string Url;
    int coinAmountValue = new int();
    /// <summary>
    /// Builds the payment page address from the user name and the chosen amount and stores it in
    /// Url; this method only builds it.
    /// </summary>
    public void CoinPurchase(int valueOfCoins)
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        coinAmountValue = valueOfCoins;
        Url = "http://game-server.example/payumoney/payonline.php?first_name=" + LoginScreenScript.userDetails.user_name + "&last_name=aa&mobile_no=0000000000&total_amount=" + coinAmountValue;
    }

    public void ClosePurchaseCoinPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        CoinPopUp.SetActive(false);
        if (!LoginScreenScript.isGameFree)
        {
            videoCallGO.transform.parent.gameObject.SetActive(true);
            TimerUtility.instance.StartTimerForVideoCall();
        }
    }

    public void OpenInfoPopUp(GameObject infoPopUp)
    {
        infoPopUp.SetActive(true);
        SoundManager.instance.PlaySingle(buttonClickSound);
    }

    public void CloseInfoPopUp(GameObject infoPopUp)
    {
        infoPopUp.SetActive(false);
        SoundManager.instance.PlaySingle(buttonClickSound);
    }

    public void OpenCloseInAppPanel(bool value)
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        videoCallInAppPanel.SetActive(value);
    }

    /// <summary>
    /// Sends action 1 for the stored requester, then asks every client to refresh its own friend
    /// and pending-request lists.
    /// </summary>
    public void AcceptFriendRequest(GameObject panel)
    {
        string url1 = "http://game-server.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=" + 1;
        StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(url1));
        panel.SetActive(false);
        GetComponent<PhotonView>().RPC("GetFriendsListDetail", PhotonTargets.All);
        GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
    }

    /// <summary>
    /// Sends action 0 for the stored requester, then asks every client to refresh its
    /// pending-request list.
    /// </summary>
    public void RejectFriendRequest(GameObject panel)
    {
        string url1 = "http://game-server.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=" + 0;
        StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(url1));
        panel.SetActive(false);
        GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
    }

    /// <summary>
    /// Each receiving client queries the list for its own logged-in user, not for the sender.
    /// </summary>
    [PunRPC]
    public void GetFriendsListDetail()
    {
        string urlForFollowers = "http://game-server.example/casino-game/ws/friend-list.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendsDetails(urlForFollowers));
		Debug.Log("teeenpati friends");
    }

    [PunRPC]
    public void GetRequestListDetail()
    {
        string urlForRequestList = "http://game-server.example/casino-game/ws/friend-request-pending.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendRequestDetails(urlForRequestList));
		Debug.Log("teeenpati friends request");
    }
    #region Profile Picture
    public RawImage profilePic;
    public Image profPicImg;
    private Texture2D img;

    /// <summary>
    /// Loads the user's own picture only when a Facebook session exists and a picture link is
    /// stored.
    /// </summary>
    private void GetProfilePic()
    {
        if (FB.IsLoggedIn)
        {
            if (LoginScreenScript.userDetails.profile_picture != string.Empty)
            {
                StartCoroutine(fetchProfilePic(LoginScreenScript.userDetails.profile_picture));
            }
        }
    }

    /// <summary>
    /// Reads data.url from a Graph result and loads that picture. Errors and cancelled requests are
    /// ignored.
    /// </summary>
    private void ProfilePhotoCallback(IGraphResult result)
    {

        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            IDictionary dataDictionary = result.ResultDictionary["data"] as IDictionary;
            string photoURL = dataDictionary["url"] as string;

            StartCoroutine(fetchProfilePic(photoURL));

        }
    }
    /// <summary>
    /// Waits for the download to finish before applying its texture to the user's own picture.
    /// </summary>
    private IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        profilePic.texture = www.texture;
    }

    /// <summary>
    /// An empty link starts no download, so the image keeps its current texture.
    /// </summary>
    private IEnumerator fetchAllProfilePic(RawImage img, string url)
    {
        if (url != string.Empty)
        {
            WWW www = new WWW(url);
            yield return www;
            img.texture = www.texture;
        }
    }
    #endregion

    /// <summary>
    /// Polled every 10 seconds from OnEnable. It sends get_set 0 with zero result and balance,
    /// unlike the deduction requests, which send get_set 1.
    /// </summary>
    public void CheckUserBalance()
    {
        string Url = "http://game-server.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=" + 0+ "&result=" + 0+ "&balance=" +  0;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
    }

    public void SoundOnOff(Text Texts)
    {
        SoundManager.instance.SoundOnOff(Texts);
    }

    /// <summary>
    /// Opens the invite list, loads friends through FriendsDetailManager and pauses the video call.
    /// </summary>
    public void InviteFriends()
    {
        friendsListInviteObj.SetActive(true);
        FriendsDetailManager.instance.GetFriendsListDetails();
        videoCallGO.SetActive(false);
        if (TimerUtility.instance != null)
        {
            TimerUtility.instance.StopTimerForVideoCall();
        }
    }

    /// <summary>
    /// Closes the invite list and clears its entries; paid games resume the video-call panel and
    /// timer.
    /// </summary>
    public void CloseInviteFriendsPopUp()
    {
        friendsListInviteObj.SetActive(false);
        FriendsDetailManager.instance.ClearFriendList();
        if (!LoginScreenScript.isGameFree)
        {
            videoCallGO.transform.parent.gameObject.SetActive(true);
            TimerUtility.instance.StartTimerForVideoCall();
        }
    }
}
