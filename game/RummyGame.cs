/*
 * Runs one client's side of a networked five-seat rummy table on Photon: connecting, joining or
 * creating a room, claiming a seat, sharing each player's details, dealing, turn rotation with a
 * countdown, drawing and discarding, sorting, finishing and restarting. Control is a chain of
 * callbacks and timed Invoke calls: OnEnable, OnJoinedLobby, OnConnectedToMaster, OnJoinedRoom,
 * DelayedSeatJoining, SeatNoAssigned and CheckIfSeatAssigned, GetListOfPlayersJoinedInRoom,
 * DelayedCallOnOff, SetOnOffPlayerBg, then AssignToParticularPlayer. Clients agree on state only
 * through RPCs on the same PhotonView: occupied seats, per-seat names, ids, balances and pictures,
 * packed seats and the current turn. The client whose seat equals turnOfPlayerToStart deals
 * through LogicRummy and broadcasts the remaining deck and every seat's 13 cards. Many steps
 * depend on these delays, so changing one timing can let a step run before the data it reads has
 * arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every RPC goes through GetComponent&lt;PhotonView&gt;() on this object, so each client needs
/// this component on the matching view. The static instance is set in both Awake and OnEnable, so
/// the most recently enabled copy is the one others reach.
/// </summary>
public class RummyGame : MonoBehaviour
{
    /// <summary>
    /// Card sprites are looked up as spritesForCards[type - 1].valueOfCards[value - 1]. For
    /// example, type 2 and value 5 gives spritesForCards[1].valueOfCards[4]. Types 1 to 4 are filed
    /// as spades, hearts, clubs and diamonds in AssignCardTypes and SortCards.
    /// </summary>
    public SpritesForCardsRummy[] spritesForCards;
    public Sprite defaultCard;
    /// <summary>
    /// Used for card value 53, and for the picked joker card when ReturnTypeOfCard or
    /// ReturnValueOfCard gives 0 for it.
    /// </summary>
    public Sprite jokerCard;
    public static RummyGame instance;

    /// <summary>
    /// Occupied seats 0..4, this client's own included, in the order they became known rather than
    /// in seat order. SeatsAlreadyTaken keeps the entries distinct. Turn rotation, the win check
    /// and the table layout all read it.
    /// </summary>
    public List<int> seatsForPlayer;
    /// <summary>
    /// Stays 0 until SeatNoAssigned runs, so any handler that compares against it before then
    /// treats this client as seat 0.
    /// </summary>
    public int seatForThisPlayer;

    public string UserId;

    //Values
    public string previousRoom;
    /// <summary>
    /// True when this client created the room. It picks the shorter delays in OnJoinedRoom and
    /// DelayedSeatJoining and skips the joiner's extra player count. RestartGame sets it back to
    /// false.
    /// </summary>
    public bool createdNewRoom;
    public GameObject[] inviteFriendObj;
    public GameObject[] playerDetailObj;
    /// <summary>
    /// Set at the start of AssignToParticularPlayer and cleared by ShowFinishScreen, ShowNow and
    /// RestartGame. A client that joins late only learns it through GameRunningOrNot.
    /// </summary>
    public bool isGameRunning;
    /// <summary>
    /// Local counter. It goes up once per GetListOfPlayersJoinedInRoom call received while seated,
    /// plus once in DelayedSeatJoining for a joiner, and down in RemovePlayerIndex. It is never
    /// recounted from seatsForPlayer, so it depends on each RPC arriving exactly once.
    /// </summary>
    public int playersJoined;
    public Text description;
    public Text nameOfPlayer;
    public Text balanceOfPlayer;
    public List<int> spadeList;
    public List<int> heartList;
    public List<int> clubList;
    public List<int> diamondList;
    public int positionIncrementer;
    public GameObject sortBtn;
    public GameObject jokerCardDeck;
    public Image jokerImage;
    public Image openCardFromDeck;
    /// <summary>
    /// SortCards fills these by suit: first spades, second hearts, third clubs, fourth diamonds,
    /// fifth jokers. LateSortedCardAssign moves each group under the sortedDeckList entry with the
    /// same index. Nothing in this class adds to sixthGroup.
    /// </summary>
    public List<GameObject> firstGroup, secondGroup, thirdGroup, fourthGroup, fifthGroup, sixthGroup;
    public GameObject deckImage, hiddenDeckCard, openCardToMove;
    public bool isCardDrawn;
    public GameObject cardNo14;
    /// <summary>
    /// The arrays from here through profilePicLink are indexed by seat number 0..4. The Send* RPCs
    /// write them and RemovePlayerIndex blanks a seat's entries, whereas namesOfPlayersJoinedTxt
    /// below is indexed by screen slot 0..3.
    /// </summary>
    public Text[] namesOfPlayersJoinedTxt;
    public string[] namesOfPlayersJoined;
    public string[] idOfPlayersJoined;
    public string[] finalBalenceOfPlayersJoined;
    public string[] profilePicLink;
    public RawImage[] profileImgsList;
    public RawImage[] profilePicInfoPopUp;
    public GameObject[] infoPopUpList;
    public GameObject requestPopUp;
    /// <summary>
    /// This seat deals, answers CheckIfGameIsRunning, triggers DelayRestart and packs on timeout.
    /// DecideNextPlayerTurn and TellUsersNextPlayer set it to the current turn, so these duties
    /// move with the turn.
    /// </summary>
    public int turnOfPlayerToStart; //Player Turn To start
    public int playerTurnInGame; //Player Turn in game
    public bool isPlayedOnce;
    public GameObject betUiGO;
    public bool isMyTurn = true;
    public bool startTimer;
    public Image[] timerFiller;
    /// <summary>
    /// Integer x positions of the 13 hand cards, taken once SpreadCards has settled. CardNo14On
    /// appends the drawn card's x.
    /// </summary>
    public List<float> positionsTaken;
    public bool isCardDiscarded;
    /// <summary>
    /// Indexed by seat, so it needs at least five entries. playersPacked holds the distinct packed
    /// seats and is compared with seatsForPlayer.Count to detect a last player standing.
    /// </summary>
    public bool[] isPacked;
    public List<int> playersPacked;
    public int winnerForGameIs;
    public GameObject winnerPopUp;
    public Sprite deckBG;
    public List<Image> winAnimationList = new List<Image>();
    public GameObject[] winnerPopUpUsers;
    public Text[] winnerPopUpUserNameTxt;
    public Transform cardsParent;
    public GameObject finishScreen;
    public GameObject[] cardImagesInFinish;
    public Transform finishCardsParent;
    /// <summary>
    /// This client's hand values. Each index matches the same index in cardsForMainPlayer: a
    /// discard overwrites one entry, SortCards rewrites it in suit order, SetsToBeChecked rewrites
    /// it in finish-group order, and DoneBtn broadcasts its first 13 entries.
    /// </summary>
    public int[] listOfValuesOfCards;
    public Image jokerFinishScreen;
    public CardImagesInWinnerScreen[] cardImagesInWinnerScreen;
    public GameObject videoCallGO;
    public GameObject videoCallInAppPanel;
    public GameObject CoinPopUp;
    public AudioClip buttonClickSound;
    public AudioClip packBtnSound, discardBtnSound, finishBtnSound, cardClickedSound;

    public GameObject loadingScreen;
    public Text roomNameTxt;
    /// <summary>
    /// The room name shown to players. For a joiner it is copied from
    /// LoginScreenScript.roomNameToBeJoined in OnJoinedRoom.
    /// </summary>
    public string createdRoomName;
    /// <summary>
    /// Numeric id of the player whose friend request is showing. AcceptFriendRequest and
    /// RejectFriendRequest send it to the web service.
    /// </summary>
    private int playerWhoSentReq;
    public Sprite defaultPlayerImage;

    /// <summary>
    /// Holds the index of the open card picked in CallFunctionToAssignValues; afterwards it is only
    /// logged.
    /// </summary>
    int randomNumberFromExtraListOfLogicRummy;

    /// <summary>
    /// isMyTurn starts true from its initializer; clearing it here blocks drawing before any deal.
    /// </summary>
    public void Awake()
    {
        instance = this;
        PhotonNetwork.autoJoinLobby = true;
        isMyTurn = false;
    }
    
    /// <summary>
    /// Both branches call ConnectUsingSettings. When already connected the lobby step runs at once;
    /// otherwise it runs after 1 s. CancelInvoke before InvokeRepeating stops re-enabling from
    /// stacking a second 10-second balance poll, and the first poll fires immediately.
    /// </summary>
    void OnEnable()
    {
        description.text = "Joining..";    
        instance = this;
        nameOfPlayer.text = LoginScreenScript.userDetails.user_name;
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
        if (PhotonNetwork.connected)
        {
            UnityEngine.Debug.Log("Is Connected and join new lobby");
            PhotonNetwork.ConnectUsingSettings("1");
            PhotonNetwork.autoJoinLobby = true;
            OnJoinedLobby();
        }
        else
        {
            UnityEngine.Debug.Log("Is Not Connected and join new lobby in 1 sec");
            PhotonNetwork.ConnectUsingSettings("1");
            PhotonNetwork.autoJoinLobby = true;
            Invoke("OnJoinedLobby", 1f);
        }
        GetProfilePic();
        CancelInvoke("CheckUserBalance");
        InvokeRepeating("CheckUserBalance", 0, 10f);
    }

    /// <summary>
    /// Also called directly from OnJoinedLobby, so it can run more than once per connection. A
    /// named room from the login scene is joined. Otherwise a room is created whose name is a
    /// prefix, the bet limit, "_" and a random number 0..4999 (the int Range upper bound is
    /// exclusive); bet 100 and roll 42 give "RummyPublic100_42".
    /// </summary>
    public void OnConnectedToMaster()
    {
        UserId = PhotonNetwork.player.UserId;
        if (PhotonNetwork.connected)
        {
            
            if(!String.IsNullOrEmpty(LoginScreenScript.roomNameToBeJoined))
            {
                PhotonNetwork.JoinRoom(LoginScreenScript.roomNameToBeJoined);
            }
            else
            {
                // The prefix is Private for any private game, Public for a free public game and
                // Paid for a paid public game. Every room allows 5 players, one per seat, and
                // keeps a disconnected player's slot for 5000 ms.
                createdNewRoom = true;
                if (LoginScreenScript.isGameFree)
                {
                    UnityEngine.Debug.Log("Is Game Free");
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int roomNo = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                    }
                    else
                    {
                        int roomNo = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                    }
                }
                else
                {
                    // Only paid games created on this path show the video call panel and start its
                    // timer.
                    videoCallGO.SetActive(true);
                    videoCallGO.transform.parent.gameObject.SetActive(true);
                    TimerUtility.instance.StartTimerForVideoCall();
                    UnityEngine.Debug.Log("Game is Paid");
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int roomNo = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                    }
                    else
                    {
                        int roomNo = UnityEngine.Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Besides acting as the Photon callback, OnEnable calls it directly and through Invoke. While
    /// disconnected it restarts the connection and calls itself again every second until connected,
    /// then continues with OnConnectedToMaster.
    /// </summary>
    public void OnJoinedLobby()
    {
        if (PhotonNetwork.connected)
        {
            UnityEngine.Debug.Log("On joined lobby");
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
    /// Creates a room with the same naming rules as OnConnectedToMaster and marks this client as
    /// creator, so the shorter creator delays apply. Unlike that path, the paid branch here does
    /// not start the video call.
    /// </summary>
    public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        createdNewRoom = true;
        UnityEngine.Debug.Log("Created New Room");
        if (LoginScreenScript.isGameFree)
        {
            UnityEngine.Debug.Log("Is Game Free");
            if(LoginScreenScript.isGamePrivate)
            {
                int roomNo = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
            }
            else
            {
                int roomNo = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
            }
        }
        else
        {
            UnityEngine.Debug.Log("Game is Paid");
            if (LoginScreenScript.isGamePrivate)
            {
                int roomNo = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
            }
            else
            {
                int roomNo = UnityEngine.Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
            }
        }
    }

    /// <summary>
    /// The "Rummy" check makes sure this table only stays in a room whose name contains "Rummy". A
    /// rummy room first gets two broadcast questions, so seated players can report a running game
    /// and the last starting turn. Seat joining is then delayed, 3 s for a joiner and 1 s for the
    /// creator, to let those answers land.
    /// </summary>
    public void OnJoinedRoom()
    {
        string roomName = PhotonNetwork.room.Name;
        UnityEngine.Debug.Log("Room Name: " + roomName);
        if(roomName.Contains("Rummy"))
        {
            GetComponent<PhotonView>().RPC("CheckIfGameIsRunning", PhotonTargets.All, null);
            GetComponent<PhotonView>().RPC("checkTurnInGame", PhotonTargets.All, null);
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
            return;
        }
        else
        {
            // Leaves any other room, forgets the requested name and creates a fresh rummy room,
            // using the same naming as OnConnectedToMaster.
            PhotonNetwork.LeaveRoom();
            LoginScreenScript.roomNameToBeJoined = null;
            createdNewRoom = true;
            if (LoginScreenScript.isGameFree)
            {
                UnityEngine.Debug.Log("Is Game Free");
                if (LoginScreenScript.isGamePrivate)
                {
                    int roomNo = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                }
                else
                {
                    int roomNo = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "RummyPublic" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                }
            }
            else
            {
                UnityEngine.Debug.Log("Game is Paid");
                if (LoginScreenScript.isGamePrivate)
                {
                    int roomNo = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "RummyPrivate" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                }
                else
                {
                    int roomNo = UnityEngine.Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "RummyPaid" + LoginScreenScript.maxBetLimitInt + "_" + roomNo;
                }
            }
            return;
        }
        
    }

    /// <summary>
    /// A joiner counts itself once here; the creator does not. The order of the two timed calls
    /// differs. The creator picks its seat at 0.5 s and polls at 1.5 s. A joiner polls at 1 s so
    /// existing players' SeatsAlreadyTaken replies fill seatsForPlayer, then picks at 3 s, avoiding
    /// those seats.
    /// </summary>
    void DelayedSeatJoining()
    {
        if (isGameRunning)
        {
            // Only informs the player. The seat is still claimed below, and SeatNoAssigned then
            // marks it as packed for the running round.
            ShowPopUp.instance.ShowOneButtonDialogue("Waiting for game to complete and new game to start..!", "Okay", ShowPopUp.instance.DisableScreen);
        }
        if(!createdNewRoom)
        {
            playersJoined++;
            LogicRummy.noOfPlayersConnected++;
        }
        description.text = "Room Joined..";
        if (createdNewRoom)
        {
            Invoke("SeatNoAssigned", 0.5f);
            Invoke("DelaySeatAssignedCall", 1.5f);
        }
        else
        {
            Invoke("DelaySeatAssignedCall", 1f);
            Invoke("SeatNoAssigned", 3f);
        }
    }
    void DelaySeatAssignedCall()
    {
        GetComponent<PhotonView>().RPC("CheckIfSeatAssigned", PhotonTargets.All, null);
    }

    /// <summary>
    /// Set once SeatNoAssigned has picked a seat. It gates the replies in CheckIfSeatAssigned,
    /// GetListOfPlayersJoinedInRoom and checkTurnInGame, and whether RestartGame runs at all.
    /// </summary>
    bool isSeatAssigned;
    /// <summary>
    /// Every seated client answers a poll by rebroadcasting its seat, which fills the asker's
    /// seatsForPlayer. A client whose finish screen is open when the poll arrives restarts its own
    /// round right away.
    /// </summary>
    [PunRPC]
    public void CheckIfSeatAssigned()
    {
        UnityEngine.Debug.Log("Check if seat is assigned");
        if(isSeatAssigned)
        {
            GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        }
        if (finishScreen.activeSelf)
        {
            RestartGame();
        }
    }

    /// <summary>
    /// Only ever set to 1; a "not running" answer is never sent.
    /// </summary>
    int gameRunningInt;
    /// <summary>
    /// Only the seat holding turnOfPlayerToStart answers, and only while a game runs. With no
    /// answer, the asker keeps its own isGameRunning value.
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

    [PunRPC]
    public void GameRunningOrNot(int gameRunningOrNot)
    {
        if(gameRunningOrNot == 1)
        {
            isGameRunning = true;
        }
    }

    

    /// <summary>
    /// Retries random seats 0..4 until one is not in seatsForPlayer. The loop ends only if at least
    /// one of the five seats is free. A player seated during a running game is broadcast as packed
    /// so it sits out that round. The final RPC asks every client to rebroadcast its details.
    /// </summary>
    public void SeatNoAssigned()
    {
        int seatNo;
        do
        {
            seatNo = UnityEngine.Random.Range(0, 5);
        }
        while (seatsForPlayer.Contains(seatNo));
        isSeatAssigned = true;
        seatsForPlayer.Add(seatNo);
        seatForThisPlayer = seatNo;
        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        if (isGameRunning)
        {
            GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        }
        GetComponent<PhotonView>().RPC("GetListOfPlayersJoinedInRoom", PhotonTargets.All, null);
    }

    /// <summary>
    /// The four Send* handlers store a value at the sender's seat index, so seatNo must lie within
    /// the array length (0..4).
    /// </summary>
    [PunRPC]
    public void SendNames(int seatNo,string username)
    {
        namesOfPlayersJoined[seatNo] = username;
        UnityEngine.Debug.Log("Seat For this player: " + seatNo + " Name: " + username);
    }
    [PunRPC]
    public void SendIds(int seatNo, string playerId)
    {
        idOfPlayersJoined[seatNo] = playerId;
        UnityEngine.Debug.Log("Seat For this player: " + seatNo + " id: " + playerId);
    }
    [PunRPC]
    public void SendBalence(int seatNo, string username, string balence)
    {
        finalBalenceOfPlayersJoined[seatNo] = balence;
        UnityEngine.Debug.Log("Seat For this player: " + seatNo + " Name: "+ username +" Balence: "+ balence);
    }
    [PunRPC]
    public void SendProfileLink(int seatNo, string profilePhotoLink)
    {
        profilePicLink[seatNo] = profilePhotoLink;
    }

    /// <summary>
    /// Sent to everyone, but only the client whose user id matches shows the popup. The sender's
    /// name is found by locating its id in idOfPlayersJoined. That id must be present, because
    /// Array.IndexOf returns -1 otherwise and the name lookup throws.
    /// </summary>
    [PunRPC]
    public void SendRequestPopUp(string playerId,string playerIDWhoSentReq)
    {
        if(playerId == LoginScreenScript.userDetails.id)
        {
            print("playerId " + playerId);
            requestPopUp.SetActive(true);
            requestPopUp.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = namesOfPlayersJoined[Array.IndexOf(idOfPlayersJoined, playerIDWhoSentReq)] + " Send you a Friend Request ?";
            // The sender id must parse as an int. It is kept for the accept and reject web calls.
            playerWhoSentReq = int.Parse(playerIDWhoSentReq);
        }
    }

    public void SendFriendRequest()
    {
        GetComponent<PhotonView>().RPC("SendRequestPopUp", PhotonTargets.All, LoginScreenScript.requestedPlayerid.ToString(), LoginScreenScript.userDetails.id);
    }

    /// <summary>
    /// Runs on every client each time a new seat is claimed. Every seated client counts one more
    /// player and rebroadcasts its seat, name, id, balance and picture link, so all clients refill
    /// their per-seat arrays. DelayedCallOnOff is debounced: each call cancels the pending one, so
    /// a burst of joins leads to a single run 4 s after the last.
    /// </summary>
    [PunRPC]
    public void GetListOfPlayersJoinedInRoom()
    {
        if (!isSeatAssigned)
        {
            return;
        }
        playersJoined++;
        LogicRummy.noOfPlayersConnected++;
        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name);
        GetComponent<PhotonView>().RPC("SendIds", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.id);
        GetComponent<PhotonView>().RPC("SendBalence", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name, LoginScreenScript.userDetails.final_balance.ToString());
        GetComponent<PhotonView>().RPC("SendProfileLink", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.profile_picture.ToString());
        if (!isGameRunning)
        {
            CancelInvoke("DelayedCallOnOff");
            Invoke("DelayedCallOnOff", 4);
        }
    }
    
    /// <summary>
    /// Adding only when absent keeps seatsForPlayer free of duplicates, however many times a seat
    /// is rebroadcast.
    /// </summary>
    [PunRPC]
    public void SeatsAlreadyTaken(int seatsTaken)
    {
        if (!seatsForPlayer.Contains(seatsTaken))
        {
            seatsForPlayer.Add(seatsTaken);
        }
        
    }

    
    /// <summary>
    /// Rebroadcasts this client's name and redraws the table using LogicRummy's connected count.
    /// With at least two known seats, the starting seat has LogicRummy deal, calling
    /// AssignCardsToPlayers five times. Every client then runs CallFunctionToAssignValues 3 s
    /// later, but only the dealer acts there.
    /// </summary>
    void DelayedCallOnOff()
    {
        UnityEngine.Debug.Log("DelayedCallOnOff Called");
        
        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer,LoginScreenScript.userDetails.user_name);
        SetOnOffPlayerBg(LogicRummy.noOfPlayersConnected);
        if(seatsForPlayer.Count > 1)
        {
            if (turnOfPlayerToStart == seatForThisPlayer)
            {
                for(int i=0;i<5;i++)
                {
                    UnityEngine.Debug.Log("Assign Cards To Players");
                    LogicRummy.instance.AssignCardsToPlayers();
                }
            }
            Invoke("CallFunctionToAssignValues", 3f);
        }
    }

    /// <summary>
    /// Runs its body only on the dealer. Every remaining deck card goes out as its own RPC along
    /// with the list length; receivers append until their list reaches that length, so the dealer's
    /// full list does not grow. For example, 40 remaining cards mean 40 RPCs. Then an open card is
    /// picked at random and each occupied seat's first 13 cards go out with the joker and open
    /// card, so every occupied seat needs at least 13 dealt cards here.
    /// </summary>
    public void CallFunctionToAssignValues()
    {
        if (seatForThisPlayer == turnOfPlayerToStart)
        {
            for (int i = 0; i < LogicRummy.instance.remainingCardsFromDecks.Count; i++)
            {
                GetComponent<PhotonView>().RPC("AssignRemainingCardsFromDeck", PhotonTargets.All, LogicRummy.instance.remainingCardsFromDecks.Count, LogicRummy.instance.remainingCardsFromDecks[i]);
            }
            int randomNumber = UnityEngine.Random.Range(0, LogicRummy.instance.remainingCardsFromDecks.Count);
            UnityEngine.Debug.Log("Assign open card");
            // Logs openCardNo before the assignment on the next line, so it shows the previous
            // value.
            UnityEngine.Debug.Log("Open card No: " + LogicRummy.instance.openCardNo);
            // The open card stays in remainingCardsFromDecks here. AssignCardTypes removes it on
            // every client once the hand is shown.
            LogicRummy.instance.openCardNo = LogicRummy.instance.remainingCardsFromDecks[randomNumber];
            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                GetComponent<PhotonView>().RPC("AssignValuesOfCards", PhotonTargets.All,
                    seatsForPlayer[i],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[0],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[1],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[2],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[3],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[4],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[5],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[6],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[7],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[8],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[9],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[10],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[11],
                    LogicRummy.instance.player[seatsForPlayer[i]].cardsForPlayer[12],
                    LogicRummy.instance.randomJokerFromCards,
                    LogicRummy.instance.openCardNo);
            }
            randomNumberFromExtraListOfLogicRummy = randomNumber;
        }
    }

    /// <summary>
    /// Appends only while the local list is shorter than the sender's length, so a client that
    /// already holds the full deck ignores the rest.
    /// </summary>
    [PunRPC]
    public void AssignRemainingCardsFromDeck(int lenghtOfList, int valuesOfCardsRemaining)
    {
        if(LogicRummy.instance.remainingCardsFromDecks.Count < lenghtOfList)
        {
            LogicRummy.instance.remainingCardsFromDecks.Add(valuesOfCardsRemaining);
        }
    }
    /// <summary>
    /// If the seat's list already has more than one entry, indices 0..12 are overwritten (the
    /// dealer's own copy, or a new round); otherwise 13 values are appended. Every per-seat call
    /// also sets the joker and open card, with the same values each time. The open pile image is
    /// then refreshed: 53 shows the joker sprite, any other value uses the type and value lookup.
    /// </summary>
    [PunRPC]
    public void AssignValuesOfCards(int seatOfPlayer, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, int value9, int value10, int value11, int value12, int value13,int jokerValue,int openCardValue)
    {
        if (LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Count > 1)
        {
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[0] = value1;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[1] = value2;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[2] = value3;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[3] = value4;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[4] = value5;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[5] = value6;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[6] = value7;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[7] = value8;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[8] = value9;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[9] = value10;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[10] = value11;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[11] = value12;
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer[12] = value13;
            LogicRummy.instance.randomJokerFromCards = jokerValue;
            LogicRummy.instance.openCardNo = openCardValue;
        }
        else
        {
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value1);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value2);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value3);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value4);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value5);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value6);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value7);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value8);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value9);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value10);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value11);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value12);
            LogicRummy.instance.player[seatOfPlayer].cardsForPlayer.Add(value13);
            LogicRummy.instance.randomJokerFromCards = jokerValue;
            LogicRummy.instance.openCardNo = openCardValue;
        }
        jokerCardDeck.SetActive(true);
        if(LogicRummy.instance.openCardNo == 53)
        {
            UnityEngine.Debug.Log("Opencard no: " + LogicRummy.instance.openCardNo);
            openCardFromDeck.sprite = jokerCard;
        }
        else
        {
            UnityEngine.Debug.Log("Opencard no: " + LogicRummy.instance.openCardNo);
            int typeOfCardValue1 = LogicRummy.instance.ReturnTypeOfCard(LogicRummy.instance.openCardNo);
            int valueOfCardValue1 = LogicRummy.instance.ReturnValueOfCard(LogicRummy.instance.openCardNo);

            openCardFromDeck.sprite = spritesForCards[typeOfCardValue1 - 1].valueOfCards[valueOfCardValue1 - 1];
        }
        
    }

    /// <summary>
    /// Steps cyclically from the last stored starter to the next occupied seat, wrapping 4 to 0,
    /// and stores the result in PlayerPrefs on this device. The first game starts the search from
    /// 0, so seat 1 is tried first: seats {0,3} give 3, and the next game goes 4, then 0.
    /// seatsForPlayer must hold at least one seat from 0..4 or the loop never ends. Every client
    /// that calls this broadcasts its own result.
    /// </summary>
    public void DecidePlayerToStartWith()
    {
        UnityEngine.Debug.Log("Decide Player To Start With");

        if(isPlayedOnce)
        {
            UnityEngine.Debug.Log("It Has played once");
            turnOfPlayerToStart = PlayerPrefs.GetInt("LastTurn");
            while (true)
            {
                turnOfPlayerToStart++;
                if (turnOfPlayerToStart > 4)
                {
                    turnOfPlayerToStart = 0;
                }
                UnityEngine.Debug.Log("turn of player to start" + turnOfPlayerToStart);
                if (seatsForPlayer.Contains(turnOfPlayerToStart))
                {
                    PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStart);
                    PlayerPrefs.Save();
                    break;
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("It has not played anytime");
            turnOfPlayerToStart = 0;
            while (true)
            {
                turnOfPlayerToStart++;
                if (turnOfPlayerToStart > 4)
                {
                    turnOfPlayerToStart = 0;
                }
                UnityEngine.Debug.Log("turn of player to start" + turnOfPlayerToStart);
                if (seatsForPlayer.Contains(turnOfPlayerToStart))
                {
                    PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStart);
                    PlayerPrefs.Save();
                    break;
                }
            }
            isPlayedOnce = true;
            PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStart);
            PlayerPrefs.Save();
        }
        playerTurnInGame = turnOfPlayerToStart;
        GetComponent<PhotonView>().RPC("TellUsersPlayerToStartWith", PhotonTargets.All, playerTurnInGame);
    }

    /// <summary>
    /// Seated clients that have already played answer with their stored last starter.
    /// setCurrentTurn applies it only on clients that are still unseated, so a newcomer continues
    /// the room's rotation instead of starting again from 0.
    /// </summary>
    [PunRPC]
    public void checkTurnInGame()
    {
        if (isSeatAssigned && isPlayedOnce)
        {
            GetComponent<PhotonView>().RPC("setCurrentTurn", PhotonTargets.All, PlayerPrefs.GetInt("LastTurn"));
        }
    }

    [PunRPC]
    public void setCurrentTurn(int turnNo)
    {
        if (!isSeatAssigned)
        {
            PlayerPrefs.SetInt("LastTurn", turnNo);
            isPlayedOnce = true;
        }
    }

    /// <summary>
    /// The log prints the field's old value. Unseated clients also seed their stored last starter,
    /// as setCurrentTurn does.
    /// </summary>
    [PunRPC]
    public void TellUsersPlayerToStartWith(int turnOfPlayerToStartWith)
    {
        UnityEngine.Debug.Log("turn of player to start" + turnOfPlayerToStart);
        if (!isSeatAssigned)
        {
            PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStartWith);
            isPlayedOnce = true;
        }
        turnOfPlayerToStart = turnOfPlayerToStartWith;
        playerTurnInGame = turnOfPlayerToStart;
    }

    /// <summary>
    /// The other players' seats, each listed once and never including this client's seat, in the
    /// order they were added. Entries from 0 to seatsForPlayer.Count - 2 are read, so this client's
    /// own seat must be in seatsForPlayer.
    /// </summary>
    public List<int> tableSeatToBeShown;
    /// <summary>
    /// Shared result of the mapping methods below. An input that matches no branch returns whatever
    /// the previous call left here.
    /// </summary>
    int slotOfSeat;

    /// <summary>
    /// With one player, all four opponent panels are hidden and invite buttons shown. Otherwise the
    /// starter is decided if no game is running, and each opponent seat is placed in a screen slot
    /// 0..3 relative to this seat. The mapping equals ((opponent - own + 5) % 5 + 2) % 4; for own 1
    /// and opponent 4, the offset 3 gives slot 1. If no game is running the deal animation starts,
    /// and details and pictures are filled 2 s later, after the detail RPCs have had time to
    /// arrive.
    /// </summary>
    public void SetOnOffPlayerBg(int playerJoined)
    {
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
            int seatsOccupiedCount = seatsForPlayer.Count;
            UnityEngine.Debug.Log("seatsOccupiedCount: " + seatsOccupiedCount);
            if (!isGameRunning)
            {
                DecidePlayerToStartWith();
            }
            for (int i = 0; i < seatsOccupiedCount; i++)
            {
                if (seatsForPlayer[i] != seatForThisPlayer && !tableSeatToBeShown.Contains(seatsForPlayer[i]))
                {
                    tableSeatToBeShown.Add(seatsForPlayer[i]);
                }
            }
            if (seatsForPlayer.Count > 1)
            {
                description.text = "The Game Will Start Shortly..";

            }
            for (int i = 0; i < seatsOccupiedCount - 1; i++)
            {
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
                AssignNamesOfPlayer(playerSlot, namesOfPlayersJoined[tableSeatToBeShown[i]]);
                playerDetailObj[playerSlot].SetActive(true);
                inviteFriendObj[playerSlot].SetActive(false);
                 
            }
            if (!isGameRunning)
            {
                StartCoroutine(AssignToParticularPlayer());
            }

            Invoke("AssignValuesToPassOnLate", 2);
        }
    }

    /// <summary>
    /// Fills the info popups and avatars for each opponent using the same slot mapping. Each
    /// opponent's id string must parse as an int in AssignAllDetails, so a blanked seat's empty id
    /// throws there.
    /// </summary>
    void AssignValuesToPassOnLate()
    {
        int seatsOccupiedCount = seatsForPlayer.Count;
        for (int i = 0; i < seatsOccupiedCount - 1; i++)
        {
            
                int playerSlot = GetUserFourPlayerIndex(tableSeatToBeShown[i]);
                AssignAllDetails(playerSlot, idOfPlayersJoined[tableSeatToBeShown[i]], namesOfPlayersJoined[tableSeatToBeShown[i]], finalBalenceOfPlayersJoined[tableSeatToBeShown[i]]);
                AssignPictureOfPlayer(playerSlot, profilePicLink[tableSeatToBeShown[i]]);
        }
    }

    /// <summary>
    /// Writes name and coin text into the popup's first child, and stores the id and name in its
    /// PlayerId component for the friend actions.
    /// </summary>
    public void AssignAllDetails(int i, string id, string username, string balence)
    {
        infoPopUpList[i].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "Name= " + username;
        infoPopUpList[i].transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "Coin= " + balence;
        infoPopUpList[i].GetComponent<PlayerId>().friendPlayerId = int.Parse(id);
        infoPopUpList[i].GetComponent<PlayerId>().friendName = username;
    }

    public void AssignNamesOfPlayer(int i,string username)
    {
        namesOfPlayersJoinedTxt[i].text = username;
    }
    /// <summary>
    /// Loads the same picture twice, once for the table avatar and once for the info popup; empty
    /// links are skipped.
    /// </summary>
    public void AssignPictureOfPlayer(int i, string link)
    {
        StartCoroutine(fetchAllProfilePic(profileImgsList[i],link));
        StartCoroutine(fetchAllProfilePic(profilePicInfoPopUp[i], link));
    }

    /// <summary>
    /// The same mapping as SetOnOffPlayerBg: slot = ((playerNo - own + 5) % 5 + 2) % 4. For own 2
    /// and player 0, the offset 3 gives slot 1. Passing this client's own seat matches no branch
    /// and returns the previous slotOfSeat.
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
        UnityEngine.Debug.Log("Seat of player: " + seatForThisPlayer);
        UnityEngine.Debug.Log("Seat of player to show: " + playerNo);
        UnityEngine.Debug.Log("Value of slotOfSeat: " + slotOfSeat);
        return slotOfSeat;
    }

    /// <summary>
    /// Sent by a leaving client to everyone, itself included. The seat's details are blanked and
    /// its avatar is reset; on the leaver's own client the avatar slot is whatever slotOfSeat last
    /// held. A seat is removed from seatsForPlayer only while more than one entry remains, and
    /// since entries are unique at most one matches. Counters drop, the last-player check runs in 2
    /// s, and the table is redrawn if anyone remains.
    /// </summary>
    [PunRPC]
    public void RemovePlayerIndex(int seatToBeRemoved)
    {
        for(int i=0;i<namesOfPlayersJoined.Length;i++)
        {
            if(i == seatToBeRemoved)
            {
                namesOfPlayersJoined[i] = string.Empty;
                idOfPlayersJoined[i] = string.Empty;
                finalBalenceOfPlayersJoined[i] = string.Empty;
                profilePicLink[i] = string.Empty;
                profileImgsList[GetUserFourPlayerIndex(i)].texture = defaultPlayerImage.texture;
            }
        }
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
	        if(seatsForPlayer[i] == seatToBeRemoved)
	        {
                UnityEngine.Debug.Log("Seat For this player: " + seatsForPlayer[i] + " Seat to be removed: "+seatToBeRemoved);
                if(seatsForPlayer.Count>1)
                {
                    seatsForPlayer.RemoveAt(i);
                }
                UnityEngine.Debug.Log(seatsForPlayer.Count);
	        }
        }
        tableSeatToBeShown.Remove(seatToBeRemoved);

      
        playersJoined--;
        LogicRummy.noOfPlayersConnected--;
        Invoke("CheckIfOnlyOnePlayerLeft", 2);
        if (playersJoined > 0)
        {
            SetOnOffPlayerBg(playersJoined);
        }
    }

    /// <summary>
    /// Broadcasts removal first. If this client holds the turn UI and at least two unpacked seats
    /// exist, it passes the turn. Join parameters are cleared, and disconnecting and loading the
    /// login scene wait 2 s so the RPCs can go out.
    /// </summary>
    public void LeaveRoom()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        loadingScreen.SetActive(true);
        
        UnityEngine.Debug.Log("Leave Room");
        GetComponent<PhotonView>().RPC("RemovePlayerIndex", PhotonTargets.All, seatForThisPlayer);
        if (betUiGO.activeSelf && seatsForPlayer.Count > playersPacked.Count + 1)
        {
            DecideNextPlayerTurn();
        }
        betUiGO.SetActive(false);
        LoginScreenScript.maxBetLimitInt = 0;
        LoginScreenScript.roomNameToBeJoined = null;
        Invoke("LoadSceneAfterAWhile", 2);
    }

    /// <summary>
    /// Maps a seat to one of five slots: slot = ((playerNo - own + 5) % 5 + 3) % 5, which puts this
    /// client's own seat at slot 3. For own 2 and player 4, the offset 2 gives slot 0.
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
        UnityEngine.Debug.Log("Seat of player: " + seatForThisPlayer);
        UnityEngine.Debug.Log("Seat of player to show: " + playerNo);
        UnityEngine.Debug.Log("Value of slotOfSeat: " + slotOfSeat);
        return slotOfSeat;
    }

    /// <summary>
    /// Expects at least five entries in winAnimationList.
    /// </summary>
    public void OffWinAnimation()
    {
        for (int i = 0; i < 5; i++)
        {
            winAnimationList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The connection is dropped before the login scene loads, so no room callbacks reach this
    /// table afterwards.
    /// </summary>
    void LoadSceneAfterAWhile()
    {
        PhotonNetwork.Disconnect();
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        SceneManager.LoadScene("LoginScene");
    }

    /// <summary>
    /// Only forgets previousRoom; nothing here retries the join.
    /// </summary>
    public void OnPhotonJoinRoomFailed(object[] codeAndMsg) // called when a JoinRoom() call failed on the server
    {
        previousRoom = null;
    }

    /// <summary>
    /// A lost connection is handled like pressing leave, including the 2 s delay before returning
    /// to the login scene.
    /// </summary>
    public void OnConnectionFail(DisconnectCause cause)
    {
        UnityEngine.Debug.Log("Disconnected due to: " + cause + ". this.previousRoom: " + previousRoom);
        LeaveRoom();
    }

    /// <summary>
    /// Index of the timerFiller that LateUpdate drains: 0 is this client's own, and 1..4 are
    /// opponent screen slots plus one.
    /// </summary>
    public int timerOnIs;
    /// <summary>
    /// Hides all five timers and shows the current turn's. For another player the index is that
    /// player's four-slot position plus one, so own 0 with turn 3 gives slot 1 and index 2. If
    /// playerTurnInGame matches no branch, timerOnIs keeps its previous value.
    /// </summary>
    public void StartExactTimer()
    {
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].gameObject.SetActive(false);
        }
        if (playerTurnInGame == seatForThisPlayer)
        {
            timerOnIs = 0;
            timerFiller[0].gameObject.SetActive(true);
        }
        else
        {
            if (seatForThisPlayer == 0)
            {
                if (playerTurnInGame == 1)
                {
                    timerOnIs = 4;
                }
                else if (playerTurnInGame == 2)
                {
                    timerOnIs = 1;
                }
                else if (playerTurnInGame == 3)
                {
                    timerOnIs = 2;
                }
                else if (playerTurnInGame == 4)
                {
                    timerOnIs = 3;
                }
            }
            if (seatForThisPlayer == 1)
            {
                if (playerTurnInGame == 0)
                {
                    timerOnIs = 3;
                }
                else if (playerTurnInGame == 2)
                {
                    timerOnIs = 4;
                }
                else if (playerTurnInGame == 3)
                {
                    timerOnIs = 1;
                }
                else if (playerTurnInGame == 4)
                {
                    timerOnIs = 2;
                }
            }
            if (seatForThisPlayer == 2)
            {
                if (playerTurnInGame == 0)
                {
                    timerOnIs = 2;
                }
                else if (playerTurnInGame == 1)
                {
                    timerOnIs = 3;
                }
                else if (playerTurnInGame == 3)
                {
                    timerOnIs = 4;
                }
                else if (playerTurnInGame == 4)
                {
                    timerOnIs = 1;
                }
            }
            if (seatForThisPlayer == 3)
            {
                if (playerTurnInGame == 0)
                {
                    timerOnIs = 1;
                }
                else if (playerTurnInGame == 1)
                {
                    timerOnIs = 2;
                }
                else if (playerTurnInGame == 2)
                {
                    timerOnIs = 3;
                }
                else if (playerTurnInGame == 4)
                {
                    timerOnIs = 4;
                }
            }
            if (seatForThisPlayer == 4)
            {
                if (playerTurnInGame == 0)
                {
                    timerOnIs = 4;
                }
                else if (playerTurnInGame == 1)
                {
                    timerOnIs = 1;
                }
                else if (playerTurnInGame == 2)
                {
                    timerOnIs = 2;
                }
                else if (playerTurnInGame == 3)
                {
                    timerOnIs = 3;
                }
            }
            timerFiller[timerOnIs].gameObject.SetActive(true);
        }
    }

    public int cardsToBeMoved;
    /// <summary>
    /// Face-down cards animated toward opponent panels 0..3 during the deal; CardsStartingPosition
    /// puts them back off-screen.
    /// </summary>
    public GameObject cardForPlayer1;
    public GameObject cardForPlayer2;
    public GameObject cardForPlayer3;
    public GameObject cardForPlayer4;
    public GameObject settingPopUp;

    /// <summary>
    /// True when the drawn card came from the hidden deck rather than the open pile. DiscardCard
    /// reads it when the drawn card itself is discarded.
    /// </summary>
    public bool isDeckClicked;
    /// <summary>
    /// These fields save card 14's position, sprite, parent and sibling index so
    /// AssignCardNo14ImageToDiscarded can swap the drawn card into the discarded card's place.
    /// </summary>
    Vector3 temporaryCard14Pos;
    Sprite temporaryCard14Image;
    public GameObject finishBtn, discardBtn;
    /// <summary>
    /// Hand index 0..12 chosen for discard, or 14 for the drawn card, as passed to
    /// SelectDiscardOrFinish.
    /// </summary>
    int cardDiscarded;
    public bool finishBtnUsed;
    /// <summary>
    /// Value of the card drawn this turn. DiscardCard writes it into the discarded card's hand
    /// slot.
    /// </summary>
    int cardToBeAssignedInArray;
    int discardedCardNo;
    Transform card14TempParent;
    int getSiblingOfNo14AtLast;
    public bool timeOver;
    int previousPlayer;
    /// <summary>
    /// Countdown fraction shown by the active timerFiller. LateUpdate takes deltaTime * 0.0333 per
    /// frame, so going from 1 to 0 takes about 30 seconds.
    /// </summary>
    float timer = 1f;

    /// <summary>
    /// Marks this seat packed locally and for everyone. The turn is passed only while
    /// seatsForPlayer.Count &gt; playersPacked.Count + 1. Setting startTimer false and the fill to
    /// zero stops LateUpdate from calling Drop again.
    /// </summary>
    public void Drop()
    {
        SoundManager.instance.PlaySingle(packBtnSound);
        isPacked[seatForThisPlayer] = true;
        GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        if (seatsForPlayer.Count > playersPacked.Count + 1)
        {
            DecideNextPlayerTurn();
        }
        betUiGO.SetActive(false);
        timer = 0;
        timeOver = true;
        startTimer = false;
        timerFiller[0].fillAmount = 0f;
    }

    /// <summary>
    /// isGameRunning is set before the first wait, so another SetOnOffPlayerBg call during the deal
    /// does not start a second deal. After 3 s, for the card RPCs, the own hand is shown and each
    /// active opponent panel gets a face-down card (panel index equals case). After 2 s more, the
    /// starting seat gets the action panel and its own timer, other clients show the starter's
    /// timer, and every client starts the countdown.
    /// </summary>
    IEnumerator AssignToParticularPlayer()
    {
        isGameRunning = true;
        yield return new WaitForSeconds(3f);
        AssignCards();
        UnityEngine.Debug.Log("AssignToParticularPlayer Called");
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
                default:
                    break;
            }
        }
        yield return new WaitForSeconds(2f);
        if (turnOfPlayerToStart == seatForThisPlayer)
        {
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }
            timerOnIs = 0;
            timerFiller[0].gameObject.SetActive(true);
            UnityEngine.Debug.Log("Bet UI on off");
            isMyTurn = true;
            betUiGO.SetActive(true);
        }
        else
        {
            timerFiller[0].gameObject.SetActive(false);
            StartExactTimer();
            betUiGO.SetActive(false);
        }
        startTimer = true;
    }

    /// <summary>
    /// Skips dealing the own hand when this client counts one player or fewer.
    /// </summary>
    void AssignCards()
    {
        if (playersJoined > 1)
        {
            AssignCardsToSelf();
            UnityEngine.Debug.Log("AssignCards called");
            StartCoroutine("AssignCardTypes");
        }
    }

    public void AssignCardsToSelf()
    {
        for (int i = 0; i < 13; i++)
        {
            cardsForMainPlayer[i].SetActive(true);
        }
        StartCoroutine(SpreadCards());

    }

    /// <summary>
    /// Moves the 13 hand cards one after another every 0.2 s to x = -305 + 50 * i at y 50, so card
    /// 6 lands at -5. Once they settle their x positions are recorded, and a second later the
    /// HorizontalLayoutGroup takes over positioning.
    /// </summary>
    public IEnumerator SpreadCards()
    {
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[0],
      iTween.Hash("x", -305f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[1],
            iTween.Hash("x", -255f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[2],
            iTween.Hash("x", -205f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[3],
            iTween.Hash("x", -155f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[4],
            iTween.Hash("x", -105f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
	    yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[5],
            iTween.Hash("x", -55f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[6],
            iTween.Hash("x", -5f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[7],
            iTween.Hash("x", 45f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[8],
           iTween.Hash("x", 95f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[9],
           iTween.Hash("x", 145f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[10],
           iTween.Hash("x", 195f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[11],
          iTween.Hash("x", 245f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(cardsForMainPlayer[12],
         iTween.Hash("x", 295f, "y", 50f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.6f);
        positionsTaken.Clear();
        for (int i = 0; i < 13; i++)
        {
            positionsTaken.Add((int)cardsForMainPlayer[i].GetComponent<RectTransform>().anchoredPosition.x);
        }
        yield return new WaitForSeconds(1f);
        cardDeckMain.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = true;
    }

    public void AssignCardsToPlayer1()
    {
        cardForPlayer1.SetActive(true);
        // Targets for the four opponent cards are fixed local positions; player 1 and player 4
        // share the same target x.
        iTween.MoveTo(cardForPlayer1,
            iTween.Hash("x", 155f, "y", -42f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void AssignCardsToPlayer2()
    {
        cardForPlayer2.SetActive(true);
        iTween.MoveTo(cardForPlayer2,
            iTween.Hash("x", 135f, "y", -42f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void AssignCardsToPlayer3()
    {
        cardForPlayer3.SetActive(true);
        iTween.MoveTo(cardForPlayer3,
            iTween.Hash("x", -195f, "y", -42f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    public void AssignCardsToPlayer4()
    {
        cardForPlayer4.SetActive(true);
        iTween.MoveTo(cardForPlayer4,
            iTween.Hash("x", 155f, "y", -42f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// After 2 s, copies this seat's 13 cards into listOfValuesOfCards and files them into
    /// LogicRummy's suit lists by type 1..4; any other type goes to the joker list. The suit lists
    /// are then appended here in ascending order; RestartGame clears them. The faces open 0.5 s
    /// later, then the deck and joker appear.
    /// </summary>
    public IEnumerator AssignCardTypes()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 13; i++)
        {
            listOfValuesOfCards[i] = LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i];
            int typeOfCard = LogicRummy.instance.ReturnTypeOfCard(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);
            if (typeOfCard == 1)
            {
                LogicRummy.instance.listOfSpades.Add(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);
            }
            else if (typeOfCard == 2)
            {
                LogicRummy.instance.listOfHearts.Add(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);

            }
            else if (typeOfCard == 3)
            {
                LogicRummy.instance.listOfClubs.Add(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);

            }
            else if (typeOfCard == 4)
            {
                LogicRummy.instance.listOfDiamonds.Add(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);

            }
            else
            {
                LogicRummy.instance.listOfJoker.Add(LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i]);

            }
        }
        yield return new WaitForSeconds(1f);
        foreach (var sorted in LogicRummy.instance.listOfSpades.OrderBy(sorted => sorted))
        {
            UnityEngine.Debug.Log("Spade list added"); spadeList.Add(sorted);
        }
        foreach (var sorted in LogicRummy.instance.listOfHearts.OrderBy(sorted => sorted))
        {
            UnityEngine.Debug.Log("Heart list added"); heartList.Add(sorted);
        }
        foreach (var sorted in LogicRummy.instance.listOfClubs.OrderBy(sorted => sorted))
        {
            UnityEngine.Debug.Log("Clubs list added"); clubList.Add(sorted);
        }
        foreach (var sorted in LogicRummy.instance.listOfDiamonds.OrderBy(sorted => sorted))
        {
            UnityEngine.Debug.Log("Diamonds list added"); diamondList.Add(sorted);
        }
        Invoke("OpenCards", 0.5f);
        yield return new WaitForSeconds(1f);
        deckImage.SetActive(true);
        hiddenDeckCard.SetActive(true);
        int typeOfCard1 = LogicRummy.instance.ReturnTypeOfCard(LogicRummy.instance.randomJokerFromCards);
        int valueOfCard1 = LogicRummy.instance.ReturnValueOfCard(LogicRummy.instance.randomJokerFromCards);
        // A joker card that resolves to type 0 or value 0 has no suit sprite, so the joker image
        // is used.
        if (typeOfCard1 == 0 || valueOfCard1 == 0)
        {
            jokerImage.sprite = jokerCard;
        }
        else
        {
            jokerImage.sprite = spritesForCards[typeOfCard1 - 1].valueOfCards[valueOfCard1 - 1];
        }
        
        // Stops any running tween on the joker card first, so the rotate and move start from a
        // known state.
        iTween.Stop(jokerCardDeck);
        UnityEngine.Debug.Log("joker moved");
        jokerCardDeck.SetActive(true);
        jokerImage.gameObject.SetActive(true);
        iTween.RotateTo(jokerCardDeck, iTween.Hash("z", 90f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(jokerCardDeck,
            iTween.Hash("x", -158.7f, "y", 110f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        yield return new WaitForSeconds(1f);
        sortBtn.SetActive(true);
        openCardFromDeck.gameObject.SetActive(true);
        // Runs on every client, so the open card can no longer be drawn from the deck. List.Remove
        // removes only its first occurrence.
        LogicRummy.instance.remainingCardsFromDecks.Remove(LogicRummy.instance.openCardNo);
    }

    public int[] cardsForSamePlayer;
    public int[] typeOfCardsForPlayer;
    public int[] valueOfCardsForPlayer;
    public GameObject[] cardsForMainPlayer;

    /// <summary>
    /// Value 53 gets the joker sprite, and every other value the type and value lookup.
    /// RummyCardDetail.cardValue tags each hand object with its value, and sorting, finishing and
    /// the finish screen read it back.
    /// </summary>
    public void OpenCards()
    {
        for (int i = 0; i < 13; i++)
        {
            cardsForSamePlayer[i] = LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i];
            typeOfCardsForPlayer[i] = LogicRummy.instance.ReturnTypeOfCard(cardsForSamePlayer[i]);
            valueOfCardsForPlayer[i] = LogicRummy.instance.ReturnValueOfCard(cardsForSamePlayer[i]);
            if(cardsForSamePlayer[i] != 53)
            {
                cardsForMainPlayer[i].GetComponent<Image>().sprite = spritesForCards[typeOfCardsForPlayer[i] - 1].valueOfCards[valueOfCardsForPlayer[i] - 1];
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = LogicRummy.instance.player[seatForThisPlayer].cardsForPlayer[i];
            }
            else
            {
                cardsForMainPlayer[i].GetComponent<Image>().sprite = jokerCard;
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = 53;
            }
        }
    }
   
    public void SortCardsAccToTypes()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        
        SortCards();
    }
    
    /// <summary>
    /// Pauses the video call timer and hides its panel while settings are open. ClosePopUp brings
    /// them back only in paid games.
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
    public void StandUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        LeaveRoom();
    }
    public void ClosePopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        settingPopUp.SetActive(false);
        if(!LoginScreenScript.isGameFree)
        {
            videoCallGO.transform.parent.gameObject.SetActive(true);
            TimerUtility.instance.StartTimerForVideoCall();
        }
    }

    public void AddNewList()
    {

    }
    
    /// <summary>
    /// The sound plays even when the click is ignored. A draw is allowed only on this client's turn
    /// and once per turn. The card flies to 50 units right of the last card in the last non-empty
    /// sorted group (checked from 5 down to 0), or of hand child 12 when unsorted.
    /// remainingCardsFromDecks must not be empty: Range(0, 0) returns 0 and the index would fail.
    /// </summary>
    public void DeckClicked()
    {
        SoundManager.instance.PlaySingle(cardClickedSound);
        if (!isMyTurn)
        {
            return;
        }
        if (isCardDrawn)
        {
            return;
        }
        if(isSortFinished)
        {
            if(sortedDeckList[5].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[5].transform.GetChild(sortedDeckList[5].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if(sortedDeckList[4].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[4].transform.GetChild(sortedDeckList[4].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if(sortedDeckList[3].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[3].transform.GetChild(sortedDeckList[3].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if(sortedDeckList[2].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[2].transform.GetChild(sortedDeckList[2].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if(sortedDeckList[1].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[1].transform.GetChild(sortedDeckList[1].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[0].transform.childCount > 0)
            {
                iTween.MoveTo(hiddenDeckCard,
                    iTween.Hash("x", (sortedDeckList[0].transform.GetChild(sortedDeckList[0].transform.childCount - 1).transform.localPosition.x+50), "y", 0, "islocal", true, "time", 0.7f));
            }
        }
        else
        {
            iTween.MoveTo(hiddenDeckCard,
                iTween.Hash("x", (cardsParent.GetChild(12).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
        }
        hiddenDeckCard.GetComponent<RectTransform>().sizeDelta = new Vector2(69.0f, 106f);
        int randomNumber = UnityEngine.Random.Range(0, LogicRummy.instance.remainingCardsFromDecks.Count);
        UnityEngine.Debug.Log(LogicRummy.instance.remainingCardsFromDecks[randomNumber]);
        cardToBeAssignedInArray = LogicRummy.instance.remainingCardsFromDecks[randomNumber];

        if (cardToBeAssignedInArray == 53)
        {
            hiddenDeckCard.GetComponent<Image>().sprite = jokerCard;
        }
        else
        {
            int typeOfCardValue1 = LogicRummy.instance.ReturnTypeOfCard(LogicRummy.instance.remainingCardsFromDecks[randomNumber]);
            int valueOfCardValue1 = LogicRummy.instance.ReturnValueOfCard(LogicRummy.instance.remainingCardsFromDecks[randomNumber]);

            hiddenDeckCard.GetComponent<Image>().sprite = spritesForCards[typeOfCardValue1 - 1].valueOfCards[valueOfCardValue1 - 1];
        }
        // The drawn value becomes openCardNo and leaves this client's deck list only; other
        // clients' lists are not changed by this draw.
        LogicRummy.instance.openCardNo = LogicRummy.instance.remainingCardsFromDecks[randomNumber];
        LogicRummy.instance.remainingCardsFromDecks.RemoveAt(randomNumber);
       
        cardNo14.SetActive(true);
        cardNo14.GetComponent<RummyCardDetail>().cardValue = LogicRummy.instance.openCardNo;
        openCardToMove.SetActive(true);
        isDeckClicked = true;
        isCardDrawn = true;
        StartCoroutine(CardNo14On(hiddenDeckCard));
    }

    /// <summary>
    /// Takes the current open card as the draw. cardsHiddenInPile gets one entry per discard in
    /// DiscardCard, so an empty list means nothing lies under the open card and the pile image is
    /// hidden. The alpha is restored because RestartGame makes this helper transparent.
    /// isDeckClicked is left as it was.
    /// </summary>
    public void OpenCardClicked()
    {
        SoundManager.instance.PlaySingle(cardClickedSound);
        if (!isMyTurn)
        {
            return;
        }
        if (isCardDrawn)
        {
            return;
        }
        if(LogicRummy.instance.cardsHiddenInPile.Count <= 0)
        {
            openCardFromDeck.gameObject.SetActive(false);
        }
        cardNo14.SetActive(true);
        cardToBeAssignedInArray = LogicRummy.instance.openCardNo;
        cardNo14.GetComponent<RummyCardDetail>().cardValue = LogicRummy.instance.openCardNo;
        openCardToMove.GetComponent<Image>().sprite = openCardFromDeck.GetComponent<Image>().sprite;
        openCardToMove.GetComponent<Image>().color = new Color(1f,1f,1f,1);
        if (isSortFinished)
        {
            if (sortedDeckList[5].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[5].transform.GetChild(sortedDeckList[5].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[4].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[4].transform.GetChild(sortedDeckList[4].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[3].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[3].transform.GetChild(sortedDeckList[3].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[2].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[2].transform.GetChild(sortedDeckList[2].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[1].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[1].transform.GetChild(sortedDeckList[1].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
            else if (sortedDeckList[0].transform.childCount > 0)
            {
                iTween.MoveTo(openCardToMove,
                    iTween.Hash("x", (sortedDeckList[0].transform.GetChild(sortedDeckList[0].transform.childCount - 1).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
            }
        }
        else
        {
            iTween.MoveTo(openCardToMove,
                iTween.Hash("x", (cardsParent.GetChild(12).transform.localPosition.x + 50), "y", 0, "islocal", true, "time", 0.7f));
        }
        openCardToMove.GetComponent<RectTransform>().sizeDelta = new Vector2(69.0f, 106f);
        cardNo14.GetComponent<RectTransform>().sizeDelta = new Vector2(69.0f, 106f);
        isCardDrawn = true;
        StartCoroutine(CardNo14On(openCardToMove));
    }

    /// <summary>
    /// Runs after the 0.7 s fly-in. The moving helper is returned to the open pile position. Card
    /// 14 joins the last non-empty sorted group, or becomes sibling 13 of the hand 50 units right
    /// of card 12. It copies the animated card's sprite, the helper is hidden, and card 14's x is
    /// recorded.
    /// </summary>
    IEnumerator CardNo14On(GameObject replicateThisCard)
    {
        yield return new WaitForSeconds(0.7f);
        openCardToMove.SetActive(true);
        openCardToMove.GetComponent<RectTransform>().anchoredPosition = new Vector2(5f, 161f);
        UnityEngine.Debug.Log("Card No 14 size: " + cardNo14.GetComponent<RectTransform>().sizeDelta);
        if(isSortFinished)
        {
            if (sortedDeckList[5].transform.childCount>0)
            {
                cardNo14.transform.parent = sortedDeckList[5].transform;
                cardNo14.transform.SetAsLastSibling();
            }
            else if (sortedDeckList[4].transform.childCount > 0)
            {
                cardNo14.transform.parent = sortedDeckList[4].transform;
                cardNo14.transform.SetAsLastSibling();
            }
            else if (sortedDeckList[3].transform.childCount > 0)
            {
                cardNo14.transform.parent = sortedDeckList[3].transform;
                cardNo14.transform.SetAsLastSibling();
            }
            else if (sortedDeckList[2].transform.childCount > 0)
            {
                cardNo14.transform.parent = sortedDeckList[2].transform;
                cardNo14.transform.SetAsLastSibling();
            }
            else if (sortedDeckList[1].transform.childCount > 0)
            {
                cardNo14.transform.parent = sortedDeckList[1].transform;
                cardNo14.transform.SetAsLastSibling();
            }
            else if (sortedDeckList[0].transform.childCount > 0)
            {
                cardNo14.transform.parent = sortedDeckList[0].transform;
                cardNo14.transform.SetAsLastSibling();
            }
        }
        else
        {
            cardNo14.transform.SetSiblingIndex(13);
            cardNo14.transform.localPosition = new Vector3(cardsParent.GetChild(12).transform.localPosition.x + 50f, -50f, 0f);
        }
       
        cardNo14.GetComponent<RectTransform>().sizeDelta = new Vector2(69.0f, 106f);
        cardNo14.SetActive(true);
        cardNo14.GetComponent<Image>().sprite = replicateThisCard.GetComponent<Image>().sprite;

        replicateThisCard.SetActive(false);
        positionsTaken.Add((int)cardNo14.GetComponent<RectTransform>().anchoredPosition.x);
    }

    /// <summary>
    /// The RPC sends listOfValuesOfCards before SetsToBeChecked rewrites it, so the broadcast
    /// carries the hand order from before the finish groups are read. The winner rows follow
    /// seatsForPlayer order, which is arrival order rather than seat order.
    /// </summary>
    public void DoneBtn()
    {
        SoundManager.instance.PlaySingle(finishBtnSound);

        GetComponent<PhotonView>().RPC("SendAllCardValues", PhotonTargets.All,
            listOfValuesOfCards[0],
            listOfValuesOfCards[1],
            listOfValuesOfCards[2],
            listOfValuesOfCards[3],
            listOfValuesOfCards[4],
            listOfValuesOfCards[5],
            listOfValuesOfCards[6],
            listOfValuesOfCards[7],
            listOfValuesOfCards[8],
            listOfValuesOfCards[9],
            listOfValuesOfCards[10],
            listOfValuesOfCards[11],
            listOfValuesOfCards[12],
            seatForThisPlayer
            );


       SetsToBeChecked();
        AssignCardsInWinnerScreen();
        finishScreen.SetActive(false);
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            winnerPopUpUsers[i].SetActive(true);
        }
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            winnerPopUpUserNameTxt[i].text = (namesOfPlayersJoined[seatsForPlayer[i]]).ToString();
        }
        winnerPopUp.SetActive(true);
    }

    public PlayerValuesForWinningScreen[] playersValues;

    /// <summary>
    /// Only values sent for seat 0 are kept, appended to playersValues[0]; calls for other seats
    /// change nothing. Repeated calls keep appending, and RestartGame does not clear this list.
    /// </summary>
    [PunRPC]
    public void SendAllCardValues(
        int card1,
        int card2,
        int card3,
        int card4,
        int card5,
        int card6,
        int card7,
        int card8,
        int card9,
        int card10,
        int card11,
        int card12,
        int card13,
        int playerNo
        )
    {
        if(playerNo == 0)
        {
            playersValues[0].playersValues.Add(card1);
            playersValues[0].playersValues.Add(card2);
            playersValues[0].playersValues.Add(card3);
            playersValues[0].playersValues.Add(card4);
            playersValues[0].playersValues.Add(card5);
            playersValues[0].playersValues.Add(card6);
            playersValues[0].playersValues.Add(card7);
            playersValues[0].playersValues.Add(card8);
            playersValues[0].playersValues.Add(card9);
            playersValues[0].playersValues.Add(card10);
            playersValues[0].playersValues.Add(card11);
            playersValues[0].playersValues.Add(card12);
            playersValues[0].playersValues.Add(card13);
        }
    }

    /// <summary>
    /// Works only after a draw and outside the 1 s lockout after a discard. It shows the finish and
    /// discard buttons and remembers the chosen index.
    /// </summary>
    public void SelectDiscardOrFinish(int cardSelected)
    {
        UnityEngine.Debug.Log("select up");
        if (!isCardDrawn)
        {
            return;
        }
        if (isCardDiscarded)
        {
            return;
        }
        UnityEngine.Debug.Log("select Down");
        SoundManager.instance.PlaySingle(cardClickedSound);
        finishBtn.SetActive(true);
        discardBtn.SetActive(true);
        cardDiscarded = cardSelected;
    }

    public GameObject cardDeckMain;
    public Transform mainPlayerObj;
    /// <summary>
    /// finishBtnUsed is set as soon as the dialog opens, whichever answer is given. It keeps the
    /// 14th card visible on the finish screen.
    /// </summary>
    public void Finish()
    {
        ShowPopUp.instance.ShowTwoButtonDialogue("Are you sure you want to finish?", "Yes", "No", ShowFinishScreen, CloseFinishDialogueBox);
        finishBtnUsed = true;
    }

    /// <summary>
    /// Stops and hides the timers locally, ends the round, and has every client open the finish
    /// screen through ShowNow.
    /// </summary>
    public void ShowFinishScreen()
    {
        timer = 0f;
        startTimer = false;
        timeOver = false;
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].fillAmount = 1f;
            timerFiller[i].gameObject.SetActive(false);
        }
        isGameRunning = false;
        betUiGO.SetActive(false);
        finishScreen.SetActive(true);
        GetComponent<PhotonView>().RPC("ShowNow", PhotonTargets.All, null);
    }

    /// <summary>
    /// Fills the 14 finish slots with sprite and value. Unsorted, it copies hand children 0..13, so
    /// cardsParent needs 14 children. Sorted, it concatenates the six groups in order: sizes
    /// 4,3,0,5,2,0 fill slots 0-3, 4-6, 7-11 and 12-13. Without the finish button, slot 13 is
    /// hidden for a 13-card hand.
    /// </summary>
    void AssignCardsInFinishScreen()
    {
        if(!finishBtnUsed)
        {
            cardImagesInFinish[13].SetActive(false);
        }
        if (!isSortFinished)
        {
            for (int i = 0; i < 14; i++)
            {
                UnityEngine.Debug.Log(i);
                cardImagesInFinish[i].GetComponent<Image>().sprite = cardsParent.GetChild(i).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = cardsParent.GetChild(i).GetComponent<RummyCardDetail>().cardValue;
            }
        }
        else
        {
            int firstSet = sortedDeckList[0].transform.childCount;
            int secondSet = sortedDeckList[1].transform.childCount;
            int thirdSet = sortedDeckList[2].transform.childCount;
            int fourthSet = sortedDeckList[3].transform.childCount;
            int fifthSet = sortedDeckList[4].transform.childCount;
            int sixthSet = sortedDeckList[5].transform.childCount;
            UnityEngine.Debug.Log(firstSet);
            UnityEngine.Debug.Log(secondSet);
            UnityEngine.Debug.Log(thirdSet);
            UnityEngine.Debug.Log(fourthSet);
            UnityEngine.Debug.Log(fifthSet);
            UnityEngine.Debug.Log(sixthSet);
            for (int i = 0; i < firstSet; i++)
            {
                UnityEngine.Debug.Log(firstSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[0].transform.GetChild(i).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[0].transform.GetChild(i).GetComponent<RummyCardDetail>().cardValue;
            }
            for (int i = firstSet; i < firstSet + secondSet; i++)
            {
                UnityEngine.Debug.Log(firstSet + secondSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[1].transform.GetChild(i- firstSet).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[1].transform.GetChild(i - firstSet).GetComponent<RummyCardDetail>().cardValue;
            }
            for (int i = firstSet + secondSet; i < firstSet + secondSet + thirdSet; i++)
            {
                UnityEngine.Debug.Log(firstSet + secondSet + thirdSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[2].transform.GetChild(i - firstSet - secondSet).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[2].transform.GetChild(i - firstSet - secondSet).GetComponent<RummyCardDetail>().cardValue;
            }
            for (int i = firstSet + secondSet + thirdSet; i < firstSet + secondSet + thirdSet + fourthSet; i++)
            {
                UnityEngine.Debug.Log(firstSet + secondSet + thirdSet + fourthSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[3].transform.GetChild(i - firstSet - secondSet - thirdSet).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[3].transform.GetChild(i - firstSet - secondSet - thirdSet).GetComponent<RummyCardDetail>().cardValue;
            }
            for (int i = firstSet + secondSet + thirdSet + fourthSet; i < firstSet + secondSet + thirdSet + fourthSet + fifthSet; i++)
            {
                UnityEngine.Debug.Log(firstSet + secondSet + thirdSet + fourthSet + fifthSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[4].transform.GetChild(i - firstSet - secondSet - thirdSet - fourthSet).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[4].transform.GetChild(i - firstSet - secondSet - thirdSet - fourthSet).GetComponent<RummyCardDetail>().cardValue;
            }
            for (int i = firstSet + secondSet + thirdSet + fourthSet + fifthSet; i < firstSet + secondSet + thirdSet + fourthSet + fifthSet + sixthSet; i++)
            {
                UnityEngine.Debug.Log(firstSet + secondSet + thirdSet + fourthSet + fifthSet + sixthSet);
                cardImagesInFinish[i].GetComponent<Image>().sprite = sortedDeckList[5].transform.GetChild(i - firstSet - secondSet - thirdSet - fourthSet - fifthSet).GetComponent<Image>().sprite;
                cardImagesInFinish[i].GetComponent<RummyCardDetail>().cardValue = sortedDeckList[5].transform.GetChild(i - firstSet - secondSet - thirdSet - fourthSet - fifthSet).GetComponent<RummyCardDetail>().cardValue;
            }
        }
    }

    /// <summary>
    /// The four groups the player arranges on the finish screen. SetsToBeChecked and
    /// AssignCardsInWinnerScreen read them in index order.
    /// </summary>
    public List<Transform> finishDeckList = new List<Transform>();

    /// <summary>
    /// Concatenates the four finish groups, in the same way as the finish screen, into the first
    /// winner row only.
    /// </summary>
    void AssignCardsInWinnerScreen()
    {
        int firstSet = finishDeckList[0].transform.childCount;
        int secondSet = finishDeckList[1].transform.childCount;
        int thirdSet = finishDeckList[2].transform.childCount;
        int fourthSet = finishDeckList[3].transform.childCount;
        for (int i = 0; i < firstSet; i++)
        {
            cardImagesInWinnerScreen[0].cardImagesInWinnerScreen[i].GetComponent<Image>().sprite = finishDeckList[0].transform.GetChild(i).GetComponent<Image>().sprite;
        }
        for (int i = firstSet; i < firstSet + secondSet; i++)
        {
            cardImagesInWinnerScreen[0].cardImagesInWinnerScreen[i].GetComponent<Image>().sprite = finishDeckList[1].transform.GetChild(i - firstSet).GetComponent<Image>().sprite;
        }
        for (int i = firstSet + secondSet; i < firstSet + secondSet + thirdSet; i++)
        {
            cardImagesInWinnerScreen[0].cardImagesInWinnerScreen[i].GetComponent<Image>().sprite = finishDeckList[2].transform.GetChild(i - firstSet - secondSet).GetComponent<Image>().sprite;
        }
        for (int i = firstSet + secondSet + thirdSet; i < firstSet + secondSet + thirdSet + fourthSet; i++)
        {
            cardImagesInWinnerScreen[0].cardImagesInWinnerScreen[i].GetComponent<Image>().sprite = finishDeckList[3].transform.GetChild(i - firstSet - secondSet - thirdSet).GetComponent<Image>().sprite;
        }
    }

    /// <summary>
    /// Runs on every client. Besides showing the finish screen, it schedules the winner screen at
    /// 60 s and a restart at 70 s; RestartGame cancels both.
    /// </summary>
    [PunRPC]
    public void ShowNow()
    {
        jokerFinishScreen.sprite = jokerImage.sprite;
        AssignCardsInFinishScreen();
        timer = 0f;
        startTimer = false;
        timeOver = false;
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].fillAmount = 1f;
            timerFiller[i].gameObject.SetActive(false);
        }
        isGameRunning = false;
        betUiGO.SetActive(false);
        finishScreen.SetActive(true);
        Invoke("DelayRestart", 70);
        Invoke("ShowWinnerScreen", 60);
    }

    /// <summary>
    /// Each client runs DoneBtn itself, so every player broadcasts its own hand and checks its own
    /// sets.
    /// </summary>
    void ShowWinnerScreen()
    {
        DoneBtn();
    }

    public void CloseFinishDialogueBox()
    {
        ShowPopUp.instance.DisableScreen();
    }

    /// <summary>
    /// Sets the new open card on every client and also loads it onto card 14 and the open pile
    /// helper, so a later draw from the open pile shows the right face.
    /// </summary>
    [PunRPC]
    public void AssignOpenDiscardedCard(int cardToBeShown)
    {
        UnityEngine.Debug.Log("Card Discarded: " + cardToBeShown);
        LogicRummy.instance.openCardNo = cardToBeShown;
        if (cardToBeShown == 53)
        {
            openCardFromDeck.sprite = jokerCard;
            cardNo14.GetComponent<Image>().sprite = jokerCard;
            openCardToMove.GetComponent<Image>().sprite = cardNo14.GetComponent<Image>().sprite;
            cardNo14.GetComponent<RummyCardDetail>().cardValue = 53;
        }
        else
        {
            int typeOfCardValue1 = LogicRummy.instance.ReturnTypeOfCard(cardToBeShown);
            int valueOfCardValue1 = LogicRummy.instance.ReturnValueOfCard(cardToBeShown);
            UnityEngine.Debug.Log("Type of card: " + typeOfCardValue1 + "Value of card: " + valueOfCardValue1);
            openCardFromDeck.sprite = spritesForCards[typeOfCardValue1 - 1].valueOfCards[valueOfCardValue1 - 1];
            cardNo14.GetComponent<Image>().sprite = spritesForCards[typeOfCardValue1 - 1].valueOfCards[valueOfCardValue1 - 1];
            openCardToMove.GetComponent<Image>().sprite = cardNo14.GetComponent<Image>().sprite;
            cardNo14.GetComponent<RummyCardDetail>().cardValue = cardToBeShown;
        }
    }
    /// <summary>
    /// Passes the turn first, then ends this client's turn and locks selection for 1 s. The layout
    /// groups are disabled so they do not override the tweens. For a hand card (0..12), the drawn
    /// card takes its index in listOfValuesOfCards and its cardValue, and the old value becomes
    /// everyone's open card. For 14, the drawn card itself is discarded: a deck draw sends
    /// cardToBeAssignedInArray, an open-pile draw sends openCardNo.
    /// </summary>
    public void DiscardCard()
    {
        SoundManager.instance.PlaySingle(discardBtnSound);
        if (!isCardDrawn)
        {
            return;
        }
        if (isCardDiscarded)
        {
            return;
        }

        DecideNextPlayerTurn();
        betUiGO.SetActive(false);
        timerFiller[0].gameObject.SetActive(false);
        isCardDiscarded = true;
        isCardDrawn = false;
        isMyTurn = false;
        cardDeckMain.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = false;
        cardDeckMain.transform.parent.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = false;
        Invoke("DiscardOnAgain", 1f);
        if (cardDiscarded != 14)
        {
            cardsForMainPlayer[cardDiscarded].GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
            cardsForMainPlayer[cardDiscarded].GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
            cardsForMainPlayer[cardDiscarded].GetComponent<RectTransform>().pivot = new Vector2(.5f, .5f);
            iTween.MoveTo(cardsForMainPlayer[cardDiscarded],
                iTween.Hash("x", 4.0f, "y", 310f, "islocal", true, "time", .3f));
            cardsForMainPlayer[cardDiscarded].GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
            temporaryCard14Pos = cardNo14.transform.localPosition;
            cardNo14.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
            cardNo14.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
            cardNo14.GetComponent<RectTransform>().pivot = new Vector2(.5f, .5f);
            temporaryCard14Image = cardNo14.GetComponent<Image>().sprite;
            card14TempParent = cardNo14.transform.parent;
            getSiblingOfNo14AtLast = cardNo14.transform.GetSiblingIndex();
            StartCoroutine(AssignCardNo14ImageToDiscarded(cardDiscarded));
            // Only the count of cardsHiddenInPile is used, by OpenCardClicked, so a placeholder 0
            // is added per discard.
            LogicRummy.instance.cardsHiddenInPile.Add(0);
            discardedCardNo = listOfValuesOfCards[cardDiscarded];
            GetComponent<PhotonView>().RPC("AssignOpenDiscardedCard", PhotonTargets.All, discardedCardNo);
            listOfValuesOfCards[cardDiscarded] = cardToBeAssignedInArray;
            cardsForMainPlayer[cardDiscarded].GetComponent<RummyCardDetail>().cardValue = cardToBeAssignedInArray;

            UnityEngine.Debug.Log("No that is replaced: "+ cardToBeAssignedInArray);
            UnityEngine.Debug.Log("Value to be replaced in list: " + listOfValuesOfCards[cardDiscarded]);

        }
        else
        {
            if (isDeckClicked)
            {
                UnityEngine.Debug.Log(randomNumberFromExtraListOfLogicRummy);
                GetComponent<PhotonView>().RPC("AssignOpenDiscardedCard", PhotonTargets.All, cardToBeAssignedInArray);
            }
            else
            {
                GetComponent<PhotonView>().RPC("AssignOpenDiscardedCard", PhotonTargets.All, LogicRummy.instance.openCardNo);
            }
            cardNo14.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
            cardNo14.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
            cardNo14.GetComponent<RectTransform>().pivot = new Vector2(.5f, .5f);
            iTween.MoveTo(cardNo14,
                iTween.Hash("x", 4.0f, "y", 310f, "islocal", true, "time", .7f));
            cardNo14.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
            StartCoroutine(HiddenCardOn());
        }
        finishBtn.SetActive(false);
        discardBtn.SetActive(false);
    }

    void DelayedHorizontalLayoutOn()
    {
        cardDeckMain.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = true;
        cardDeckMain.transform.parent.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = true;
    }

    void DiscardOnAgain()
    {
        isCardDiscarded = false;
    }

    /// <summary>
    /// At 0.3 s, when the discard tween ends, card 14 takes the discarded card's sprite. The
    /// discarded object moves into card 14's saved parent, position and sibling index, and then
    /// gets card 14's saved sprite and hand size. Net effect: hand index cardDiscarded now shows
    /// the drawn card, and card 14 is hidden and parked at the pile for reuse.
    /// </summary>
    IEnumerator AssignCardNo14ImageToDiscarded(int cardDiscarded)
    {
        StartCoroutine(HiddenCardOn());
        yield return new WaitForSeconds(0.3f);
        cardNo14.GetComponent<Image>().sprite = cardsForMainPlayer[cardDiscarded].GetComponent<Image>().sprite;
        iTween.Stop(cardsForMainPlayer[cardDiscarded]);
        cardNo14.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
        cardNo14.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
        cardNo14.GetComponent<RectTransform>().pivot = new Vector2(.5f, .5f);

        cardsForMainPlayer[cardDiscarded].transform.SetParent(card14TempParent);
        cardsForMainPlayer[cardDiscarded].transform.localPosition = temporaryCard14Pos;
        cardsForMainPlayer[cardDiscarded].transform.SetSiblingIndex(getSiblingOfNo14AtLast);
        yield return new WaitForSeconds(0.2f);
        cardNo14.SetActive(false);
        cardNo14.transform.localPosition = new Vector3(4.0f, 310f, 0f);
        cardNo14.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
        DelayedHorizontalLayoutOn();
        cardNo14.transform.SetParent(cardsParent);
        cardNo14.transform.SetAsLastSibling();
        cardsForMainPlayer[cardDiscarded].GetComponent<Image>().sprite = temporaryCard14Image;
        cardsForMainPlayer[cardDiscarded].GetComponent<RectTransform>().sizeDelta = new Vector2(69.0f, 106f);
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// After 0.6 s, stops both helper tweens and resets the deck card to its back and home
    /// position. The open pile helper takes card 14's sprite, which by then holds the discarded
    /// card's face.
    /// </summary>
    IEnumerator HiddenCardOn()
    {
        yield return new WaitForSeconds(0.6f);
        iTween.Stop(hiddenDeckCard);
        hiddenDeckCard.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
        iTween.Stop(openCardToMove);
        openCardToMove.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
        openCardToMove.GetComponent<RectTransform>().anchoredPosition = new Vector2(5f, 161f);
        UnityEngine.Debug.Log(openCardToMove.GetComponent<RectTransform>().anchoredPosition);
        openCardToMove.GetComponent<Image>().sprite = cardNo14.GetComponent<Image>().sprite;
        openCardToMove.SetActive(true);
        hiddenDeckCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-155f, 165f);
        hiddenDeckCard.GetComponent<Image>().sprite = deckBG;
        UnityEngine.Debug.Log("Hidden Card Pos: "+ hiddenDeckCard.GetComponent<RectTransform>().anchoredPosition);
        hiddenDeckCard.SetActive(true);
    }

    /// <summary>
    /// Drains about 1/30 of the bar per second. At 60 fps, deltaTime is about 0.0167, which gives
    /// roughly 0.00056 per frame and about 1800 frames from full to empty. Only the seat matching
    /// turnOfPlayerToStart packs on timeout, and Drop stops the countdown so this fires once.
    /// </summary>
    private void LateUpdate()
    {
        if (!startTimer)
        {
            return;
        }
        timer -= Time.deltaTime * 0.0333f;
        timerFiller[timerOnIs].fillAmount = timer;
        if (timerFiller[timerOnIs].fillAmount <= 0f)
        {
            UnityEngine.Debug.Log("Time Over");
            if (turnOfPlayerToStart == seatForThisPlayer)
            {
                Drop();
            }
        }
    }

    /// <summary>
    /// Records the packed seat once in the list, then checks for a last player standing after 1 s.
    /// </summary>
    [PunRPC]
    public void IsPacked(int usersWhoPacked)
    {
        isPacked[usersWhoPacked] = true;
        if (!playersPacked.Contains(usersWhoPacked))
        {
            playersPacked.Add(usersWhoPacked);
        }
        Invoke("CheckIfOnlyOnePlayerLeft", 1);
    }

    /// <summary>
    /// Acts when exactly one seat is unpacked; for seats {0,2,4} with {2,4} packed, 3 == 2 + 1 and
    /// seat 0 wins. Every client runs this and calls ShowFinishScreen, so each one broadcasts
    /// ShowNow. Timers are then refilled and stopped.
    /// </summary>
    public void CheckIfOnlyOnePlayerLeft()
    {
        if (seatsForPlayer.Count == playersPacked.Count + 1)
        {
            UnityEngine.Debug.Log("Player is packed");
            timeOver = true;
            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                if (!playersPacked.Contains(seatsForPlayer[i]))
                {
                    winnerForGameIs = seatsForPlayer[i];
                    UnityEngine.Debug.Log("Winner Found As rest all packed. ID is: " + winnerForGameIs);
                    ShowFinishScreen();
                }
                else
                {
                    timerFiller[timerOnIs].gameObject.SetActive(false);
                }
            }
            betUiGO.SetActive(false);
            timer = 1f;
            timeOver = true;
            startTimer = false;
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].fillAmount = 1f;
            }
        }
    }

    /// <summary>
    /// Shows every player's name row and the winner's name, taken from namesOfPlayersJoined at the
    /// winning seat, then stops the countdown.
    /// </summary>
    [PunRPC]
    public void WinnerForThisGameIs(int winnerID)
    {
        winnerForGameIs = winnerID;
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            winnerPopUpUsers[i].SetActive(true);
        }
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            winnerPopUpUserNameTxt[i].text = (namesOfPlayersJoined[seatsForPlayer[i]]).ToString();
        }
        finishScreen.SetActive(false);
        winnerPopUp.SetActive(true);
        betUiGO.SetActive(false);
        description.gameObject.SetActive(true);
        description.text = "The winner is " + (namesOfPlayersJoined[winnerForGameIs]).ToString();
        timer = 0f;
        timeOver = true;
        startTimer = false;
    }

    /// <summary>
    /// Every client has this scheduled, but only the client whose seat matches turnOfPlayerToStart
    /// broadcasts the restart. That assumes all clients agree on that seat.
    /// </summary>
    public void DelayRestart()
    {
        if (turnOfPlayerToStart == seatForThisPlayer)
        {
            GetComponent<PhotonView>().RPC("RestartGame", PhotonTargets.All, null);
        }
    }
    public void CloseWinnerPopUp()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        winnerPopUp.SetActive(false);
    }

    /// <summary>
    /// Steps cyclically to the next seat that is occupied and not packed. With seats {0,1,3}, 1
    /// packed and turn 0: 1 is packed, 2 is empty, so 3 is chosen. At least one such seat must
    /// exist or the loop never ends. The new turn is sent to everyone, and this client refreshes
    /// its timers 1 s later.
    /// </summary>
    public void DecideNextPlayerTurn()
    {
        while (true)
        {
            playerTurnInGame++;
            if (playerTurnInGame > 4)
            {
                playerTurnInGame = 0;
            }
            if (seatsForPlayer.Contains(playerTurnInGame) && !isPacked[playerTurnInGame])
            {
                GetComponent<PhotonView>().RPC("TellUsersNextPlayer", PhotonTargets.All, playerTurnInGame);
                break;
            }
        }
        turnOfPlayerToStart = playerTurnInGame;
        Invoke("DelayedFunctionPlayerTurn", 1f);
    }

    void DelayedFunctionPlayerTurn()
    {
        turnOfPlayerToStart = playerTurnInGame;
        StartExactTimer();
    }

    /// <summary>
    /// The log prints the old turn. The bar is refilled and the countdown stopped until
    /// SetUIOnOffForPlayers runs 1 s later.
    /// </summary>
    [PunRPC]
    public void TellUsersNextPlayer(int turnOfPlayer)
    {
        UnityEngine.Debug.Log("Turn of the player" + playerTurnInGame);
        playerTurnInGame = turnOfPlayer;
        turnOfPlayerToStart = turnOfPlayer;
        startTimer = false;
        timer = 1f;
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].fillAmount = 1f;
        }
        Invoke("SetUIOnOffForPlayers", 1f);
    }

    /// <summary>
    /// The player whose turn it is gets the action panel and timer 0, and isMyTurn is set. Other
    /// clients only hide timer 0; timerOnIs keeps its value, so LateUpdate drains that filler once
    /// startTimer is set.
    /// </summary>
    public void SetUIOnOffForPlayers()
    {
        UnityEngine.Debug.Log("Set UI On Off");
        if (playerTurnInGame == seatForThisPlayer)
        {
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }
            timerOnIs = 0;
            timerFiller[0].gameObject.SetActive(true);
            UnityEngine.Debug.Log("My Turn");
            isMyTurn = true;
            betUiGO.SetActive(true);
        }
        else
        {
            timerFiller[0].gameObject.SetActive(false);
            betUiGO.SetActive(false);
        }
        startTimer = true;
    }

    /// <summary>
    /// Returns the 13 hand cards and card 14 to the hand parent, hidden and face-down at the deck
    /// position with centred anchors. The four opponent cards go back to their off-screen starting
    /// points.
    /// </summary>
    public void CardsStartingPosition()
    {
        for (int i = 0; i < 13; i++)
        {
            cardsForMainPlayer[i].gameObject.transform.parent = cardDeckMain.transform;
            cardsForMainPlayer[i].SetActive(false);
            cardsForMainPlayer[i].GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
            cardsForMainPlayer[i].GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
            cardsForMainPlayer[i].GetComponent<RectTransform>().pivot = new Vector2(.5f, .5f);
            cardsForMainPlayer[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-151f, 261f);
            cardsForMainPlayer[i].GetComponent<Image>().sprite = deckBG;
        }
        cardNo14.SetActive(false);
        cardNo14.GetComponent<Image>().sprite = deckBG;
        cardNo14.gameObject.transform.parent = cardDeckMain.transform;
        cardNo14.GetComponent<RectTransform>().anchoredPosition = new Vector2(-151f, 261f);

        cardForPlayer1.SetActive(false);
        cardForPlayer2.SetActive(false);
        cardForPlayer3.SetActive(false);
        cardForPlayer4.SetActive(false);
        cardForPlayer1.GetComponent<RectTransform>().anchoredPosition = new Vector2(433f, -176f);
        cardForPlayer2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-710.9f, -175.2f);
        cardForPlayer3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-927.4f, 405f);
        cardForPlayer4.GetComponent<RectTransform>().anchoredPosition = new Vector2(550.2f, 405.3f);
    }

    /// <summary>
    /// Ignored until this client has a seat. Cancels the pending winner screen and restart, then
    /// clears all per-round state in LogicRummy and here, including the 53 timesIncludedInList
    /// counters. UI is reset, finish slots are put back in order and the joker animation is
    /// replayed. The next starter is decided now and dealing is scheduled in 10 s, replacing any
    /// pending deal.
    /// </summary>
    [PunRPC]
    public void RestartGame()
    {
        UnityEngine.Debug.Log("Restart Game");
        if (!isSeatAssigned)
        {
            return;
        }
        CancelInvoke("DelayRestart");
        CancelInvoke("ShowWinnerScreen");
        for (int i = 0; i < 5; i++)
        {
	        LogicRummy.instance.player[i].cardsForPlayer.Clear();
            isPacked[i] = false;
        }
        LogicRummy.instance.listOfCardsDistributed.Clear();
        LogicRummy.instance.isTrioAchieved.Clear();
        LogicRummy.instance.isPureSequenceAchieved.Clear();
        LogicRummy.instance.cardDistributionForPlayerNo = 0;
        for (int i = 0; i < 53; i++)
        {
	        LogicRummy.instance.timesIncludedInList[i] = 0;
        }
        LogicRummy.instance.cardsHiddenInPile.Clear();
        LogicRummy.instance.remainingCardsFromDecks.Clear();
        LogicRummy.instance.listOfClubs.Clear();
        LogicRummy.instance.listOfHearts.Clear();
        LogicRummy.instance.listOfSpades.Clear();
        LogicRummy.instance.listOfDiamonds.Clear();
        LogicRummy.instance.listOfJoker.Clear();
        LogicRummy.instance.canAssign = false;
        LogicRummy.instance.isCalledOnce = false;
        spadeList.Clear();
        heartList.Clear();
        clubList.Clear();
        diamondList.Clear();
        firstGroup.Clear();
        secondGroup.Clear();
        thirdGroup.Clear();
        fourthGroup.Clear();
        fifthGroup.Clear();
        playersPacked.Clear();
        jokerImage.gameObject.SetActive(false);
        jokerCardDeck.SetActive(false);
        hiddenDeckCard.SetActive(false);
        deckImage.SetActive(false);
        finishBtn.SetActive(false);
        discardBtn.SetActive(false);
        openCardFromDeck.gameObject.SetActive(false);
        isMyTurn = false;
        isCardDrawn = false;
        isCardDiscarded = false;
        isDeckClicked = false;
        createdNewRoom = false;
        timeOver = false;
        timer = 1f;
        startTimer = false;
        cardNo14.SetActive(false);
        openCardToMove.SetActive(true);
        winnerPopUp.SetActive(false);
        finishScreen.SetActive(false);
        // Kept true so the next starter continues the rotation from the stored last starter.
        isPlayedOnce = true;
        isSortFinished = false;
        finishBtnUsed = false;
        for (int i = 0; i < 14; i++)
        {
            cardImagesInFinish[i].SetActive(true);
            cardImagesInFinish[i].transform.SetParent(finishCardsParent);
            cardImagesInFinish[i].transform.SetSiblingIndex(i);
        }
        iTween.Stop(hiddenDeckCard);
        hiddenDeckCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-155f, 165f);
        hiddenDeckCard.GetComponent<Image>().sprite = defaultCard;
        iTween.Stop(openCardToMove);
        openCardToMove.GetComponent<RectTransform>().anchoredPosition = new Vector2(5f, 161f);
        openCardToMove.GetComponent<Image>().sprite = defaultCard;
        hiddenDeckCard.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
        openCardToMove.GetComponent<RectTransform>().sizeDelta = new Vector2(93.0f, 142f);
        // Made transparent until OpenCardClicked sets the alpha back to 1.
        openCardToMove.GetComponent<Image>().color = new Color(1f,1f,1f,0);
        jokerCardDeck.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200f, 110f);
        jokerCardDeck.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
        iTween.RotateTo(jokerCardDeck, iTween.Hash("z", 90f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.MoveTo(jokerCardDeck,
        iTween.Hash("x", -158.7f, "y", 110f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
        for (int i = 0; i < 5; i++)
        {
	        timerFiller[i].fillAmount = 1f;
            timerFiller[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 13; i++)
        {
	        cardsForMainPlayer[i].transform.SetSiblingIndex(i);
        }
        isGameRunning = false;
        cardDeckMain.SetActive(true);
        for (int i = 0; i < sortedDeckList.Count; i++)
        {
            sortedDeckList[i].SetActive(false);
        }
        cardDeckMain.gameObject.GetComponent<HorizontalLayoutGroup>().enabled = false;
        betUiGO.SetActive(false);
        Invoke("CloseDescription", 5f);
        description.text = "New Game Will Start Shortly..";
        CardsStartingPosition();
        DecidePlayerToStartWith();
        CancelInvoke("DelayedCallOnOff");
        Invoke("DelayedCallOnOff", 10);
    }

    void CloseDescription()
    {
        description.gameObject.SetActive(false);
    }

    public void PurchaseCoins()
    {
        UnityEngine.Debug.Log("Activate Coin Pop up");
        SoundManager.instance.PlaySingle(buttonClickSound);

        CoinPopUp.SetActive(true);
        if (TimerUtility.instance != null)
        {
            TimerUtility.instance.StopTimerForVideoCall();
        }
        videoCallGO.transform.parent.gameObject.SetActive(false);
    }

   
    int coinAmountValue;
    public string Url;
    /// <summary>
    /// Stores the chosen amount and builds a payment request string with the user name and amount
    /// into the public Url field.
    /// </summary>
    public void CoinPurchase(int valueOfCoins)
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        coinAmountValue = valueOfCoins;
        Url = "http://payments.example/payumoney/payonline.php?first_name=" + LoginScreenScript.userDetails.user_name + "&last_name=aa&mobile_no=0000000000&total_amount=" + coinAmountValue;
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
        /// Sends the accept action for playerWhoSentReq, then asks every client to refresh; each
        /// client reloads its own friend and pending lists using its own id.
        /// </summary>
        public void AcceptFriendRequest(GameObject panel)
        {
            string Url = "http://game-api.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=1";
            StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(Url));
            panel.SetActive(false);
            GetComponent<PhotonView>().RPC("GetFriendsListDetail", PhotonTargets.All);
            GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
        }

        /// <summary>
        /// Sends the reject action; only the pending-request lists are refreshed on all clients.
        /// </summary>
        public void RejectFriendRequest(GameObject panel)
        {
            string Url = "http://game-api.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=0";
            StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(Url));
            panel.SetActive(false);
            GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
        }
    [PunRPC]
    public void GetFriendsListDetail()
    {
        string Url = "http://game-api.example/casino-game/ws/friend-list.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendsDetails(Url));
    }
    [PunRPC]
    public void GetRequestListDetail()
    {
        string Url = "http://game-api.example/casino-game/ws/friend-request-pending.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendRequestDetails(Url));
    }

    public RawImage profilePic;
    public Image profPicImg;
    Texture2D img;

    /// <summary>
    /// Loads this player's own picture only when logged in with Facebook and the stored link is not
    /// empty.
    /// </summary>
    void GetProfilePic()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            if(LoginScreenScript.userDetails.profile_picture != String.Empty)
            {
                StartCoroutine(fetchProfilePic(LoginScreenScript.userDetails.profile_picture));
            }
        }
        else
        {
            UnityEngine.Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Reads data.url from a successful, non-cancelled Graph result and loads that picture into
    /// profilePic.
    /// </summary>
    void ProfilePhotoCallback(Facebook.Unity.IGraphResult result)
    {
        if (String.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            System.Collections.IDictionary data = result.ResultDictionary["data"] as System.Collections.IDictionary;
            string url = data["url"] as string;
            StartCoroutine(fetchProfilePic(url));
        }
    }

    IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        profilePic.texture = www.texture;
    }

    /// <summary>
    /// Empty links are skipped, so a cleared seat keeps the default texture set in
    /// RemovePlayerIndex.
    /// </summary>
    IEnumerator fetchAllProfilePic(RawImage img,string url)
    {
        if(url != String.Empty)
        {
            WWW www = new WWW(url);
            yield return www;
            img.texture = www.texture;
        }
    }

    /// <summary>
    /// Polled every 10 s from OnEnable with get_set=0. WebServiceController handles the response.
    /// </summary>
    public void CheckUserBalance()
    {
        string Url = "http://game-api.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=0&result=0&balance=0";
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(Url));
    }

    public void SoundOnOff(Text Texts)
    {
        SoundManager.instance.SoundOnOff(Texts);
    }
    /// <summary>
    /// Set by SortCards and cleared by RestartGame. While true, drawing, placing card 14 and the
    /// finish screen use the sortedDeckList groups instead of the flat hand.
    /// </summary>
    bool isSortFinished;
    public List<int> set1Values, set2Values, set3Values, set4Values, set5Values, set6Values;
    /// <summary>
    /// Sorting happens once per round, so the button is hidden. Hand objects and
    /// listOfValuesOfCards are rewritten together in the order spades, hearts, clubs, diamonds,
    /// each ascending, with every remaining index up to 12 set to 53. For example, 3 spades, 0
    /// hearts, 4 clubs, 5 diamonds and 1 joker give indices 0-2, 3-6, 7-11 and 12. A drawn card 14
    /// joins the group for its type, or the joker group when its type is not 1..4 and its value is
    /// 0. The groups are moved into their containers 0.5 s later.
    /// </summary>
    public void SortCards()
    {
        sortBtn.SetActive(false);
        spadeList = listOfValuesOfCards.Where(card => GTOC(card) == 1).OrderBy(card => card).ToList();
        heartList = listOfValuesOfCards.Where(card => GTOC(card) == 2).OrderBy(card => card).ToList();
        clubList = listOfValuesOfCards.Where(card => GTOC(card) == 3).OrderBy(card => card).ToList();
        diamondList = listOfValuesOfCards.Where(card => GTOC(card) == 4).OrderBy(card => card).ToList();
        LogicRummy.instance.listOfJoker = listOfValuesOfCards.Where(card => card == 53).ToList();
        if (isCardDrawn)
        {
            int typeOfCardValue = LogicRummy.instance.ReturnTypeOfCard(cardNo14.GetComponent<RummyCardDetail>().cardValue);
            int valueOfCardValue = LogicRummy.instance.ReturnValueOfCard(cardNo14.GetComponent<RummyCardDetail>().cardValue);
            if(typeOfCardValue==1)
            {
                firstGroup.Add(cardNo14);
            }
            else if (typeOfCardValue == 2)
            {
                secondGroup.Add(cardNo14);
            }
            else if (typeOfCardValue == 3)
            {
                thirdGroup.Add(cardNo14);
            }
            else if (typeOfCardValue == 4)
            {
                fourthGroup.Add(cardNo14);
            }
            else if(valueOfCardValue == 0)
            {
                fifthGroup.Add(cardNo14);
            }
        }
        if (spadeList.Count > 0)
        {
            for (int i = 0; i < spadeList.Count; i++)
            {
                int typeOfCardValue = LogicRummy.instance.ReturnTypeOfCard(spadeList[i]);
                int valueOfCardValue = LogicRummy.instance.ReturnValueOfCard(spadeList[i]);
                cardsForMainPlayer[i].GetComponent<Image>().sprite = spritesForCards[typeOfCardValue - 1].valueOfCards[valueOfCardValue - 1];
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = spadeList[i];
                listOfValuesOfCards[i] = spadeList[i];
                firstGroup.Add(cardsForMainPlayer[i]);
            }
        }
        if (heartList.Count > 0)
        {
            positionIncrementer = positionIncrementer + 50;
            for (int i = spadeList.Count;i<(spadeList.Count+heartList.Count);i++)
            {

                int typeOfCardValue = LogicRummy.instance.ReturnTypeOfCard(heartList[i - spadeList.Count]);
                int valueOfCardValue = LogicRummy.instance.ReturnValueOfCard(heartList[i - spadeList.Count]);

                    cardsForMainPlayer[i].GetComponent<Image>().sprite = spritesForCards[typeOfCardValue - 1].valueOfCards[valueOfCardValue - 1];
                    cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = heartList[i - spadeList.Count];
                    listOfValuesOfCards[i] = heartList[i - spadeList.Count];
                    secondGroup.Add(cardsForMainPlayer[i]);
            }
        }
        if (clubList.Count > 0)
        {
            positionIncrementer = positionIncrementer + 50;
            for (int i = spadeList.Count+heartList.Count; i < (spadeList.Count + heartList.Count+clubList.Count); i++)
            {
                int typeOfCardValue = LogicRummy.instance.ReturnTypeOfCard(clubList[i - (spadeList.Count + heartList.Count)]);
                int valueOfCardValue = LogicRummy.instance.ReturnValueOfCard(clubList[i - (spadeList.Count + heartList.Count)]);
                cardsForMainPlayer[i].GetComponent<Image>().sprite = spritesForCards[typeOfCardValue - 1].valueOfCards[valueOfCardValue - 1];
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = clubList[i - (spadeList.Count + heartList.Count)];
                listOfValuesOfCards[i] = clubList[i - (spadeList.Count + heartList.Count)];
                thirdGroup.Add(cardsForMainPlayer[i]);
            }
        }
        if (diamondList.Count > 0)
        {
            positionIncrementer = positionIncrementer + 50;
            for (int i = spadeList.Count + heartList.Count + clubList.Count; i <(spadeList.Count + heartList.Count + clubList.Count+diamondList.Count); i++)
            {
                int typeOfCardValue = LogicRummy.instance.ReturnTypeOfCard(diamondList[i - (spadeList.Count + heartList.Count + clubList.Count)]);
                int valueOfCardValue = LogicRummy.instance.ReturnValueOfCard(diamondList[i - (spadeList.Count + heartList.Count + clubList.Count)]);
                cardsForMainPlayer[i].GetComponent<Image>().sprite = spritesForCards[typeOfCardValue - 1].valueOfCards[valueOfCardValue - 1];
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = diamondList[i - (spadeList.Count + heartList.Count + clubList.Count)];
                listOfValuesOfCards[i] = diamondList[i - (spadeList.Count + heartList.Count + clubList.Count)];
                fourthGroup.Add(cardsForMainPlayer[i]);
            }
        }
        if(LogicRummy.instance.listOfJoker.Count > 0)
        {
            positionIncrementer = positionIncrementer + 50;
            for (int i = spadeList.Count + heartList.Count + clubList.Count+diamondList.Count; i < 13; i++)
            {
                cardsForMainPlayer[i].GetComponent<Image>().sprite = jokerCard;
                cardsForMainPlayer[i].GetComponent<RummyCardDetail>().cardValue = 53;
                fifthGroup.Add(cardsForMainPlayer[i]);
                listOfValuesOfCards[i] = 53;
            }
        }
        Invoke("LateSortedCardAssign", .5f);
        isSortFinished = true;
    }
    /// <summary>
    /// Hides the flat hand, shows the group containers and reparents each group's objects into the
    /// container with the same index.
    /// </summary>
    public void LateSortedCardAssign()
    {
        cardDeckMain.SetActive(false);
        for (int i = 0; i < sortedDeckList.Count; i++)
        {
            sortedDeckList[i].SetActive(true);
        }
        for (int i = 0; i < firstGroup.Count; i++)
        {
            firstGroup[i].transform.parent = sortedDeckList[0].gameObject.transform;
        }
        for (int i = 0; i < secondGroup.Count; i++)
        {
            secondGroup[i].transform.parent = sortedDeckList[1].gameObject.transform;
        }
        for (int i = 0; i < thirdGroup.Count; i++)
        {
            thirdGroup[i].transform.parent = sortedDeckList[2].gameObject.transform;
        }
        for (int i = 0; i < fourthGroup.Count; i++)
        {
            fourthGroup[i].transform.parent = sortedDeckList[3].gameObject.transform;
        }
        for (int i = 0; i < fifthGroup.Count; i++)
        {
            fifthGroup[i].transform.parent = sortedDeckList[4].gameObject.transform;
        }
        for (int i = 0; i < sixthGroup.Count; i++)
        {
            sixthGroup[i].transform.parent = sortedDeckList[5].gameObject.transform;
        }
    }

    public List<GameObject> sortedDeckList = new List<GameObject>();
    
    public bool isFinishedCorrectly;
    /// <summary>
    /// Reads card values from the four finish groups and writes them back into listOfValuesOfCards
    /// in concatenated order. Each group goes to LogicRummy's matching check with the value and
    /// type of its first three cards, plus the fourth when the group has more than three; later
    /// cards are not passed. Every group needs at least three cards or the indexing throws. If all
    /// four checks pass, this seat is broadcast as the winner.
    /// </summary>
    public void SetsToBeChecked()
    {
        set1Values.Clear();
        set2Values.Clear();
        set3Values.Clear();
        set4Values.Clear();
        for (int i = 0; i < finishDeckList[0].childCount; i++)
        {
            set1Values.Add(finishDeckList[0].GetChild(i).GetComponent<RummyCardDetail>().cardValue);
            listOfValuesOfCards[i] = finishDeckList[0].GetChild(i).GetComponent<RummyCardDetail>().cardValue;
        }
        for (int i = 0; i < finishDeckList[1].childCount; i++)
        {
            set2Values.Add(finishDeckList[1].GetChild(i).GetComponent<RummyCardDetail>().cardValue);
            listOfValuesOfCards[i+ finishDeckList[0].childCount] = finishDeckList[1].GetChild(i).GetComponent<RummyCardDetail>().cardValue;
        }
        for (int i = 0; i < finishDeckList[2].childCount; i++)
        {
            set3Values.Add(finishDeckList[2].GetChild(i).GetComponent<RummyCardDetail>().cardValue);
            listOfValuesOfCards[i + finishDeckList[0].childCount + finishDeckList[1].childCount] = finishDeckList[2].GetChild(i).GetComponent<RummyCardDetail>().cardValue;
        }
        for (int i = 0; i < finishDeckList[3].childCount; i++)
        {
            set4Values.Add(finishDeckList[3].GetChild(i).GetComponent<RummyCardDetail>().cardValue);
            listOfValuesOfCards[i + finishDeckList[0].childCount + finishDeckList[1].childCount + finishDeckList[2].childCount] = finishDeckList[3].GetChild(i).GetComponent<RummyCardDetail>().cardValue;
        }
        if (set1Values.Count > 3)
        {
            isFinishedCorrectly = LogicRummy.instance.CheckFirstSet(GVOC(set1Values[0]),
                                                                    GVOC(set1Values[1]),
                                                                    GVOC(set1Values[2]),
                                                                    GTOC(set1Values[0]),
                                                                    GTOC(set1Values[1]),
                                                                    GTOC(set1Values[2]),
                                                                    seatForThisPlayer,
                                                                    GVOC(set1Values[3]),
                                                                    GTOC(set1Values[3]));
        }
        else
        {
            isFinishedCorrectly = LogicRummy.instance.CheckFirstSet(GVOC(set1Values[0]),
                                                                   GVOC(set1Values[1]),
                                                                   GVOC(set1Values[2]),
                                                                   GTOC(set1Values[0]),
                                                                   GTOC(set1Values[1]),
                                                                   GTOC(set1Values[2]),
                                                                   seatForThisPlayer);
        }
        if(set2Values.Count > 3)
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckSecondSet(GVOC(set2Values[0]),
                                                                  GVOC(set2Values[1]),
                                                                  GVOC(set2Values[2]),
                                                                  GTOC(set2Values[0]),
                                                                  GTOC(set2Values[1]),
                                                                  GTOC(set2Values[2]),
                                                                  seatForThisPlayer,
                                                                  GVOC(set2Values[3]),
                                                                  GTOC(set2Values[3]));
        }
        else
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckSecondSet(GVOC(set2Values[0]),
                                                                 GVOC(set2Values[1]),
                                                                 GVOC(set2Values[2]),
                                                                 GTOC(set2Values[0]),
                                                                 GTOC(set2Values[1]),
                                                                 GTOC(set2Values[2]),
                                                                 seatForThisPlayer);
        }
        if (set3Values.Count > 3)
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckThirdSet(GVOC(set3Values[0]),
                                                                    GVOC(set3Values[1]),
                                                                    GVOC(set3Values[2]),
                                                                    GTOC(set3Values[0]),
                                                                    GTOC(set3Values[1]),
                                                                    GTOC(set3Values[2]),
                                                                    seatForThisPlayer,
                                                                    GVOC(set3Values[3]),
                                                                    GTOC(set3Values[3]));
        }
        else
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckThirdSet(GVOC(set3Values[0]),
                                                                 GVOC(set3Values[1]),
                                                                 GVOC(set3Values[2]),
                                                                 GTOC(set3Values[0]),
                                                                 GTOC(set3Values[1]),
                                                                 GTOC(set3Values[2]),
                                                                 seatForThisPlayer);
        }
        if (set4Values.Count > 3)
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckFourthSet(GVOC(set4Values[0]),
                                                                    GVOC(set4Values[1]),
                                                                    GVOC(set4Values[2]),
                                                                    GTOC(set4Values[0]),
                                                                    GTOC(set4Values[1]),
                                                                    GTOC(set4Values[2]),
                                                                    seatForThisPlayer,
                                                                    GVOC(set4Values[3]),
                                                                    GTOC(set4Values[3]));
        }
        else
        {
            isFinishedCorrectly &= LogicRummy.instance.CheckFourthSet(GVOC(set4Values[0]),
                                                                 GVOC(set4Values[1]),
                                                                 GVOC(set4Values[2]),
                                                                 GTOC(set4Values[0]),
                                                                 GTOC(set4Values[1]),
                                                                 GTOC(set4Values[2]),
                                                                 seatForThisPlayer);
        }
        if (isFinishedCorrectly)
        {
            winnerForGameIs = seatForThisPlayer;
            GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, winnerForGameIs);
        }
    }

    /// <summary>
    /// GVOC and GTOC return LogicRummy's value and type of a card number, so the set checks above
    /// stay short.
    /// </summary>
    public int GVOC(int cardValueGot)
    {
        return LogicRummy.instance.ReturnValueOfCard(cardValueGot);
    }
    public int GTOC(int cardValueGot)
    {
        return LogicRummy.instance.ReturnTypeOfCard(cardValueGot);
    }

    public GameObject friendsListInviteObj;
    /// <summary>
    /// Opens the friend invite list. The video call timer is paused and videoCallGO itself is
    /// hidden, whereas the closing method re-shows its parent and restarts the timer only in paid
    /// games.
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

    public int inviteSenderID;
    public int inviteRecieverID;

}
