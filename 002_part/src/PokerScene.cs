using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Poker table ("PokerGame"): PokerGame with its PhotonView, LogicPoker, the
/// FriendsDetailManager for table invites, the seats, hole and center cards, timers, boot chips,
/// bet buttons, the raise slider and popups the table's fields point at, and the video-call timer
/// (TimerUtility) that only paid rooms switch on.
/// </summary>
public static class PokerScene
{
    public static void Build()
    {
        SceneBuilder.BuildCommon();
        Transform prefabs = SceneBuilder.CreatePrefabHolder();

        LogicPoker logic = SceneBuilder.Create<LogicPoker>("LogicPoker");
        logic.player = new CardsForPlayerInPoker[5];
        for (int i = 0; i < 5; i++)
        {
            logic.player[i] = new CardsForPlayerInPoker { cardsForPlayer = new List<int>() };
        }

        Sprite deckBG = SceneBuilder.CreateSprite("deckBG");
        Sprite defaultPlayerImage = SceneBuilder.CreateSprite("defaultPlayerImage");
        FriendsDetailManager friends = CreateFriendsDetailManager(prefabs, defaultPlayerImage);
        Transform canvas = SceneBuilder.Create("Canvas").transform;

        // The video-call timer before the table script, as the other singletons above: a paid room's
        // OnConnectedToMaster, which starts it, can run from the table's OnEnable.
        GameObject videoCallInAppPanel = SceneBuilder.CreateImage("videoCallInAppPanel", canvas, null, false).gameObject;
        GameObject videoCallGO = CreateVideoCallTimer(canvas, videoCallInAppPanel);

        GameObject table = SceneBuilder.Create("PokerGame");
        table.AddComponent<PhotonView>().viewID = 1;
        PokerGame game = table.AddComponent<PokerGame>();
        Sprite[][] cardSprites = SceneBuilder.CreateCardSprites();
        game.spritesForCards = new SpritesForCardsForPoker[4];
        for (int i = 0; i < 4; i++)
        {
            game.spritesForCards[i] = new SpritesForCardsForPoker { valueOfCards = cardSprites[i] };
        }
        game.defaultPlayerImage = defaultPlayerImage;

        game.roomNameTxt = SceneBuilder.CreateText("roomNameTxt", canvas);
        game.description = SceneBuilder.CreateText("description", canvas);

        Transform mainPlayer = SceneBuilder.Create("mainPlayer", canvas).transform;
        game.profilePic = SceneBuilder.CreateRawImage("profilePic", mainPlayer);
        game.profPicImg = SceneBuilder.CreateImage("profPicImg", mainPlayer);
        game.nameOfPlayer = SceneBuilder.CreateText("nameOfPlayer", mainPlayer);
        game.balanceOfPlayer = SceneBuilder.CreateText("balanceOfPlayer", mainPlayer);
        game.cardsForMainPlayer = CreateCards("cardsForMainPlayer", mainPlayer, deckBG);

        // The four other seats, numbered as GetUserFourPlayerIndex numbers them.
        game.playerDetailObj = new GameObject[4];
        game.seatsAvailable = new GameObject[4];
        game.namesOfPlayersJoinedTxt = new Text[4];
        game.profileImgsList = new RawImage[4];
        game.profilePicInfoPopUp = new RawImage[4];
        game.infoPopUpList = new GameObject[4];
        GameObject[][] cardsOfSeats = new GameObject[4][];
        for (int i = 0; i < 4; i++)
        {
            Transform seat = SceneBuilder.CreateImage("playerDetailObj[" + i + "]", canvas, null, false).transform;
            game.playerDetailObj[i] = seat.gameObject;
            game.profileImgsList[i] = SceneBuilder.CreateRawImage("profileImgsList[" + i + "]", seat);
            game.profileImgsList[i].texture = defaultPlayerImage.texture;
            game.namesOfPlayersJoinedTxt[i] = SceneBuilder.CreateText("namesOfPlayersJoinedTxt[" + i + "]", seat);
            cardsOfSeats[i] = CreateCards("cardsForPlayer" + (i + 1), seat, deckBG);
            game.seatsAvailable[i] = SceneBuilder.CreateImage("seatsAvailable[" + i + "]", canvas).gameObject;
            game.infoPopUpList[i] = CreateInfoPopUp(i, canvas, out game.profilePicInfoPopUp[i]);
        }
        game.cardsForPlayer1 = cardsOfSeats[0];
        game.cardsForPlayer2 = cardsOfSeats[1];
        game.cardsForPlayer3 = cardsOfSeats[2];
        game.cardsForPlayer4 = cardsOfSeats[3];

        // The center cards (flop 0-2, turn 3, river 4) and, per place at the table (ShowUserTurn's
        // numbering), the timers, win marks and boot chips.
        game.centerCards = new Image[5];
        game.timerFiller = new Image[5];
        game.potOrBootValue = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            game.centerCards[i] = SceneBuilder.CreateImage("centerCards[" + i + "]", canvas, deckBG, false);
            game.timerFiller[i] = SceneBuilder.CreateImage("timerFiller[" + i + "]", canvas, null, false);
            game.timerFiller[i].fillAmount = 1;
            game.winAnimationList.Add(SceneBuilder.CreateImage("winAnimationList[" + i + "]", canvas, null, false));
            Transform boot = SceneBuilder.Create("boot" + i, canvas, false).transform;
            game.potOrBootValue[i] = SceneBuilder.CreateText("potOrBootValue[" + i + "]", boot, "50");
        }
        game.potAmountTxt = SceneBuilder.CreateText("potAmountTxt", SceneBuilder.Create("pot", canvas, false).transform, "0");

        Transform betUi = SceneBuilder.CreateImage("betUiGO", canvas, null, false).transform;
        game.betUiGO = betUi.gameObject;
        game.betAmountTxt = SceneBuilder.CreateText("betAmountTxt", betUi);
        game.betBtn = SceneBuilder.CreateImage("betBtn", betUi).gameObject;
        game.checkBtn = SceneBuilder.CreateImage("checkBtn", betUi).gameObject;
        game.raiseBetBtn = SceneBuilder.CreateImage("raiseBetBtn", betUi).gameObject;
        game.allInBtn = SceneBuilder.CreateImage("allInBtn", betUi, null, false).gameObject;
        game.packBtn = SceneBuilder.CreateImage("packBtn", betUi).gameObject;

        Transform raisePopUp = SceneBuilder.CreateImage("raiseBetPopUp", canvas, null, false).transform;
        game.raiseBetPopUp = raisePopUp.gameObject;
        game.raiseBetSlider = SceneBuilder.CreateSlider("raiseBetSlider", raisePopUp, 0, 1, game.RaiseBetValue);
        game.raiseBetSliderValueTxt = SceneBuilder.CreateText("raiseBetSliderValueTxt", raisePopUp);
        game.raiseBetStartValueTxt = SceneBuilder.CreateText("raiseBetStartValueTxt", raisePopUp);
        game.raiseBetEndValueTxt = SceneBuilder.CreateText("raiseBetEndValueTxt", raisePopUp);

        game.settingPopUp = SceneBuilder.CreateImage("settingPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateSoundText(game.settingPopUp.transform);
        game.requestPopUp = SceneBuilder.CreateImage("requestPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateText("requestText", SceneBuilder.Create("requestBox", game.requestPopUp.transform).transform);
        game.friendsListInviteObj = SceneBuilder.CreateImage("friendsListInviteObj", canvas, null, false).gameObject;
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", game.friendsListInviteObj.transform);
        game.CoinPopUp = SceneBuilder.CreateImage("CoinPopUp", canvas, null, false).gameObject;
        game.videoCallInAppPanel = videoCallInAppPanel;
        game.videoCallGO = videoCallGO;
        game.loadingScreen = SceneBuilder.CreateImage("loadingScreen", canvas, null, false).gameObject;

        game.isPacked = new bool[5];
        game.isAllIn = new bool[5];
        game.namesOfPlayersJoined = new[] { "", "", "", "", "" };
        game.idOfPlayersJoined = new[] { "", "", "", "", "" };
        game.finalBalenceOfPlayersJoined = new[] { "", "", "", "", "" };
        game.profilePicLink = new[] { "", "", "", "", "" };

        game.buttonClickSound = SceneBuilder.CreateAudioClip("buttonClickSound");
        game.foldBtnSound = SceneBuilder.CreateAudioClip("foldBtnSound");
        game.increaseBetAmountSound = SceneBuilder.CreateAudioClip("increaseBetAmountSound");
        game.betBtnSound = SceneBuilder.CreateAudioClip("betBtnSound");
        game.checkBtnSound = SceneBuilder.CreateAudioClip("checkBtnSound");
    }

    /// <summary>
    /// Two card images named field[i], face down and hidden until dealt.
    /// </summary>
    static GameObject[] CreateCards(string field, Transform parent, Sprite back)
    {
        GameObject[] cards = new GameObject[2];
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = SceneBuilder.CreateImage(field + "[" + i + "]", parent, back, false).gameObject;
        }
        return cards;
    }

    /// <summary>
    /// A seat's info popup: PlayerId on the root, child 0 holding the name and coin Texts.
    /// </summary>
    static GameObject CreateInfoPopUp(int seat, Transform parent, out RawImage picture)
    {
        GameObject popUp = SceneBuilder.CreateImage("infoPopUpList[" + seat + "]", parent, null, false).gameObject;
        popUp.AddComponent<PlayerId>();
        Transform details = SceneBuilder.Create("details", popUp.transform).transform;
        SceneBuilder.CreateText("playerName", details);
        SceneBuilder.CreateText("playerCoins", details);
        picture = SceneBuilder.CreateRawImage("profilePicInfoPopUp[" + seat + "]", popUp.transform);
        return popUp;
    }

    /// <summary>
    /// TimerUtility on the parent of videoCallGO, which the table switches off and on around its
    /// popups; both are active only in paid rooms, so free rooms never wake the timer. Its warning
    /// panel is the table's in-app panel.
    /// </summary>
    static GameObject CreateVideoCallTimer(Transform parent, GameObject inAppPanel)
    {
        bool paid = !LoginScreenScript.isGameFree;
        GameObject holder = SceneBuilder.Create("TimerUtility", parent, paid);
        GameObject videoCallGO = SceneBuilder.CreateImage("videoCallGO", holder.transform, null, paid).gameObject;
        TimerUtility timer = holder.AddComponent<TimerUtility>();
        timer.timerInAppPanel = inAppPanel;
        // The saved time as the timer writes it, so that what UpdateWebserverTimer saves every 5
        // seconds from Awake on keeps it until the timer starts.
        timer.timerData = LoginScreenScript.userDetails.timerForVideoCall.ToString("0.00", CultureInfo.InvariantCulture);
        timer.timeText = SceneBuilder.CreateText("timeText", holder.transform, "Time left for Video Calling: " + timer.timerData);
        return videoCallGO;
    }

    /// <summary>
    /// FriendsDetailManager with its PhotonView, its list panels and the row prefabs it fills them
    /// with (contentObjectInvite is set by the caller, inside the table's invite popup).
    /// </summary>
    static FriendsDetailManager CreateFriendsDetailManager(Transform prefabs, Sprite defaultPlayerImage)
    {
        GameObject holder = SceneBuilder.Create("FriendsDetailManager");
        holder.AddComponent<PhotonView>().viewID = 2;
        FriendsDetailManager friends = holder.AddComponent<FriendsDetailManager>();
        friends.friendsListDetailsItem = CreateFriendRow("friendsListDetailsItem", prefabs, defaultPlayerImage, true);
        friends.friendsListInviteItem = CreateFriendRow("friendsListInviteItem", prefabs, defaultPlayerImage, true);
        friends.requestListDetailsItem = CreateFriendRow("requestListDetailsItem", prefabs, defaultPlayerImage, false);
        friends.friendsListPanel = SceneBuilder.CreateImage("friendsListPanel", holder.transform, null, false).gameObject;
        friends.friendPanel = SceneBuilder.Create("friendPanel", friends.friendsListPanel.transform);
        friends.contentObject = SceneBuilder.Create("contentObject", friends.friendPanel.transform);
        friends.requestPanel = SceneBuilder.Create("requestPanel", friends.friendsListPanel.transform, false);
        friends.requestContentObject = SceneBuilder.Create("requestContentObject", friends.requestPanel.transform);
        friends.chipsTransfarPanel = SceneBuilder.CreateImage("chipsTransfarPanel", holder.transform, null, false).gameObject;
        return friends;
    }

    /// <summary>
    /// A list row: child 0 holds the picture, child 1 the name, child 2 the balance.
    /// </summary>
    static GameObject CreateFriendRow(string name, Transform parent, Sprite defaultPlayerImage, bool withBalance)
    {
        GameObject row = SceneBuilder.Create(name, parent);
        row.AddComponent<FriendDetails>();
        row.AddComponent<HorizontalLayoutGroup>();
        SceneBuilder.CreateRawImage("picture", SceneBuilder.Create("pictureFrame", row.transform).transform).texture = defaultPlayerImage.texture;
        SceneBuilder.CreateText("friendName", row.transform);
        if (withBalance)
        {
            SceneBuilder.CreateText("friendBalance", row.transform);
        }
        return row;
    }
}
