/*
 * Builds the Teen Patti table scene in code. Each SceneBuilder call creates an object, image,
 * text, sprite or clip under the canvas or a given parent, and Build wires the results into the
 * public fields of Logic3Patti, FriendsDetailManager and TeenPattiGame. The order is kept where a
 * component may run startup code as soon as it is added: BuildCommon's shared objects and the
 * video-call timer exist before the table. Arrays for every place at the table hold five entries,
 * and those for the other seats hold four.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Teen Patti table ("3PattiGame"): TeenPattiGame with its PhotonView, Logic3Patti, the
/// FriendsDetailManager for table invites, the seats, cards, bet buttons and popups the table's
/// fields point at, and the video-call timer (TimerUtility) that only paid rooms switch on.
/// </summary>
public static class TeenPattiScene
{
    public static void Build()
    {
        // BuildCommon runs first so the shared singletons it adds exist before any of the table's
        // components are added.
        SceneBuilder.BuildCommon();
        Transform prefabs = SceneBuilder.CreatePrefabHolder();

        Logic3Patti logic = SceneBuilder.Create<Logic3Patti>("Logic3Patti");
        // Five card lists, one per place at the table, each starting as an empty list rather than
        // null.
        logic.player = new CardsForPlayer[5];
        for (int i = 0; i < 5; i++)
        {
            logic.player[i] = new CardsForPlayer { cardsForPlayer = new List<int>() };
        }

        Sprite deckBG = SceneBuilder.CreateSprite("deckBG");
        Sprite defaultPlayerImage = SceneBuilder.CreateSprite("defaultPlayerImage");
        FriendsDetailManager friends = SceneBuilder.CreateFriendsDetailManager(prefabs, defaultPlayerImage);
        Transform canvas = SceneBuilder.Create("Canvas").transform;

        // The video-call timer before the table script, as the other singletons above: a paid room's
        // OnConnectedToMaster, which starts it, can run from the table's OnEnable.
        GameObject videoCallInAppPanel = SceneBuilder.CreateImage("videoCallInAppPanel", canvas, null, false).gameObject;
        // The panel is made first because the timer takes it, and the same object is later handed
        // to the game, so both work on one panel.
        GameObject videoCallGO = SceneBuilder.CreateVideoCallTimer(canvas, videoCallInAppPanel);

        GameObject table = SceneBuilder.Create("TeenPattiGame");
        // The table's view gets the fixed ID 1; every client builds this scene the same way, so
        // RPCs that name view 1 reach this table on each of them.
        table.AddComponent<PhotonView>().viewID = 1;
        TeenPattiGame game = table.AddComponent<TeenPattiGame>();
        game.spritesForCards = SceneBuilder.CreateSpritesForCards();
        game.deckBG = deckBG;
        game.defaultPlayerImage = defaultPlayerImage;

        game.roomNameTxt = SceneBuilder.CreateText("roomNameTxt", canvas);
        game.description = SceneBuilder.CreateText("description", canvas);

        Transform mainPlayer = SceneBuilder.Create("mainPlayer", canvas).transform;
        game.profilePic = SceneBuilder.CreateRawImage("profilePic", mainPlayer);
        game.nameOfPlayer = SceneBuilder.CreateText("nameOfPlayer", mainPlayer);
        game.balanceOfPlayer = SceneBuilder.CreateText("balanceOfPlayer", mainPlayer);
        game.cardsForMainPlayer = SceneBuilder.CreateCards("cardsForMainPlayer", mainPlayer, deckBG, 3);

        // The four other seats, left to right as GetUserFourPlayerIndex numbers them.
        game.playerDetailObj = new GameObject[4];
        game.inviteFriendObj = new GameObject[4];
        game.namesOfPlayersJoinedTxt = new Text[4];
        game.profileImgsList = new RawImage[4];
        game.profilePicInfoPopUp = new RawImage[4];
        game.infoPopUpList = new GameObject[4];
        GameObject[][] cardsOfSeats = new GameObject[4][];
        // Index i is the same seat in every array filled in this loop, so a seat's panel, picture,
        // name, cards, invite button and info popup all share one index.
        for (int i = 0; i < 4; i++)
        {
            Transform seat = SceneBuilder.CreateImage("playerDetailObj[" + i + "]", canvas, null, false).transform;
            game.playerDetailObj[i] = seat.gameObject;
            game.profileImgsList[i] = SceneBuilder.CreateRawImage("profileImgsList[" + i + "]", seat);
            game.profileImgsList[i].texture = defaultPlayerImage.texture;
            game.namesOfPlayersJoinedTxt[i] = SceneBuilder.CreateText("namesOfPlayersJoinedTxt[" + i + "]", seat);
            // The card sets are named cardsForPlayer1 to cardsForPlayer4, one above the loop
            // index, to match the four fields they are copied into below.
            cardsOfSeats[i] = SceneBuilder.CreateCards("cardsForPlayer" + (i + 1), seat, deckBG, 3);
            // The invite button sits on the canvas, not inside the seat, so hiding a seat's panel
            // leaves its invite button as it was.
            game.inviteFriendObj[i] = SceneBuilder.CreateImage("inviteFriendObj[" + i + "]", canvas).gameObject;
            game.infoPopUpList[i] = SceneBuilder.CreateInfoPopUp(i, canvas, out game.profilePicInfoPopUp[i]);
        }
        game.cardsForPlayer1 = cardsOfSeats[0];
        game.cardsForPlayer2 = cardsOfSeats[1];
        game.cardsForPlayer3 = cardsOfSeats[2];
        game.cardsForPlayer4 = cardsOfSeats[3];

        game.rightSign = CreateMarks("rightSign", canvas);
        game.winAnimationList = CreateMarks("winAnimationList", canvas);
        game.bootTexts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            game.bootTexts[i] = SceneBuilder.CreateText("bootTexts[" + i + "]", canvas, "50", false).gameObject;
        }
        game.potAmountTxt = SceneBuilder.CreateText("potAmountTxt", canvas, "0", false);
        game.timerImage = SceneBuilder.CreateImage("timerImage", canvas, null, false).gameObject;
        // The filler is a child of timerImage, so switching timerImage off hides the filler with
        // it.
        game.timerFiller = SceneBuilder.CreateImage("timerFiller", game.timerImage.transform);
        game.seeCards = SceneBuilder.CreateImage("seeCards", canvas, null, false).gameObject;

        // All bet controls and the bet amount text are children of betUiGO, so one SetActive on it
        // shows or hides them together.
        Transform betUi = SceneBuilder.CreateImage("betUiGO", canvas, null, false).transform;
        game.betUiGO = betUi.gameObject;
        game.betAmountTxt = SceneBuilder.CreateText("betAmountTxt", betUi);
        game.blindBtn = SceneBuilder.CreateImage("blindBtn", betUi).gameObject;
        game.chaalBtn = SceneBuilder.CreateImage("chaalBtn", betUi, null, false).gameObject;
        game.showBtn = SceneBuilder.CreateImage("showBtn", betUi, null, false).gameObject;
        game.sideShowBtn = SceneBuilder.CreateImage("sideShowBtn", betUi, null, false).gameObject;

        game.settingPopUp = SceneBuilder.CreateImage("settingPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateSoundText(game.settingPopUp.transform);
        game.acceptDeclineSideShowPopUp = SceneBuilder.CreateImage("acceptDeclineSideShowPopUp", canvas, null, false).gameObject;
        game.requestPopUp = SceneBuilder.CreateImage("requestPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateText("requestText", SceneBuilder.Create("requestBox", game.requestPopUp.transform).transform);
        game.friendsListInviteObj = SceneBuilder.CreateImage("friendsListInviteObj", canvas, null, false).gameObject;
        // The friends manager's invite content object is placed inside the game's invite popup, so
        // it is shown and hidden with that popup.
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", game.friendsListInviteObj.transform);
        game.CoinPopUp = SceneBuilder.CreateImage("CoinPopUp", canvas, null, false).gameObject;
        game.videoCallInAppPanel = videoCallInAppPanel;
        game.videoCallGO = videoCallGO;
        game.loadingScreen = SceneBuilder.CreateImage("loadingScreen", canvas, null, false).gameObject;

        // Five places each: the bool arrays start all false and the string arrays all empty
        // strings, not null, so reading any place before a player joins still gives a value.
        game.isPacked = new bool[5];
        game.cardsSeen = new bool[5];
        game.namesOfPlayersJoined = new[] { "", "", "", "", "" };
        game.idOfPlayersJoined = new[] { "", "", "", "", "" };
        game.finalBalenceOfPlayersJoined = new[] { "", "", "", "", "" };
        game.profilePicLink = new[] { "", "", "", "", "" };

        game.buttonClickSound = SceneBuilder.CreateAudioClip("buttonClickSound");
        game.packBtnSound = SceneBuilder.CreateAudioClip("packBtnSound");
        game.increaseBetAmountSound = SceneBuilder.CreateAudioClip("increaseBetAmountSound");
        game.decreaseBetAmountSound = SceneBuilder.CreateAudioClip("decreaseBetAmountSound");
        game.chaalBtnSound = SceneBuilder.CreateAudioClip("chaalBtnSound");
        game.blindBtnSound = SceneBuilder.CreateAudioClip("blindBtnSound");
        game.showBtnSound = SceneBuilder.CreateAudioClip("showBtnSound");
    }

    /// <summary>
    /// Five hidden images, one per place at the table (the turn and winner marks).
    /// </summary>
    static List<Image> CreateMarks(string field, Transform parent)
    {
        List<Image> marks = new List<Image>();
        for (int i = 0; i < 5; i++)
        {
            marks.Add(SceneBuilder.CreateImage(field + "[" + i + "]", parent, null, false));
        }
        return marks;
    }
}
