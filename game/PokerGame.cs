/*
 * Runs one client's side of a five-seat poker table (two cards per player, then flop, turn and
 * river) over Photon PUN. OnEnable connects, and the lobby and master callbacks join the requested
 * room or create one with a random name; a chain of timed Invoke calls then picks a seat, trades
 * names, ids, balances and picture links by RPC, collects a fixed boot and deals. The client whose
 * seat opens the hand generates the cards through LogicPoker and broadcasts them, so every client
 * holds the same deal. Turns move by RPC seat by seat, skipping empty, folded and all-in seats,
 * and a fill timer of about 30 seconds folds a player who does not act. Round counters reveal each
 * player's own cards, then the flop, turn and river; a showdown, everyone else folding, or
 * everyone going all in names a winner, whose client reports the pot to the balance web service
 * and broadcasts a restart. Seat numbers 0–4 are shared by all clients, and three lookup tables
 * rotate them into this client's own screen slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using Facebook.Unity;
using UnityEngine.Analytics;

public class PokerGame : MonoBehaviour
{
    public static PokerGame instance;

    public Text description;
    public Text nameOfPlayer;
    public Text balanceOfPlayer;

    public bool createdNewRoom = false;
    public bool isGameRunning = false;

    public Text betAmountTxt;
    /// <summary>
    /// Current stake for a bet. It starts at maxBetLimitInt / 5 by integer division, so 1000 gives
    /// 200, or at 100000 when the shared limit is 0. The raise slider and the
    /// UpdatePotAmountAndBetAmount broadcasts replace it.
    /// </summary>
    public long betAmount;
    /// <summary>
    /// Pot as this client knows it. It is set to seat count × 50 after the boot and grown locally
    /// by BetButton and AllInBtn. Each UpdatePotAmountAndBetAmount broadcast overwrites it, and
    /// RestartGame zeroes it.
    /// </summary>
    public long totalPotValue;
    public long lastBetValue;

    public SpritesForCardsForPoker[] spritesForCards;

    public int playersJoined = 0;
    private bool isSeatAssigned = false;
    /// <summary>
    /// Seat numbers 0–4 known to be occupied, this client's own included. SeatNoAssigned and the
    /// SeatsAlreadyTaken broadcasts fill it without duplicates, so its Count serves as the player
    /// count throughout.
    /// </summary>
    public List<int> seatsForPlayer;
    /// <summary>
    /// This client's seat, 0–4, drawn at random in SeatNoAssigned. Every per-seat array and every
    /// RPC that names a player uses this numbering, never the on-screen slot.
    /// </summary>
    public int seatForThisPlayer;

    public Text[] namesOfPlayersJoinedTxt;
    /// <summary>
    /// Indexed by seat number 0–4 and filled by the SendNames, SendIds, SendBalence and
    /// SendProfileLink broadcasts. RemovePlayerIndex clears a departing seat's entries.
    /// </summary>
    public string[] namesOfPlayersJoined;
    public string[] idOfPlayersJoined;
    public string[] finalBalenceOfPlayersJoined;
    public string[] profilePicLink;

    /// <summary>
    /// Indexed by opponent screen slot 0–3 from GetUserFourPlayerIndex, not by seat; infoPopUpList
    /// uses the same slots.
    /// </summary>
    public RawImage[] profileImgsList;
    public RawImage[] profilePicInfoPopUp;

    public GameObject[] infoPopUpList;
    public GameObject requestPopUp;

    public Text potAmountTxt;
    /// <summary>
    /// Share of the current turn's time left, from 1 down to 0. LateUpdate drains it and writes it
    /// into the active timer fill.
    /// </summary>
    private float timer = 1;

    public bool isPlayedOnce = false;

    /// <summary>
    /// turnOfPlayerToStart is the seat that opens the hand, and only its client generates the deal.
    /// playerTurnInGame is the seat to act now and moves on through DecideNextPlayerTurn.
    /// </summary>
    public int turnOfPlayerToStart;
    public int playerTurnInGame;

    /// <summary>
    /// Four opponent panels indexed by screen slot 0–3. Whether a panel is active decides which
    /// card backs and boot chips are shown for that slot.
    /// </summary>
    public GameObject[] playerDetailObj;
    public GameObject[] seatsAvailable;

    /// <summary>
    /// Two card objects each: first this client's own hand, then the card backs for opponent slots
    /// 0 to 3 in order.
    /// </summary>
    public GameObject[] cardsForMainPlayer;
    public GameObject[] cardsForPlayer1;
    public GameObject[] cardsForPlayer2;
    public GameObject[] cardsForPlayer3;
    public GameObject[] cardsForPlayer4;

    public GameObject betUiGO;

    public bool startTimer = false;
    public bool timeOver;

    public GameObject betBtn, raiseBetBtn, packBtn, checkBtn, allInBtn;
    public Image[] centerCards;
    /// <summary>
    /// Indexed by timer place. 0 is this client's own timer and 1–4 follow the opponents, with the
    /// seat right after this one on 4 (see StartExactTimer).
    /// </summary>
    public Image[] timerFiller;

    /// <summary>
    /// Indexed by seat. The IsPacked and IsAllIn broadcasts set these flags, DecideNextPlayerTurn
    /// reads them to skip seats, and RestartGame clears them.
    /// </summary>
    public bool[] isPacked;
    public bool[] isAllIn;

    public List<int> playersPacked;

    public int winnerForGameIs;

    public GameObject settingPopUp;
    public GameObject raiseBetPopUp;

    public Slider raiseBetSlider;
    public Text raiseBetSliderValueTxt;

    public string betValuesForAll;
    public string betValueForUser;

    /// <summary>
    /// Stage of the hand: 1 reveals each player's own cards, 2 the flop, 3 the turn and 4 the
    /// river, and 5 runs the showdown. SetUIOnOffForPlayers dispatches each stage.
    /// </summary>
    public int roundReachedByUsers;
    /// <summary>
    /// Five winner highlights indexed by ShowUserTurn's place, where this client's own seat is
    /// place 3.
    /// </summary>
    public List<Image> winAnimationList = new List<Image>();

    /// <summary>
    /// Seat that opened the current hand, as broadcast by TellUsersPlayerToStartWith.
    /// </summary>
    public int gameStartedBy = 0;

    public GameObject videoCallGO;
    public GameObject videoCallInAppPanel;
    public GameObject CoinPopUp;

    public AudioClip buttonClickSound;
    public AudioClip foldBtnSound;
    public AudioClip increaseBetAmountSound;
    public AudioClip betBtnSound;
    public AudioClip checkBtnSound;

    public GameObject loadingScreen;

    public Text raiseBetStartValueTxt, raiseBetEndValueTxt;

    public Text roomNameTxt;

    public string createdRoomName;

    /// <summary>
    /// Chip labels indexed like ShowUserTurn. Label 3 is this client's own stack, and 0–2 and 4
    /// belong to the opponent panels, with panel 3 using label 4.
    /// </summary>
    public Text[] potOrBootValue;
    public Sprite defaultPlayerImage;

    /// <summary>
    /// Seats of the other players, in the order they were first seen. SetOnOffPlayerBg and
    /// AssignValuesToPassOnLate walk it to place opponents on screen.
    /// </summary>
    public List<int> tableSeatToBeShown;
    /// <summary>
    /// Index into timerFiller that LateUpdate drains; it is 0 while it is this client's turn.
    /// </summary>
    public int timerOnIs;

    int card1ForPlayer1, card2ForPlayer1;
    int card1ForPlayer2, card2ForPlayer2;
    int card1ForPlayer3, card2ForPlayer3;
    int card1ForPlayer4, card2ForPlayer4;

    /// <summary>
    /// Count of IsAllIn broadcasts received this hand. When it reaches seatsForPlayer.Count, the
    /// board is opened and the hand goes straight to the showdown.
    /// </summary>
    public int allInCount;
    public bool everybodyAllIn;

    void Awake()
    {
        // Set in Awake, which Unity runs before OnEnable, so the ConnectUsingSettings calls there
        // also enter the lobby.
        PhotonNetwork.autoJoinLobby = true;
    }

    /// <summary>
    /// Each enable shows the local user and derives the opening stake. It then starts a connection
    /// and arranges the room join. Example: maxBetLimitInt 1000 gives betAmount and lastBetValue of
    /// 200.
    /// </summary>
    void OnEnable()
    {
        description.text = "Joining..";
        instance = this;

        nameOfPlayer.text = LoginScreenScript.userDetails.user_name;
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();

        betAmount = LoginScreenScript.maxBetLimitInt / 5;
        betAmountTxt.text = betAmount.ToString();
        lastBetValue = betAmount;

        // Both branches call ConnectUsingSettings. An already connected client goes straight into
        // OnJoinedLobby; otherwise that call is delayed one second, and OnJoinedLobby keeps
        // retrying each second until connected.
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
            PhotonNetwork.ConnectUsingSettings("1");
            PhotonNetwork.autoJoinLobby = true;
            Invoke("OnJoinedLobby", 1f);
        }

        // Polls the balance from the web service now and every 10 seconds. CancelInvoke first
        // keeps a repeated enable from starting a second repeating poll.
        GetProfilePic();
        CancelInvoke("CheckUserBalance");
        InvokeRepeating("CheckUserBalance", 0, 10);
    }

    /// <summary>
    /// Joins the room name handed over by LoginScreenScript when there is one; otherwise this
    /// client creates the room. A new name joins a prefix, the bet limit and a random number from 0
    /// to 4999, so a limit of 5000 and a draw of 42 give PokerPublic5000_42. Private rooms use the
    /// PokerPrivate prefix whether the game is free or paid. Rooms hold at most five players,
    /// matching seats 0–4.
    /// </summary>
    public void OnConnectedToMaster()
    {
        if (PhotonNetwork.connected)
        {
            if (!string.IsNullOrEmpty(LoginScreenScript.roomNameToBeJoined))
            {
                Debug.Log("Room name provided");
                PhotonNetwork.JoinRoom(LoginScreenScript.roomNameToBeJoined);
            }
            else
            {
                // createdNewRoom marks this client as the room creator. Later it rebroadcasts the
                // bet limit and picks its seat sooner in DelayedSeatJoining.
                createdNewRoom = true;
                Debug.Log("Created New Room");
                if (LoginScreenScript.isGameFree)
                {
                    Debug.Log("Is Game Free");
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int randomIDForRoom = Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                    }
                    else
                    {
                        int randomIDForRoom = Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                    }
                }
                else
                {
                    // Only this paid-room branch turns on the video call panel and starts its
                    // timer.
                    videoCallGO.SetActive(true);
                    videoCallGO.transform.parent.gameObject.SetActive(true);
                    TimerUtility.instance.StartTimerForVideoCall();
                    Debug.Log("Game is Paid");
                    if (LoginScreenScript.isGamePrivate)
                    {
                        int randomIDForRoom = Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                    }
                    else
                    {
                        int randomIDForRoom = Random.Range(0, 5000);
                        PhotonNetwork.CreateRoom("PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                        createdRoomName = "PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called both by Photon and through Invoke. When connected it goes on to OnConnectedToMaster;
    /// otherwise it drops the connection, reconnects and calls itself again one second later,
    /// repeating until connected.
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
    /// Runs when a random join fails. It creates a room by the same naming rules as
    /// OnConnectedToMaster, but does not start the video call timer for paid rooms.
    /// </summary>
    public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        createdNewRoom = true;
        Debug.Log("Created New Room");
        if (LoginScreenScript.isGameFree)
        {
            Debug.Log("Is Game Free");
            if (LoginScreenScript.isGamePrivate)
            {
                int randomIDForRoom = Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
            }
            else
            {
                int randomIDForRoom = Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
            }
        }
        else
        {
            Debug.Log("Game is Paid");
            if (LoginScreenScript.isGamePrivate)
            {
                int randomIDForRoom = Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
            }
            else
            {
                int randomIDForRoom = Random.Range(0, 5000);
                PhotonNetwork.CreateRoom("PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                createdRoomName = "PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
            }
        }
    }

    public void OnJoinedRoom()
    {
        // Deleting the stored LastTurn keeps an earlier table's starting-seat rotation from
        // carrying into this room.
        string roomName = PhotonNetwork.room.Name;
        PlayerPrefs.DeleteKey("LastTurn");
        Debug.Log("Room Name: " + roomName);
        // A room whose name lacks "Poker" is left, the handed-over name is cleared, and a fresh
        // room is created by the usual naming rules.
        if (!roomName.Contains("Poker"))
        {
            PhotonNetwork.LeaveRoom();
            LoginScreenScript.roomNameToBeJoined = null;
            createdNewRoom = true;
            if (LoginScreenScript.isGameFree)
            {
                Debug.Log("Is Game Free");
                if (LoginScreenScript.isGamePrivate)
                {
                    int randomIDForRoom = Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                }
                else
                {
                    int randomIDForRoom = Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "PokerPublic" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                }
            }
            else
            {
                Debug.Log("Game is Paid");
                if (LoginScreenScript.isGamePrivate)
                {
                    int randomIDForRoom = Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "PokerPrivate" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                }
                else
                {
                    int randomIDForRoom = Random.Range(0, 5000);
                    PhotonNetwork.CreateRoom("PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom, new RoomOptions() { MaxPlayers = 5, PlayerTtl = 5000 }, null);
                    createdRoomName = "PokerPaid" + LoginScreenScript.maxBetLimitInt + "_" + randomIDForRoom;
                }
            }
        }
        else
        {
            // Every client receives these two RPCs. The opening seat's client reports whether a
            // hand is running, and any client with a stored LastTurn rebroadcasts it, so the
            // newcomer learns both.
            GetComponent<PhotonView>().RPC("CheckIfGameIsRunning", PhotonTargets.All);
            GetComponent<PhotonView>().RPC("checkTurnInGame", PhotonTargets.All);

            // Seat joining follows after 3 s for a joiner and after 1 s for the creator.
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
    }

    /// <summary>
    /// A joiner arriving mid-hand is told to wait, and SeatNoAssigned will fold it at once. Only
    /// joiners count themselves into playersJoined here. The creator picks its seat at 0.5 s and
    /// asks who is seated at 1.5 s. A joiner asks first at 1 s, collects the SeatsAlreadyTaken
    /// replies, and picks only at 3 s, so its random draw avoids seats already taken.
    /// </summary>
    void DelayedSeatJoining()
    {
        if (isGameRunning)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Waiting for game to complete and new game to start..!", "Okay", ShowPopUp.instance.DisableScreen);
        }

        if (!createdNewRoom)
        {
            playersJoined++;
            LogicPoker.noOfPlayersConnected++;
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
            Invoke("SeatNoAssigned", 3);
        }
    }

    void DelaySeatAssignedCall()
    {
        GetComponent<PhotonView>().RPC("CheckIfSeatAssigned", PhotonTargets.All);
    }

    /// <summary>
    /// Runs on every client. Each seated client rebroadcasts its seat so the asker can fill
    /// seatsForPlayer. The creator, or any client that already received the limit, rebroadcasts the
    /// bet limit so a joiner adopts the room's stake.
    /// </summary>
    [PunRPC]
    public void CheckIfSeatAssigned()
    {
        Debug.Log("Check if seat is assigned");
        if (isSeatAssigned)
            GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);
        if (createdNewRoom || isMaxLimitGotFromOthers)
            GetComponent<PhotonView>().RPC("MaxBetLimit", PhotonTargets.All, LoginScreenScript.maxBetLimitInt);
    }

    /// <summary>
    /// Adopts the room's limit into LoginScreenScript.maxBetLimitInt and resets the stake: a limit
    /// of 0 gives 100000, and otherwise one fifth, so 2500 gives 500. Setting
    /// isMaxLimitGotFromOthers lets this client answer later CheckIfSeatAssigned calls as well.
    /// </summary>
    [PunRPC]
    public void MaxBetLimit(int maxBetLimitForAll)
    {
        LoginScreenScript.maxBetLimitInt = maxBetLimitForAll;
        if (maxBetLimitForAll == 0)
            betAmount = 100000;
        else
            betAmount = maxBetLimitForAll / 5;

        isMaxLimitGotFromOthers = true;

        betAmountTxt.text = betAmount.ToString();
    }

    int gameRunningInt;

    /// <summary>
    /// Only the opening seat's client answers, and only while a hand is running. A client without a
    /// running hand stays silent, so GameRunningOrNot only ever sets the flag and never clears it.
    /// </summary>
    [PunRPC]
    public void CheckIfGameIsRunning()
    {
        if (seatForThisPlayer == turnOfPlayerToStart)
        {
            if (isGameRunning)
            {
                gameRunningInt = 1;

                GetComponent<PhotonView>().RPC("GameRunningOrNot", PhotonTargets.All, gameRunningInt);
            }
        }
    }

    [PunRPC]
    public void GameRunningOrNot(int gameRunningOrNot)
    {
        if (gameRunningOrNot == 1)
        {
            isGameRunning = true;
        }
    }

    /// <summary>
    /// Adds a seat only once, keeping seatsForPlayer free of duplicates although seats are
    /// rebroadcast many times.
    /// </summary>
    [PunRPC]
    public void SeatsAlreadyTaken(int seatsTaken)
    {
        Debug.Log("Seat is already taken");
        if (!(seatsForPlayer.Contains(seatsTaken)))
        {
            seatsForPlayer.Add(seatsTaken);
        }
    }

    /// <summary>
    /// Draws from 0–4, since Random.Range excludes the upper int bound, until it finds a seat not
    /// in seatsForPlayer. The loop only ends if at least one of the five seats is free. Example:
    /// with seats 1 and 3 taken, draws of 3 then 0 settle on 0.
    /// </summary>
    public void SeatNoAssigned()
    {
        int seatNumber;
        do
        {
            seatNumber = Random.Range(0, 5);
        } while (seatsForPlayer.Contains(seatNumber));

        isSeatAssigned = true;
        seatsForPlayer.Add(seatNumber);
        seatForThisPlayer = seatNumber;

        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);

        // A client seated while a hand is in progress folds at once, so it sits out until the next
        // hand.
        if (isGameRunning)
        {
            PackButton();
        }
        // Prompts every seated client to rebroadcast its details; that step also restarts the deal
        // countdown.
        GetComponent<PhotonView>().RPC("GetListOfPlayersJoinedInRoom", PhotonTargets.All);
    }

    /// <summary>
    /// These four RPCs each fill one per-seat array on every client. seatNo is the sender's seat,
    /// and it is not checked against seatsForPlayer.
    /// </summary>
    [PunRPC]
    public void SendNames(int seatNo, string username)
    {
        namesOfPlayersJoined[seatNo] = username;
        Debug.Log("Seat For this player: " + seatNo + " Name: " + username);
    }

    [PunRPC]
    public void SendIds(int seatNo, string playerId)
    {
        idOfPlayersJoined[seatNo] = playerId;
        Debug.Log("Seat For this player: " + seatNo + " id: " + playerId);
    }

    [PunRPC]
    public void SendBalence(int seatNo, string username, string balence)
    {
        finalBalenceOfPlayersJoined[seatNo] = balence;
        Debug.Log("Seat For this player: " + seatNo + " Name: " + username + " Balence: " + balence);
    }

    [PunRPC]
    public void SendProfileLink(int seatNo, string profilePhotoLink)
    {
        profilePicLink[seatNo] = profilePhotoLink;
    }

    int playerWhoSentReq;

    /// <summary>
    /// Broadcast to all, but only the client whose user id matches playerId acts on it. The
    /// sender's name is found by locating its id in idOfPlayersJoined, so the sender's SendIds must
    /// have arrived earlier. int.Parse throws if the id is not numeric.
    /// </summary>
    [PunRPC]
    public void SendRequestPopUp(string playerId, string playerIDWhoSentReq)
    {
        if (playerId == LoginScreenScript.userDetails.id)
        {
            print("playerId " + playerId);
            requestPopUp.SetActive(true);
            requestPopUp.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = namesOfPlayersJoined[System.Array.IndexOf(idOfPlayersJoined, playerIDWhoSentReq)] + " Send you a Friend Request ?";
            playerWhoSentReq = int.Parse(playerIDWhoSentReq);
        }
    }

    public void SendFriendRequest()
    {
        // Targets the id held in LoginScreenScript.requestedPlayerid and names this user's id as
        // the sender.
        GetComponent<PhotonView>().RPC("SendRequestPopUp", PhotonTargets.All, LoginScreenScript.requestedPlayerid.ToString(), LoginScreenScript.userDetails.id);
    }

    /// <summary>
    /// Ignored by clients without a seat. Both counters end equal to seatsForPlayer.Count. The
    /// client then rebroadcasts its seat, name, id, balance and picture link, so every client,
    /// newcomers included, fills its per-seat arrays.
    /// </summary>
    [PunRPC]
    public void GetListOfPlayersJoinedInRoom()
    {
        if (!isSeatAssigned)
        {
            return;
        }
        playersJoined++;
        LogicPoker.noOfPlayersConnected++;
        playersJoined = seatsForPlayer.Count;
        LogicPoker.noOfPlayersConnected = seatsForPlayer.Count;

        GetComponent<PhotonView>().RPC("SeatsAlreadyTaken", PhotonTargets.All, seatForThisPlayer);

        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name);
        GetComponent<PhotonView>().RPC("SendIds", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.id);
        GetComponent<PhotonView>().RPC("SendBalence", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name, LoginScreenScript.userDetails.final_balance.ToString());
        GetComponent<PhotonView>().RPC("SendProfileLink", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.profile_picture.ToString());

        // Before a hand starts, each arrival restarts the countdown. CancelInvoke drops the
        // pending calls, so layout and deal (4 s) and boot (5 s) run once, timed from the last
        // join.
        if (!isGameRunning)
        {
            CancelInvoke("DelayedCallOnOff");
            CancelInvoke("CollectBootFromPlayers");
            Invoke("DelayedCallOnOff", 4f);
            Invoke("CollectBootFromPlayers", 5f);
        }
    }

    /// <summary>
    /// Stops any running chip tween, relabels all five stacks with the boot of 50 and puts them
    /// back at their fixed start positions, so the next MoveTo starts from the same place.
    /// </summary>
    void ResetPositionsOfBootAmount()
    {
        for (int i = 0; i < 5; i++)
        {
            iTween.Stop(potOrBootValue[i].transform.parent.gameObject);
            potOrBootValue[i].text = 50.ToString();
        }

        potOrBootValue[0].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-560, 360);
        potOrBootValue[1].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(532, 360);
        potOrBootValue[2].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(751, -221);
        potOrBootValue[3].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-13, -360);
        potOrBootValue[4].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-726, -221);
    }

    /// <summary>
    /// Needs at least two seats and no hand in progress. It animates this client's boot stack and
    /// the stack of each visible opponent panel toward the pot. It reports a 50 boot for the local
    /// user to the balance service with result=0, the form BetButton uses for a stake. One second
    /// later it shows the pot. Each client reports only its own boot, and the local final_balance
    /// is not reduced here.
    /// </summary>
    void CollectBootFromPlayers()
    {
        if (seatsForPlayer.Count < 2)
            return;

        if (isGameRunning)
            return;

        description.gameObject.SetActive(false); //message that player has to wait for this round hidden
        isGameRunning = true; //game running bool set to true,so that the new players joining in between cant play
        potAmountTxt.gameObject.SetActive(true); //pot amount text set to true

        //main player move boot amount
        potOrBootValue[3].transform.parent.gameObject.SetActive(true);
        iTween.MoveTo(potOrBootValue[3].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));

        //player1 move boot amount
        if (playerDetailObj[0].activeInHierarchy)
        {
            potOrBootValue[0].transform.parent.gameObject.SetActive(true);
            iTween.MoveTo(potOrBootValue[0].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        if (playerDetailObj[1].activeInHierarchy)
        {
            potOrBootValue[1].transform.parent.gameObject.SetActive(true);
            iTween.MoveTo(potOrBootValue[1].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        if (playerDetailObj[2].activeInHierarchy)
        {
            potOrBootValue[2].transform.parent.gameObject.SetActive(true);
            iTween.MoveTo(potOrBootValue[2].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        // Opponent panel 3 uses chip label 4, because label 3 is this client's own stack.
        if (playerDetailObj[3].activeInHierarchy)
        {
            potOrBootValue[4].transform.parent.gameObject.SetActive(true);
            iTween.MoveTo(potOrBootValue[4].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }

        string finalBalanceUpdateUrl = "http://games.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=1&result=0&balance=" + 50;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(finalBalanceUpdateUrl));
        Invoke("ShowPotValueNow", 1);
    }

    /// <summary>
    /// The pot is computed from the seat count, not summed from bets: three seats give 3 × 50 =
    /// 150.
    /// </summary>
    void ShowPotValueNow() //will show pot value for all after boot collected
    {
        for (int i = 0; i < 5; i++)
        {
            potOrBootValue[i].transform.parent.gameObject.SetActive(false);
        }

        potAmountTxt.transform.parent.gameObject.SetActive(true);
        totalPotValue = seatsForPlayer.Count * 50;
        potAmountTxt.text = totalPotValue.ToString();

        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
    }

    /// <summary>
    /// Rotates the opening seat. Starting from the stored LastTurn (0 when missing), it steps
    /// forward, wrapping 4 to 0, until it reaches an occupied seat, then stores and broadcasts that
    /// seat. Example: LastTurn 2 with seats 0 and 2 checks 3, 4, then 0, and picks 0. The loop ends
    /// only if seatsForPlayer holds some seat in 0–4.
    /// </summary>
    public void DecidePlayerToStartWith()
    {
        Debug.Log("Decide Player To Start With");

        turnOfPlayerToStart = PlayerPrefs.GetInt("LastTurn", 0);

        while (true)
        {
            turnOfPlayerToStart++;
            if (turnOfPlayerToStart > 4)
            {
                turnOfPlayerToStart = 0;
            }

            Debug.Log("turn of player to start" + turnOfPlayerToStart);
            if (seatsForPlayer.Contains(turnOfPlayerToStart))
            {
                PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStart);
                PlayerPrefs.Save();
                break;
            }
        }


        playerTurnInGame = turnOfPlayerToStart;

        GetComponent<PhotonView>().RPC("TellUsersPlayerToStartWith", PhotonTargets.All, playerTurnInGame);
    }


    /// <summary>
    /// Any client whose stored LastTurn is not 0 pushes it to everyone. A stored 0 reads the same
    /// as no value, so seat 0 is never pushed this way.
    /// </summary>
    [PunRPC]
    public void checkTurnInGame()
    {
        if(PlayerPrefs.GetInt("LastTurn") != 0)
        {
            GetComponent<PhotonView>().RPC("setCurrentTurn", PhotonTargets.All, PlayerPrefs.GetInt("LastTurn"));
        }
    }
    /// <summary>
    /// Overwrites this client's stored rotation and both turn fields with the received seat.
    /// </summary>
    [PunRPC]
    public void setCurrentTurn(int turnNo)
    {
        Debug.Log("setTurn No " + turnNo);
        PlayerPrefs.SetInt("LastTurn", turnNo);
        turnOfPlayerToStart = turnNo;
        playerTurnInGame = turnNo;
    }
    /// <summary>
    /// Clients without a seat store the opening seat as LastTurn, so their own later
    /// DecidePlayerToStartWith continues the rotation from it. Seated clients keep the value they
    /// stored themselves.
    /// </summary>
    [PunRPC]
    public void TellUsersPlayerToStartWith(int turnOfPlayerToStartWith)
    {
        if (!isSeatAssigned)
            PlayerPrefs.SetInt("LastTurn", turnOfPlayerToStartWith);
        turnOfPlayerToStart = turnOfPlayerToStartWith;
        playerTurnInGame = turnOfPlayerToStart;
        gameStartedBy = turnOfPlayerToStartWith;
    }

    /// <summary>
    /// Resends this client's name and lays out the table. With two or more seats, the opening
    /// seat's client generates the deal, and three seconds later that same client broadcasts the
    /// result.
    /// </summary>
    void DelayedCallOnOff()
    {
        GetComponent<PhotonView>().RPC("SendNames", PhotonTargets.All, seatForThisPlayer, LoginScreenScript.userDetails.user_name);
        SetOnOffPlayerBg(LogicPoker.noOfPlayersConnected);

        if (seatsForPlayer.Count > 1)
        {
            description.gameObject.SetActive(false);

            if (turnOfPlayerToStart == seatForThisPlayer)
            {
                // Runs five passes, and only on the opening seat's client, so the deal comes from
                // that client's LogicPoker alone.
                for (int i = 0; i < 5; i++)
                {
                    Debug.Log("Assign Cards To Players");
                    LogicPoker.instance.AssignCardsToPlayers();
                }
            }

            Invoke("CallFunctionToAssignValues", 3f);
        }
    }

    /// <summary>
    /// For each occupied seat, sends its two cards together with the flop, turn and river from the
    /// dealer's LogicPoker, so every client ends up with the same cards. With three seats the board
    /// is sent three times, identical each time.
    /// </summary>
    public void CallFunctionToAssignValues()
    {
        if (seatForThisPlayer == turnOfPlayerToStart)
        {
            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                GetComponent<PhotonView>().RPC("AssignValuesOfCards", PhotonTargets.All, seatsForPlayer[i], 
                    LogicPoker.instance.player[seatsForPlayer[i]].cardsForPlayer[0], LogicPoker.instance.player[seatsForPlayer[i]].cardsForPlayer[1], 
                    LogicPoker.instance.theFlop[0], LogicPoker.instance.theFlop[1], LogicPoker.instance.theFlop[2],
                    LogicPoker.instance.theTurn, LogicPoker.instance.theRiver);
            }
        }
    }

    /// <summary>
    /// When the seat's list already holds more than one card, the two cards are overwritten;
    /// otherwise both are appended. The shared board is then copied, and the indexed flop writes
    /// need theFlop to hold three entries already.
    /// </summary>
    [PunRPC]
    public void AssignValuesOfCards(int seatOfPlayer, int value1, int value2, int flop1, int flop2, int flop3, int turn, int river)
    {
        if (LogicPoker.instance.player[seatOfPlayer].cardsForPlayer.Count > 1)
        {
            LogicPoker.instance.player[seatOfPlayer].cardsForPlayer[0] = value1;
            LogicPoker.instance.player[seatOfPlayer].cardsForPlayer[1] = value2;
        }
        else
        {
            LogicPoker.instance.player[seatOfPlayer].cardsForPlayer.Add(value1);
            LogicPoker.instance.player[seatOfPlayer].cardsForPlayer.Add(value2);
        }

        LogicPoker.instance.theFlop[0] = flop1;
        LogicPoker.instance.theFlop[1] = flop2;
        LogicPoker.instance.theFlop[2] = flop3;

        LogicPoker.instance.theTurn = turn;
        LogicPoker.instance.theRiver = river;
    }

    /// <summary>
    /// Rebuilds the table layout. Opponent card backs follow whether each panel is active, and with
    /// one player every panel becomes an empty seat. Otherwise it picks the opening seat, adds
    /// newly seen opponent seats to tableSeatToBeShown and places each in a screen slot by this
    /// client's seat. The seat right after this one lands in slot 3 and the rest fill slots 0–2:
    /// for seat 0, seats 2, 3, 4 and 1 go to slots 0, 1, 2 and 3, matching GetUserFourPlayerIndex.
    /// </summary>
    public void SetOnOffPlayerBg(int playerJoined)
    {
        if (playerDetailObj[0].activeInHierarchy)
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer1[i].SetActive(true);
            }

        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer1[i].SetActive(false);
            }

        }

        if (playerDetailObj[1].activeInHierarchy)
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer2[i].SetActive(true);
            }

        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer2[i].SetActive(false);
            }

        }

        if (playerDetailObj[2].activeInHierarchy)
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer3[i].SetActive(true);
            }

        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer3[i].SetActive(false);
            }

        }

        if (playerDetailObj[3].activeInHierarchy)
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer4[i].SetActive(true);
            }

        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                cardsForPlayer4[i].SetActive(false);
            }

        }

        // playerJoined is the count passed in by the caller, not seatsForPlayer.Count.
        if (playerJoined == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                playerDetailObj[i].SetActive(false);
                seatsAvailable[i].SetActive(true);
            }

            description.text = "Waiting For Other Players To Join..";
        }
        else
        {
            int seatsOccupiedCount = seatsForPlayer.Count;
            Debug.Log("seatsOccupiedCount: " + seatsOccupiedCount);
            DecidePlayerToStartWith();
            for (int i = 0; i < seatsOccupiedCount; i++)
            {
                if ((seatsForPlayer[i] != seatForThisPlayer) && !(tableSeatToBeShown.Contains(seatsForPlayer[i])))
                {
                    tableSeatToBeShown.Add(seatsForPlayer[i]);
                }
            }

            if (seatsForPlayer.Count > 1)
            {
                description.text = "The Game Will Start Shortly..";
            }

            // Runs Count − 1 times, relying on tableSeatToBeShown holding exactly the other
            // occupied seats.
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
                seatsAvailable[playerSlot].SetActive(false);
            }
            // Cards are dealt on screen only when no hand is running, so a mid-hand arrival sees
            // the panels but gets no deal.
            if ((!isGameRunning))
            {
                StartCoroutine(AssignToParticularPlayer());
            }

            // Ids, balances and pictures are filled two seconds later from the per-seat arrays.
            Invoke("AssignValuesToPassOnLate", 2);
        }
    }

    /// <summary>
    /// Copies each opponent's id, name, balance and picture link into the info pop-up and avatar of
    /// its screen slot.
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
    /// i is an opponent screen slot 0–3. The pop-up's first child holds the name and coin texts.
    /// int.Parse throws if the id is empty or not numeric.
    /// </summary>
    public void AssignAllDetails(int i, string id, string username, string balence)
    {
        infoPopUpList[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Name= " + username;
        infoPopUpList[i].transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "Coin= " + balence;
        infoPopUpList[i].GetComponent<PlayerId>().friendPlayerId = int.Parse(id);
        infoPopUpList[i].GetComponent<PlayerId>().friendName = username;
    }

    #region Assign Photos, Names To Players
    public void AssignNamesOfPlayer(int i, string username)
    {
        Debug.Log("Number Sent: " + i);
        Debug.Log("Username: " + username);
        namesOfPlayersJoinedTxt[i].text = username;
        Debug.Log("Names Of Player in Text Array: " + namesOfPlayersJoinedTxt[i] + "Username" + username);
    }
    /// <summary>
    /// Loads the same link into both the table avatar and the info pop-up picture of slot i.
    /// </summary>
    public void AssignPictureOfPlayer(int i, string link)
    {
        StartCoroutine(fetchAllProfilePic(profileImgsList[i], link));
        StartCoroutine(fetchAllProfilePic(profilePicInfoPopUp[i], link));
    }

    #endregion

    /// <summary>
    /// Shows the deal on screen. After 3 s it shows this client's own cards and timer, then card
    /// backs for each active opponent panel. After another 2 s, the opening seat's client gets the
    /// bet UI with its own timer (index 0), while the others see the timer of the opening seat's
    /// slot. Setting startTimer then lets LateUpdate drain it.
    /// </summary>
    IEnumerator AssignToParticularPlayer()
    {
        yield return new WaitForSeconds(3);

        description.gameObject.SetActive(false);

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

        yield return new WaitForSeconds(2);

        if (turnOfPlayerToStart == seatForThisPlayer)
        {
            Debug.Log("Bet UI on off");
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }
            timerOnIs = 0;
            timerFiller[0].gameObject.SetActive(true);
            betUiGO.SetActive(true);
        }
        else
        {
            StartExactTimer();
            betUiGO.SetActive(false);
        }

        startTimer = true;
    }


    void AssignCards()
    {
        Debug.Log("Assign Cards Now");
        // Skipped while playersJoined is 1 or less, so a lone player gets no cards.
        if (playersJoined > 1)
        {
            Debug.Log(playersJoined);
            StartExactTimer();
            AssignCardsToSelf();
        }
    }

    /// <summary>
    /// Shows exactly one timer, the one for the seat to act. On this client's own turn that is
    /// index 0; otherwise it is the opponent's screen slot plus one, so the seat right after this
    /// one gets 4 and the following seats get 1, 2 and 3. Example: this seat 1 with seat 3 to act
    /// gives index 1, the timer of the slot-0 opponent.
    /// </summary>
    public void StartExactTimer()
    {
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].gameObject.SetActive(false);
        }

        if (playerTurnInGame == seatForThisPlayer)
        {
            Debug.Log("Its my turn now");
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

            // If playerTurnInGame is outside 0–4, timerOnIs keeps its earlier value.
            timerFiller[timerOnIs].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns on the two own card objects now. ShowCardsOfPlayer sets their faces one second later
    /// from LogicPoker.
    /// </summary>
    public void AssignCardsToSelf()
    {
        for (int i = 0; i < 2; i++)
        {
            cardsForMainPlayer[i].SetActive(true);
        }

        Invoke("ShowCardsOfPlayer", 1);
    }

    public void AssignCardsToPlayer1()
    {
        for (int i = 0; i < 2; i++)
        {
            cardsForPlayer1[i].SetActive(true);
        }
    }

    public void AssignCardsToPlayer2()
    {
        for (int i = 0; i < 2; i++)
        {
            cardsForPlayer2[i].SetActive(true);
        }
    }

    public void AssignCardsToPlayer3()
    {
        for (int i = 0; i < 2; i++)
        {
            cardsForPlayer3[i].SetActive(true);
        }
    }

    public void AssignCardsToPlayer4()
    {
        for (int i = 0; i < 2; i++)
        {
            cardsForPlayer4[i].SetActive(true);
        }
    }

    int card1ForMainPlayer, card2ForMainPlayer;

    /// <summary>
    /// Reads this client's two cards from LogicPoker by seat and picks their sprites. The type
    /// selects the set in spritesForCards and the value selects the sprite within it, both 1-based,
    /// so type 2 and value 13 pick spritesForCards[1].valueOfCards[12]. The seat's list must
    /// already hold two cards.
    /// </summary>
    public void ShowCardsOfPlayer()
    {
        card1ForMainPlayer = LogicPoker.instance.player[seatForThisPlayer].cardsForPlayer[0];
        card2ForMainPlayer = LogicPoker.instance.player[seatForThisPlayer].cardsForPlayer[1];

        int card1TypeMainPlayer = LogicPoker.instance.ReturnTypeOfCard(card1ForMainPlayer);
        int card2TypeMainPlayer = LogicPoker.instance.ReturnTypeOfCard(card2ForMainPlayer);

        int card1ValueMainPlayer = LogicPoker.instance.ReturnValueOfCard(card1ForMainPlayer);
        int card2ValueMainPlayer = LogicPoker.instance.ReturnValueOfCard(card2ForMainPlayer);

        cardsForMainPlayer[0].SetActive(true);
        cardsForMainPlayer[1].SetActive(true);

        cardsForMainPlayer[0].GetComponent<Image>().sprite = spritesForCards[card1TypeMainPlayer - 1].valueOfCards[card1ValueMainPlayer - 1];
        cardsForMainPlayer[1].GetComponent<Image>().sprite = spritesForCards[card2TypeMainPlayer - 1].valueOfCards[card2ValueMainPlayer - 1];
    }


    /// <summary>
    /// Uses the same 1-based sprite lookup for the three flop cards in centre places 0–2. The turn
    /// and river use places 3 and 4.
    /// </summary>
    public void ShowTheFlop()
    {
        int card1TypeFlop1 = LogicPoker.instance.ReturnTypeOfCard(LogicPoker.instance.theFlop[0]);
        int card1TypeFlop2 = LogicPoker.instance.ReturnTypeOfCard(LogicPoker.instance.theFlop[1]);
        int card1TypeFlop3 = LogicPoker.instance.ReturnTypeOfCard(LogicPoker.instance.theFlop[2]);

        int card1ValueFlop1 = LogicPoker.instance.ReturnValueOfCard(LogicPoker.instance.theFlop[0]);
        int card1ValueFlop2 = LogicPoker.instance.ReturnValueOfCard(LogicPoker.instance.theFlop[1]);
        int card1ValueFlop3 = LogicPoker.instance.ReturnValueOfCard(LogicPoker.instance.theFlop[2]);

        for (int i = 0; i < 3; i++)
        {
            centerCards[i].gameObject.SetActive(true);
        }

        centerCards[0].sprite = spritesForCards[card1TypeFlop1 - 1].valueOfCards[card1ValueFlop1 - 1];
        centerCards[1].sprite = spritesForCards[card1TypeFlop2 - 1].valueOfCards[card1ValueFlop2 - 1];
        centerCards[2].sprite = spritesForCards[card1TypeFlop3 - 1].valueOfCards[card1ValueFlop3 - 1];
    }

    public void ShowTheTurn()
    {
        int card1TypeTurn = LogicPoker.instance.ReturnTypeOfCard(LogicPoker.instance.theTurn);

        int card1ValueTurn = LogicPoker.instance.ReturnValueOfCard(LogicPoker.instance.theTurn);

        centerCards[3].gameObject.SetActive(true);

        centerCards[3].sprite = spritesForCards[card1TypeTurn - 1].valueOfCards[card1ValueTurn - 1];
    }

    public void ShowTheRiver()
    {
        int card1TypeRiver = LogicPoker.instance.ReturnTypeOfCard(LogicPoker.instance.theRiver);

        int card1ValueRiver = LogicPoker.instance.ReturnValueOfCard(LogicPoker.instance.theRiver);

        centerCards[4].gameObject.SetActive(true);

        centerCards[4].sprite = spritesForCards[card1TypeRiver - 1].valueOfCards[card1ValueRiver - 1];
    }

    /// <summary>
    /// Counts passes from seat 4 back to 0 without finding a seat that can act, and is cleared
    /// whenever one is found.
    /// </summary>
    int turnWrapCount = 0;
    /// <summary>
    /// Moves the turn to the next seat that is occupied, not folded and not all in, calling itself
    /// once for each skipped seat. After more than ten wraps it gives up without announcing a turn.
    /// Example: seats 0, 2 and 4 with 2 folded and the turn on 0: seats 1, 2 and 3 are skipped and
    /// 4 goes out through TellUsersNextPlayer. Only the call that finds a seat reaches the pot
    /// broadcast below.
    /// </summary>
    public void DecideNextPlayerTurn()
    {
        playerTurnInGame++;
        if (playerTurnInGame > 4)
        {
            playerTurnInGame = 0;
            turnWrapCount++;
            if (turnWrapCount > 10)
            {
                Debug.Log("return from infinate");
                turnWrapCount = 0;
                return;
            }
        }

        if (seatsForPlayer.Contains(playerTurnInGame) && !(isPacked[playerTurnInGame]) && !(isAllIn[playerTurnInGame]))
        {
            turnWrapCount = 0;
            if (playerTurnInGame == seatForThisPlayer && allInCount > 0)
            {
                // The turn came back: the others are all in, so this call closes the betting.
                GetComponent<PhotonView>().RPC("IsAllIn", PhotonTargets.All, seatForThisPlayer);
                DelayedCheckForPlayerTurn();
                return;
            }
            GetComponent<PhotonView>().RPC("TellUsersNextPlayer", PhotonTargets.All, playerTurnInGame);
        }
        else
        {
            DecideNextPlayerTurn();
            return;
        }

        // Only a client that has not folded broadcasts its stake, pot and last bet, which every
        // client then adopts.
        bool playerPacked = false;

        if (isPacked[seatForThisPlayer])
        {
            playerPacked = true;
        }

        if (!playerPacked)
        {
            Debug.Log("Add Value");
            GetComponent<PhotonView>().RPC("UpdatePotAmountAndBetAmount", PhotonTargets.All, betAmount, totalPotValue, lastBetValue);
        }
    }

    /// <summary>
    /// Adopts the sender's stake, pot and last bet. The texts change half a second later in
    /// AssignAmountsToText.
    /// </summary>
    [PunRPC]
    public void UpdatePotAmountAndBetAmount(long betAmountSent, long potAmountSent, long lastBetValueSent)
    {
        Debug.Log("Bet amount: " + betAmount + " Pot amount: " + potAmountSent);
        betAmount = betAmountSent;
        totalPotValue = potAmountSent;
        lastBetValue = lastBetValueSent;

        Invoke("AssignAmountsToText", 0.5f);
    }

    public void AssignAmountsToText()
    {
        betAmountTxt.text = betAmount.ToString();
        potAmountTxt.text = totalPotValue.ToString();
    }

    /// <summary>
    /// Starts a fresh turn on every client. It stops and refills all timers, counts the turn, and
    /// one second later sets up the UI. turnsPassedCount is reset only by RestartGame, so the
    /// equality holds once per hand and raises roundReachedByUsers once; with three seats that
    /// happens on the third turn change.
    /// </summary>
    [PunRPC]
    public void TellUsersNextPlayer(int turnOfPlayer)
    {
        Debug.Log("Turn of the player" + playerTurnInGame);
        playerTurnInGame = turnOfPlayer;

        startTimer = false;
        timer = 1;
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].fillAmount = 1;
        }
        turnsPassedCount++;
        if (turnsPassedCount == seatsForPlayer.Count)
        {
            roundReachedByUsers++;
        }
        Invoke("SetUIOnOffForPlayers", 1f);
    }

    /// <summary>
    /// Each client reveals from its own LogicPoker copy, which the dealer's AssignValuesOfCards
    /// broadcasts keep in step.
    /// </summary>
    [PunRPC]
    public void Round1Reached()
    {
        ShowCardsOfPlayer();
    }

    [PunRPC]
    public void Round2Reached()
    {
        ShowTheFlop();
    }

    [PunRPC]
    public void Round3Reached()
    {
        ShowTheTurn();
    }

    [PunRPC]
    public void Round4Reached()
    {
        ShowTheRiver();
    }

    /// <summary>
    /// Only the client whose seat is to act drives the hand. If it also opened the hand and
    /// betValueForUser equals betValuesForAll, the stage moves up one; the stage is then broadcast
    /// as a reveal or, at 5, settled by showdown. Short of 5, it takes the bet UI with its own
    /// timer, while other clients show that seat's timer.
    /// </summary>
    public void SetUIOnOffForPlayers()
    {
        Debug.Log("Set UI On Off");
        if (playerTurnInGame == seatForThisPlayer)
        {
            if (gameStartedBy == seatForThisPlayer)
            {
                if (betValueForUser == betValuesForAll)
                {
                    roundReachedByUsers++;
                }
            }

            if (roundReachedByUsers == 1)
            {
                GetComponent<PhotonView>().RPC("Round1Reached", PhotonTargets.All);
            }
            else if (roundReachedByUsers == 2)
            {
                GetComponent<PhotonView>().RPC("Round2Reached", PhotonTargets.All);
            }
            else if (roundReachedByUsers == 3)
            {
                GetComponent<PhotonView>().RPC("Round3Reached", PhotonTargets.All);
            }
            else if (roundReachedByUsers == 4)
            {
                GetComponent<PhotonView>().RPC("Round4Reached", PhotonTargets.All);
            }
            else if (roundReachedByUsers == 5)
            {
                // Every seat's seven cards are evaluated, and CheckFinalWinner receives the first
                // two entries of seatsForPlayer. Its actualWinner is broadcast, and the timers and
                // bet UI shut down.
                for (int i = 0; i < seatsForPlayer.Count; i++)
                {
                    LogicPoker.instance.Check7Cards(seatsForPlayer[i]);
                }

                LogicPoker.instance.CheckFinalWinner(seatsForPlayer[0], seatsForPlayer[1]);
                GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, LogicPoker.instance.actualWinner);
                timer = 0;
                startTimer = false;
                timeOver = false;
                for (int i = 0; i < 5; i++)
                {
                    timerFiller[i].fillAmount = 1;
                    timerFiller[i].gameObject.SetActive(false);
                }
                isGameRunning = false;
                betUiGO.SetActive(false);
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }
            timerOnIs = 0;
            timerFiller[0].gameObject.SetActive(true);
            Debug.Log("My Turn");
            betUiGO.SetActive(true);
            // When the stake reaches the whole balance, Bet and Raise give way to All In;
            // RestartGame swaps them back.
            if (betAmount >= LoginScreenScript.userDetails.final_balance)
            {
                betBtn.SetActive(false);
                raiseBetBtn.SetActive(false);
                allInBtn.SetActive(true);
            }
        }
        else
        {
            StartExactTimer();
            betUiGO.SetActive(false);
        }
        startTimer = true;
    }

    /// <summary>
    /// Pauses the video call timer and hides its panel while settings are open. ClosePopUp restarts
    /// them for paid games.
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

    /// <summary>
    /// Drains the active timer. At 0.0333 per second the fill falls from 1 to 0 in about 30
    /// seconds. When it empties, every client stops its timer, but only the client whose turn it is
    /// folds.
    /// </summary>
    void LateUpdate()
    {
        if (!startTimer)
            return;

        timer -= Time.deltaTime * 0.0333f;

        timerFiller[timerOnIs].fillAmount = timer;

        if (timerFiller[timerOnIs].fillAmount <= 0)
        {
            Debug.Log("Time Over");
            timeOver = true;
            startTimer = false;

            if (playerTurnInGame == seatForThisPlayer)
            {
                PackButton();
            }
        }
    }


    /// <summary>
    /// Marks the seat folded on every client and records it once in playersPacked. A second later,
    /// CheckIfOnlyOnePlayerLeft advances the turn or ends the hand.
    /// </summary>
    [PunRPC]
    public void IsPacked(int usersWhoPacked)
    {
        isPacked[usersWhoPacked] = true;
        if (!(playersPacked.Contains(usersWhoPacked)))
        {
            playersPacked.Add(usersWhoPacked);
        }
        Invoke("CheckIfOnlyOnePlayerLeft", 1);
    }

    /// <summary>
    /// With more than two seats, the turn moves on first. When all but one seat have folded, the
    /// remaining seat wins and is broadcast, and the pot and timers are hidden and reset. Example:
    /// seats 0, 1 and 3 with 1 and 3 folded give 3 = 2 + 1, so seat 0 wins. Every client runs this
    /// after an IsPacked broadcast, so several identical winner broadcasts go out.
    /// </summary>
    public void CheckIfOnlyOnePlayerLeft()
    {
        if (seatsForPlayer.Count > 2)
        {
            DecideNextPlayerTurn();
        }

        if (seatsForPlayer.Count == (playersPacked.Count + 1))
        {
            Debug.Log("Player is packed");
            timeOver = true;

            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                if (!(playersPacked.Contains(seatsForPlayer[i])))
                {

                    winnerForGameIs = seatsForPlayer[i];
                    Debug.Log("*********************************************************************");
                    Debug.Log("Winner Found As rest all packed. ID is: " + winnerForGameIs);
                    GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, winnerForGameIs);
                }
                else
                {
                    potAmountTxt.transform.parent.gameObject.SetActive(false);
                    timerFiller[playerTurnInGame].gameObject.SetActive(false);
                }
            }
            betUiGO.SetActive(false);
            timer = 1;
            timeOver = true;
            startTimer = false;
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].fillAmount = 1;
            }
        }
    }

    int textNoToBeOffed;

    /// <summary>
    /// Makes WinnerForThisGameIs act once per hand on each client; RestartGame clears it.
    /// </summary>
    public bool isWinnerAlreadyFound = false;

    /// <summary>
    /// Only the first call per hand is acted on, since a fold or showdown can bring the same winner
    /// from several clients. It shows the winner's name by seat and hands the payout to
    /// PotValueAddedToWinner 0.1 s later.
    /// </summary>
    [PunRPC]
    public void WinnerForThisGameIs(int winnerID)
    {
        if (isWinnerAlreadyFound)
            return;

        isWinnerAlreadyFound = true;
        winnerForGameIs = winnerID;
        description.gameObject.SetActive(true);
        Debug.Log("The winner is " + namesOfPlayersJoined[winnerForGameIs]);
        Debug.Log("The winner is " + idOfPlayersJoined[winnerForGameIs]);
        description.text = "The winner is " + namesOfPlayersJoined[winnerForGameIs];
        OffWinAnimation();
        Invoke("PotValueAddedToWinner", 0.1f);
    }

    void DelayBalanceUpdate()
    {
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();
    }

    /// <summary>
    /// Only the winner's client moves the pot toward its own place and reports the pot to the
    /// balance service with result=1. Its balance text is re-read from final_balance one second
    /// later. Every client stops the timers and lights the winner's highlight at ShowUserTurn's
    /// place. DelayRestart follows two seconds later.
    /// </summary>
    public void PotValueAddedToWinner()
    {
        if (winnerForGameIs == seatForThisPlayer)
        {
            timer = 0;
            timeOver = true;
            startTimer = false;
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }


            iTween.MoveTo(potAmountTxt.gameObject, iTween.Hash("x", 250f, "y", -420f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

            Debug.Log("********************** " + totalPotValue);
            string finalBalanceUpdateUrl = "http://games.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=1&result=1&balance=" + totalPotValue;
            StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(finalBalanceUpdateUrl));

            description.gameObject.SetActive(true);
            betUiGO.SetActive(false);
            description.text = "The winner is " + LoginScreenScript.userDetails.user_name;
            Invoke("DelayBalanceUpdate", 1f);
        }
        else
        {
            betUiGO.SetActive(false);
            description.gameObject.SetActive(true);
            description.text = "The winner is " + namesOfPlayersJoined[winnerForGameIs];
            timer = 0;
            timeOver = true;
            startTimer = false;
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].gameObject.SetActive(false);
            }
        }

        winAnimationList[ShowUserTurn(winnerForGameIs)].gameObject.SetActive(true);

        Invoke("DelayRestart", 2f);
    }

    /// <summary>
    /// Only the winner's client broadcasts RestartGame, so the restart is requested once per hand.
    /// </summary>
    public void DelayRestart()
    {
        OffWinAnimation();
        if (winnerForGameIs == seatForThisPlayer)
            GetComponent<PhotonView>().RPC("RestartGame", PhotonTargets.All);
    }

    /// <summary>
    /// Debounces Bet and All In. Each press sets it and ClickedOnceOff clears it 0.5 s later, so a
    /// second tap within that time is ignored.
    /// </summary>
    bool clickedOnce = false;

    void ClickedOnceOff()
    {
        clickedOnce = false;
    }

    /// <summary>
    /// A stake equal to the balance is allowed; only a larger one is refused. Otherwise the stake
    /// goes into the local pot, comes off the local balance and is reported to the service. It is
    /// animated on every client, and moving the turn on also broadcasts the new pot. Example: pot
    /// 150, stake 200 and balance 1000 give pot 350 and balance 800.
    /// </summary>
    public void BetButton()
    {
        if (clickedOnce)
            return;

        SoundManager.instance.PlaySingle(betBtnSound);
        clickedOnce = true;
        Invoke("ClickedOnceOff", 0.5f);

        Debug.Log("Bet Amount: " + betAmount + " Final Balance: " + LoginScreenScript.userDetails.final_balance);

        if (betAmount > LoginScreenScript.userDetails.final_balance)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Insufficient Balance.. Please Purchase more balance..", "Ok", null);
            return;
        }

        totalPotValue += betAmount; //adding bet amount to pot amount
        lastBetValue = betAmount;
        betAmountTxt.text = betAmount.ToString();
        potAmountTxt.text = totalPotValue.ToString();
        betUiGO.SetActive(false);

        LoginScreenScript.userDetails.final_balance -= betAmount;

        string finalBalanceUpdateUrl = "http://games.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=1&result=0&balance=" + betAmount;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(finalBalanceUpdateUrl));
        balanceOfPlayer.text = LoginScreenScript.userDetails.final_balance.ToString();

        GetComponent<PhotonView>().RPC("BetAppliedBy", PhotonTargets.All, seatForThisPlayer);

        DecideNextPlayerTurn();
    }

    /// <summary>
    /// Converts the betting seat to its chip label with ShowUserTurn, labels it with this client's
    /// own betAmount, slides it to the pot and hides it a second later. The label index is kept in
    /// textNoToBeOffed for OffText.
    /// </summary>
    [PunRPC]
    public void BetAppliedBy(int playerNoWhoBet)
    {
        textNoToBeOffed = ShowUserTurn(playerNoWhoBet);
        ResetPositionsOfBootAmount();
        potOrBootValue[textNoToBeOffed].text = betAmount.ToString();
        potOrBootValue[textNoToBeOffed].transform.parent.gameObject.SetActive(true);
        iTween.MoveTo(potOrBootValue[textNoToBeOffed].transform.parent.gameObject, iTween.Hash("x", 00.0f, "y", -50.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("OffText", 1);
    }

    /// <summary>
    /// Hides the label raised by the last BetAppliedBy and puts all chip stacks back at their start
    /// positions.
    /// </summary>
    void OffText()
    {
        potOrBootValue[textNoToBeOffed].transform.parent.gameObject.SetActive(false);
        ResetPositionsOfBootAmount();
    }

    /// <summary>
    /// Folds this client's seat on every client, hides the bet UI and own cards, and stops the
    /// timer. LateUpdate calls it on timeout, and SeatNoAssigned calls it for a mid-hand arrival.
    /// </summary>
    public void PackButton()
    {
        SoundManager.instance.PlaySingle(foldBtnSound);
        GetComponent<PhotonView>().RPC("IsPacked", PhotonTargets.All, seatForThisPlayer);
        betUiGO.SetActive(false);
        timer = 1;
        timeOver = true;
        startTimer = false;
        timerFiller[0].fillAmount = 0;

        cardsForMainPlayer[0].SetActive(false);
        cardsForMainPlayer[1].SetActive(false);
    }

    /// <summary>
    /// Opens the raise slider, ranging from the current stake to the whole balance.
    /// </summary>
    public void RaiseBetButton()
    {
        SoundManager.instance.PlaySingle(increaseBetAmountSound);
        raiseBetStartValueTxt.text = betAmount.ToString();
        raiseBetSlider.minValue = betAmount;
        raiseBetSlider.maxValue = LoginScreenScript.userDetails.final_balance;
        raiseBetPopUp.SetActive(true);
        betUiGO.SetActive(false);
    }

    /// <summary>
    /// Marks the seat all in and counts it. When every occupied seat is all in, the whole board is
    /// shown.
    /// </summary>
    [PunRPC]
    public void IsAllIn(int seatNoWhoIsAllIn)
    {
        isAllIn[seatNoWhoIsAllIn] = true;
        allInCount++;
        if (seatsForPlayer.Count == allInCount)
        {
            OpenAllCards();
            everybodyAllIn = true;
        }
    }

    /// <summary>
    /// Each reveal fills its own centre place, so showing the river before the turn still puts both
    /// in the right place.
    /// </summary>
    public void OpenAllCards()
    {
        ShowTheFlop();
        ShowTheRiver();
        ShowTheTurn();
    }

    /// <summary>
    /// Puts the whole local balance into the pot, reports that amount to the balance service and
    /// shows a balance of 0. It animates the chips and announces this seat as all in. Half a second
    /// later it checks whether the hand is over or the turn moves on. The local final_balance value
    /// is not changed here.
    /// </summary>
    public void AllInBtn()
    {
        if (clickedOnce)
            return;

        SoundManager.instance.PlaySingle(betBtnSound);
        clickedOnce = true;
        Invoke("ClickedOnceOff", 0.5f);

        totalPotValue += LoginScreenScript.userDetails.final_balance; //adding bet amount to pot amount
        lastBetValue = betAmount;
        betAmountTxt.text = betAmount.ToString();
        potAmountTxt.text = totalPotValue.ToString();
        betUiGO.SetActive(false);

        string finalBalanceUpdateUrl = "http://games.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=1&result=0&balance=" + LoginScreenScript.userDetails.final_balance;
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(finalBalanceUpdateUrl));
        balanceOfPlayer.text = "0";

        GetComponent<PhotonView>().RPC("BetAppliedBy", PhotonTargets.All, seatForThisPlayer);

        GetComponent<PhotonView>().RPC("IsAllIn", PhotonTargets.All, seatForThisPlayer);

        Invoke("DelayedCheckForPlayerTurn", 0.5f);
    }

    /// <summary>
    /// When every seat is all in, the remaining betting is skipped: the board is shown, the stage
    /// is set to 5, the pot is synced and the hands are evaluated, and the timers and bet UI shut
    /// down. The winner is broadcast five seconds later. Otherwise the turn simply moves on.
    /// </summary>
    void DelayedCheckForPlayerTurn()
    {
        if (seatsForPlayer.Count == allInCount)
        {
            OpenAllCards();
            everybodyAllIn = true;
            roundReachedByUsers = 5;
            GetComponent<PhotonView>().RPC("UpdatePotAmountAndBetAmount", PhotonTargets.All, betAmount, totalPotValue, lastBetValue);
            for (int i = 0; i < seatsForPlayer.Count; i++)
            {
                LogicPoker.instance.Check7Cards(seatsForPlayer[i]);
            }

            LogicPoker.instance.CheckFinalWinner(seatsForPlayer[0], seatsForPlayer[1]);
            Invoke("DelayedCallAllInFunc", 5);

            timer = 0;
            startTimer = false;
            timeOver = false;
            for (int i = 0; i < 5; i++)
            {
                timerFiller[i].fillAmount = 1;
                timerFiller[i].gameObject.SetActive(false);
            }
            isGameRunning = false;
            betUiGO.SetActive(false);
            return;
        }
        DecideNextPlayerTurn();
    }

    void DelayedCallAllInFunc()
    {
        Debug.Log("Winner found by All In: " + winnerForGameIs);
        GetComponent<PhotonView>().RPC("WinnerForThisGameIs", PhotonTargets.All, LogicPoker.instance.actualWinner);
    }

    /// <summary>
    /// Last slider value, cast to long so any fraction is dropped. RaiseItButton compares it with
    /// the slider maximum to spot an all-in raise.
    /// </summary>
    long raiseBetValueTemp;
    /// <summary>
    /// Slider callback. Each move changes betAmount at once, before the raise is confirmed.
    /// </summary>
    public void RaiseBetValue()
    {
        raiseBetValueTemp = (long)raiseBetSlider.value;
        Debug.Log("Bet Amount: " + betAmount + " Raise Bet Amount: " + raiseBetValueTemp);
        betAmount = raiseBetValueTemp;
        betAmountTxt.text = betAmount.ToString();
        raiseBetSliderValueTxt.text = raiseBetValueTemp.ToString();
    }

    /// <summary>
    /// A raise to the slider maximum, the whole balance, turns Bet and Raise into All In. Any other
    /// stake above the balance is refused and the pop-up stays open. Otherwise the pop-up closes,
    /// the bet UI returns and betAmount takes the slider value, so the player still has to press
    /// Bet or All In.
    /// </summary>
    public void RaiseItButton()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        Debug.Log("Bet Amount: " + betAmount + " Final Balance: " + LoginScreenScript.userDetails.final_balance);

        if (raiseBetValueTemp == raiseBetSlider.maxValue)
        {
            raiseBetValueTemp = LoginScreenScript.userDetails.final_balance;
            betBtn.SetActive(false);
            raiseBetBtn.SetActive(false);
            allInBtn.SetActive(true);
        }
        else if (betAmount > LoginScreenScript.userDetails.final_balance)
        {
            ShowPopUp.instance.ShowOneButtonDialogue("Insufficient Balance.. Please Purchase more balance..", "Ok", null);
            return;
        }
        raiseBetPopUp.SetActive(false);
        betUiGO.SetActive(true);
        betAmount = (long)raiseBetSlider.value;
    }

    /// <summary>
    /// Passes the turn without changing pot or balance. DecideNextPlayerTurn still sends its pot
    /// broadcast.
    /// </summary>
    public void CheckButton()
    {
        SoundManager.instance.PlaySingle(checkBtnSound);
        DecideNextPlayerTurn();
    }

    public void StandUp()
    {
        SoundManager.instance.PlaySingle(checkBtnSound);
        LeaveRoom();
    }

    /// <summary>
    /// Closes settings. For paid games, the video call panel returns and its timer restarts.
    /// </summary>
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

    /// <summary>
    /// Shared result field for GetUserFourPlayerIndex and ShowUserTurn. A seat that matches no
    /// table entry leaves the previous result in place.
    /// </summary>
    int slotOfSeat;
    /// <summary>
    /// Maps another player's seat to one of the four opponent slots. The seat right after this one
    /// goes to slot 3 and the following seats to slots 0, 1 and 2. Example: this seat 3 puts seat 4
    /// in slot 3 and seats 0, 1 and 2 in slots 0, 1 and 2. This client's own seat has no entry.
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

        if (seatForThisPlayer == 1)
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

        if (seatForThisPlayer == 2)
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

        if (seatForThisPlayer == 3)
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

        if (seatForThisPlayer == 4)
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
    /// Runs on every client when a player leaves. It clears that seat's name, id, balance and link,
    /// and resets its avatar to the default picture unless the seat is this client's own. It drops
    /// the seat from seatsForPlayer and tableSeatToBeShown; seats are unique, so at most one entry
    /// matches, and the last remaining seat is kept. Two seconds later, with one seat left and none
    /// folded, the fold check names that player winner.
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
                if (i != seatForThisPlayer)
                {
                    profileImgsList[GetUserFourPlayerIndex(i)].texture = defaultPlayerImage.texture;
                }
            }
        }
        Debug.Log("Remove Player Index");
        for (int i = 0; i < seatsForPlayer.Count; i++)
        {
            if (seatsForPlayer[i] == seatToBeRemoved)
            {
                Debug.Log("Seat For this player: " + seatsForPlayer[i] + " Seat to be removed: " + seatToBeRemoved);
                if (seatsForPlayer.Count > 1)
                {
                    seatsForPlayer.RemoveAt(i);
                }
                Debug.Log(seatsForPlayer.Count);
            }
        }
        tableSeatToBeShown.Remove(seatToBeRemoved);

        playersJoined--;
        LogicPoker.noOfPlayersConnected--;

        Invoke("CheckIfOnlyOnePlayerLeft", 2);

        if (playersJoined > 0)
        {
            SetOnOffPlayerBg(playersJoined);
        }
    }

    public GameObject friendsListInviteObj;
    /// <summary>
    /// Opens the friends list, asks FriendsDetailManager to load it, hides the video call and
    /// pauses its timer.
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
    /// Closes and clears the friends list. For paid games, the video call panel and its timer come
    /// back.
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

    public int inviteSenderID;
    public int inviteRecieverID;

    /// <summary>
    /// Broadcasts this seat's removal first and clears the bet limit and room name, so the next
    /// table starts fresh. Room, lobby and scene are left two seconds later in
    /// LoadSceneAfterAWhile.
    /// </summary>
    public void LeaveRoom()
    {
        SoundManager.instance.PlaySingle(buttonClickSound);
        loadingScreen.SetActive(true);
        Debug.Log("Leave Room");
        GetComponent<PhotonView>().RPC("RemovePlayerIndex", PhotonTargets.All, seatForThisPlayer);

        betUiGO.SetActive(false);
        LoginScreenScript.maxBetLimitInt = 0;
        LoginScreenScript.roomNameToBeJoined = null;
        Invoke("LoadSceneAfterAWhile", 2.0f);

    }

    /// <summary>
    /// Leaves the room and lobby, then returns to LoginScene.
    /// </summary>
    void LoadSceneAfterAWhile()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        SceneManager.LoadScene("LoginScene");
    }

    /// <summary>
    /// Turn changes seen this hand; RestartGame resets it.
    /// </summary>
    int turnsPassedCount = 0;
    /// <summary>
    /// Set once MaxBetLimit has run, after which this client also answers CheckIfSeatAssigned with
    /// the limit.
    /// </summary>
    bool isMaxLimitGotFromOthers = false;

    /// <summary>
    /// Resets the hand on every seated client: per-seat cards, fold and all-in flags, LogicPoker's
    /// hand lists and board, round and turn counters, timers, pot, stake and the bet buttons. Then
    /// it schedules the next hand: the board at 2 s, layout and deal at 5 s, the description hidden
    /// at 5 s, and the boot at 7 s. DecidePlayerToStartWith runs here and again inside
    /// SetOnOffPlayerBg, and each call steps the stored LastTurn forward.
    /// </summary>
    [PunRPC]
    public void RestartGame()
    {
        Debug.Log("Restart Game");
        if (!isSeatAssigned)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            LogicPoker.instance.player[i].cardsForPlayer.Clear();

            isAllIn[i] = false;
            isPacked[i] = false;

            LogicPoker.instance.highCardValue[i] = 0;
        }

        isWinnerAlreadyFound = false;
        everybodyAllIn = false;
        allInCount = 0;
        playersPacked.Clear();
        LogicPoker.instance.listOfCardsDistributed.Clear();
        LogicPoker.instance.isRoyalFlush.Clear();
        LogicPoker.instance.isStraightFlush.Clear();
        LogicPoker.instance.isFourOfAKind.Clear();
        LogicPoker.instance.isFullHouse.Clear();
        LogicPoker.instance.isFlush.Clear();
        LogicPoker.instance.isStraight.Clear();
        LogicPoker.instance.isThreeOfKind.Clear();
        LogicPoker.instance.isTwoPairs.Clear();
        LogicPoker.instance.isOnePair.Clear();
        LogicPoker.instance.cardDistributionForPlayerNo = 0;


        cardsForMainPlayer[0].SetActive(false);
        cardsForMainPlayer[1].SetActive(false);

        cardsForPlayer1[0].SetActive(false);
        cardsForPlayer1[1].SetActive(false);

        cardsForPlayer2[0].SetActive(false);
        cardsForPlayer2[1].SetActive(false);

        cardsForPlayer3[0].SetActive(false);
        cardsForPlayer3[1].SetActive(false);

        cardsForPlayer4[0].SetActive(false);
        cardsForPlayer4[1].SetActive(false);

        roundReachedByUsers = 0;
        turnsPassedCount = 0;


        for (int i = 0; i < 5; i++)
        {
            centerCards[i].gameObject.SetActive(false);
        }


        LogicPoker.instance.theFlop.Clear();
        LogicPoker.instance.theTurn = 0;
        LogicPoker.instance.theRiver = 0;
        LogicPoker.instance.cardDistributionForPlayerNo = 0;
        LogicPoker.instance.isflopdone = false;
        LogicPoker.instance.isturndone = false;
        LogicPoker.instance.isriverdone = false;


        // Same stake rule as MaxBetLimit: a limit of 0 gives 100000, and otherwise one fifth.
        if (LoginScreenScript.maxBetLimitInt == 0)
            betAmount = 100000;
        else
            betAmount = LoginScreenScript.maxBetLimitInt / 5;

        Invoke("CallFunctionsToAssignCards", 2f);
        timeOver = false;
        startTimer = false;
        timer = 1;
        createdNewRoom = false;
        isPlayedOnce = true;
        betAmountTxt.text = betAmount.ToString();
        lastBetValue = betAmount;
        potAmountTxt.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            timerFiller[i].fillAmount = 1;
            timerFiller[i].gameObject.SetActive(false);
        }
        totalPotValue = 0;
        potAmountTxt.text = totalPotValue.ToString();
        isGameRunning = false;
        betUiGO.SetActive(false);

        allInBtn.SetActive(false);
        betBtn.SetActive(true);
        raiseBetBtn.SetActive(true);

        Invoke("CloseDescription", 5f);
        description.text = "New Game Will Start Shortly..";
        DecidePlayerToStartWith();
        Invoke("DelayedCallOnOff", 5f);
        Invoke("CollectBootFromPlayers", 7f);
        ResetPositionsOfBootAmount();
    }

    /// <summary>
    /// Stops the winner's pot tween and returns the pot text to its start position, so the next
    /// hand's pot appears in place.
    /// </summary>
    void CloseDescription()
    {
        iTween.Stop(potAmountTxt.gameObject);
        potAmountTxt.transform.localPosition = new Vector3(270, 0, 0);
        potAmountTxt.transform.parent.gameObject.SetActive(false);
        description.gameObject.SetActive(false);
    }

    /// <summary>
    /// Generates the shared board in LogicPoker in order: flop, turn, river.
    /// </summary>
    void CallFunctionsToAssignCards()
    {
        LogicPoker.instance.TheFlop();
        LogicPoker.instance.TheTurn();
        LogicPoker.instance.TheRiver();
    }

    public string Url;

    /// <summary>
    /// Opens the coin pop-up and pauses the video call while it is open.
    /// </summary>
    public void PurchaseCoins()
    {
        Debug.Log("Activate Coin Pop up");
        SoundManager.instance.PlaySingle(buttonClickSound);
        CoinPopUp.SetActive(true);
        if (TimerUtility.instance != null)
        {
            TimerUtility.instance.StopTimerForVideoCall();
        }
        videoCallGO.transform.parent.gameObject.SetActive(false);
    }

    int coinAmountValue;

    /// <summary>
    /// Stores a payment page address built from the user name and the chosen coin amount in Url.
    /// Nothing else happens here.
    /// </summary>
    public void CoinPurchase(int valueOfCoins)
    {
        coinAmountValue = valueOfCoins;
        Url = "http://games.example/payumoney/payonline.php?first_name=" + LoginScreenScript.userDetails.user_name + "&last_name=aa&mobile_no=0000000000&total_amount=" + coinAmountValue;
    }

    /// <summary>
    /// Maps any seat, this client's own included, to one of the five places used by potOrBootValue
    /// and winAnimationList. The own seat goes to 3, the next seat to 4, and the rest to 0, 1 and 2
    /// around the table. Example: for this seat 4, seat 4 goes to 3, 0 to 4, 1 to 0, 2 to 1 and 3
    /// to 2. GetUserFourPlayerIndex differs: it has no own seat and puts the next seat in 3.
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

        if (seatForThisPlayer == 1)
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

        if (seatForThisPlayer == 2)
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

        if (seatForThisPlayer == 3)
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

        if (seatForThisPlayer == 4)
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

        Debug.Log("Seat of player: " + seatForThisPlayer);
        Debug.Log("Seat of player to show: " + playerNo);
        Debug.Log("Value of slotOfSeat: " + slotOfSeat);


        return slotOfSeat;
    }

    public void OffWinAnimation()
    {
        for (int i = 0; i < 5; i++)
            winAnimationList[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the coin pop-up. For paid games, the video call panel and its timer return.
    /// </summary>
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
    /// Reports acceptance (action=1) for the sender stored by SendRequestPopUp, then asks every
    /// client to reload its own friends and pending requests.
    /// </summary>
    public void AcceptFriendRequest(GameObject panel)
    {
        string urlAcceptFriend = "http://games.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=1";
        StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(urlAcceptFriend));
        panel.SetActive(false);
        GetComponent<PhotonView>().RPC("GetFriendsListDetail", PhotonTargets.All);
        GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
    }

    /// <summary>
    /// Works like accepting but with action=0, and refreshes only the pending requests.
    /// </summary>
    public void RejectFriendRequest(GameObject panel)
    {
        string urlRejectFriend = "http://games.example/casino-game/ws/friend-request-action.php?player_id=" + LoginScreenScript.userDetails.id + "&recipient_id=" + playerWhoSentReq + "&action=0";
        StartCoroutine(WebServiceController.instance.WaitToUserAcceptRejectFriend(urlRejectFriend));
        panel.SetActive(false);
        GetComponent<PhotonView>().RPC("GetRequestListDetail", PhotonTargets.All);
    }

    /// <summary>
    /// Each receiving client fetches the list for its own user id.
    /// </summary>
    [PunRPC]
    public void GetFriendsListDetail()
    {
        string urlFriends = "http://games.example/casino-game/ws/friend-list.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendsDetails(urlFriends));
    }

    [PunRPC]
    public void GetRequestListDetail()
    {
        string urlRequests = "http://games.example/casino-game/ws/friend-request-pending.php?player_id=" + LoginScreenScript.userDetails.id;
        StartCoroutine(WebServiceController.instance.WaitToGetFriendRequestDetails(urlRequests));
    }

    /// <summary>
    /// Loads this user's own avatar only for a user logged in through Facebook whose picture link
    /// is not empty.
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
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Takes data.url from a Graph result that has no error and was not cancelled, and loads that
    /// picture into profilePic.
    /// </summary>
    private void ProfilePhotoCallback(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            IDictionary dict = result.ResultDictionary["data"] as IDictionary;
            string url = dict["url"] as string;

            StartCoroutine(fetchProfilePic(url));
        }
    }

    public RawImage profilePic;
    private IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        profilePic.texture = www.texture;
    }

    public Image profPicImg;
    Texture2D img;
    /// <summary>
    /// Skips an empty link, which RemovePlayerIndex leaves behind, so a cleared seat keeps its
    /// default picture.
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

    /// <summary>
    /// Balance poll started in OnEnable. It makes the same service call as the bet reports, but
    /// with get_set=0 and all amounts at 0.
    /// </summary>
    public void CheckUserBalance()
    {
        string finalBalanceUpdateUrl = "http://games.example/casino-game/ws/update-final-balance.php?player_id=" + LoginScreenScript.userDetails.id + "&get_set=0&result=0&balance=0";
        StartCoroutine(WebServiceController.instance.WaitToUpdateBalance(finalBalanceUpdateUrl));
    }

    public void SoundOnOff(Text Texts)
    {
        SoundManager.instance.SoundOnOff(Texts);
    }
}
