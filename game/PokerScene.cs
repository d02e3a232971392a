/*
 * Builds the poker table entirely in code through SceneBuilder. Shared setup and a prefab holder
 * come first, then the supporting objects, then the PokerGame component. PokerGame's public fields
 * are filled one by one with UI objects created under a single Canvas. Each created object is
 * named after the field or array slot it fills, such as playerDetailObj[2], so its hierarchy path
 * shows where the table reads it. Arrays of four hold the other seats, and arrays of five hold
 * every place at the table, the main player included.
 */
using System.Collections.Generic;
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
        // Five card holders, each with an empty list, matching the five places used by the
        // per-place arrays below.
        logic.player = new CardsForPlayerInPoker[5];
        for (int i = 0; i < 5; i++)
        {
            logic.player[i] = new CardsForPlayerInPoker { cardsForPlayer = new List<int>() };
        }

        Sprite deckBG = SceneBuilder.CreateSprite("deckBG");
        Sprite defaultPlayerImage = SceneBuilder.CreateSprite("defaultPlayerImage");
        FriendsDetailManager friends = SceneBuilder.CreateFriendsDetailManager(prefabs, defaultPlayerImage);
        Transform canvas = SceneBuilder.Create("Canvas").transform;

        // The video-call timer before the table script, as the other singletons above: a paid room's
        // OnConnectedToMaster, which starts it, can run from the table's OnEnable.
        GameObject videoCallInAppPanel = SceneBuilder.CreateImage("videoCallInAppPanel", canvas, null, false).gameObject;
        GameObject videoCallGO = SceneBuilder.CreateVideoCallTimer(canvas, videoCallInAppPanel);

        GameObject table = SceneBuilder.Create("PokerGame");
        // If the object is active, AddComponent runs a component's Awake and OnEnable at once. So
        // the PhotonView and the objects created above already exist when PokerGame starts, while
        // every field assigned below is still unset at that moment.
        table.AddComponent<PhotonView>().viewID = 1;
        PokerGame game = table.AddComponent<PokerGame>();
        Sprite[][] cardSprites = SceneBuilder.CreateCardSprites();
        // One SpritesForCardsForPoker for each array returned by CreateCardSprites, in the same
        // order.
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
        game.nameOfPlayer = SceneBuilder.CreateText("nameOfPlayer", mainPlayer);
        game.balanceOfPlayer = SceneBuilder.CreateText("balanceOfPlayer", mainPlayer);
        // Two cards for the main player, as for each seat below.
        game.cardsForMainPlayer = SceneBuilder.CreateCards("cardsForMainPlayer", mainPlayer, deckBG, 2);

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
            // Seat pictures start with the default player image's texture.
            game.profileImgsList[i].texture = defaultPlayerImage.texture;
            game.namesOfPlayersJoinedTxt[i] = SceneBuilder.CreateText("namesOfPlayersJoinedTxt[" + i + "]", seat);
            // Seat i's cards are named with i + 1 (cardsForPlayer1 to cardsForPlayer4), while its
            // other objects use the zero-based slot in brackets.
            cardsOfSeats[i] = SceneBuilder.CreateCards("cardsForPlayer" + (i + 1), seat, deckBG, 2);
            game.seatsAvailable[i] = SceneBuilder.CreateImage("seatsAvailable[" + i + "]", canvas).gameObject;
            // CreateInfoPopUp also returns the popup's picture through out, straight into
            // profilePicInfoPopUp[i].
            game.infoPopUpList[i] = SceneBuilder.CreateInfoPopUp(i, canvas, out game.profilePicInfoPopUp[i]);
        }
        // The four card arrays go into separate fields, seat 0 into cardsForPlayer1.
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
            // Timers start full.
            game.timerFiller[i].fillAmount = 1;
            // winAnimationList is appended to, not assigned here, so the five images are added to
            // whatever the list already holds.
            game.winAnimationList.Add(SceneBuilder.CreateImage("winAnimationList[" + i + "]", canvas, null, false));
            Transform boot = SceneBuilder.Create("boot" + i, canvas, false).transform;
            // Each boot chip's text sits under its own parent, named boot0 to boot4, and starts at
            // "50"; the pot's text starts at "0".
            game.potOrBootValue[i] = SceneBuilder.CreateText("potOrBootValue[" + i + "]", boot, "50");
        }
        game.potAmountTxt = SceneBuilder.CreateText("potAmountTxt", SceneBuilder.Create("pot", canvas, false).transform, "0");

        Transform betUi = SceneBuilder.CreateImage("betUiGO", canvas, null, false).transform;
        game.betUiGO = betUi.gameObject;
        game.betAmountTxt = SceneBuilder.CreateText("betAmountTxt", betUi);
        game.betBtn = SceneBuilder.CreateImage("betBtn", betUi).gameObject;
        game.raiseBetBtn = SceneBuilder.CreateImage("raiseBetBtn", betUi).gameObject;
        game.allInBtn = SceneBuilder.CreateImage("allInBtn", betUi, null, false).gameObject;

        Transform raisePopUp = SceneBuilder.CreateImage("raiseBetPopUp", canvas, null, false).transform;
        game.raiseBetPopUp = raisePopUp.gameObject;
        // The slider runs from 0 to 1, and game.RaiseBetValue is passed to CreateSlider along with
        // the range.
        game.raiseBetSlider = SceneBuilder.CreateSlider("raiseBetSlider", raisePopUp, 0, 1, game.RaiseBetValue);
        game.raiseBetSliderValueTxt = SceneBuilder.CreateText("raiseBetSliderValueTxt", raisePopUp);
        game.raiseBetStartValueTxt = SceneBuilder.CreateText("raiseBetStartValueTxt", raisePopUp);

        game.settingPopUp = SceneBuilder.CreateImage("settingPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateSoundText(game.settingPopUp.transform);
        game.requestPopUp = SceneBuilder.CreateImage("requestPopUp", canvas, null, false).gameObject;
        // The request text is not assigned to any field; it sits under requestBox inside the
        // request popup.
        SceneBuilder.CreateText("requestText", SceneBuilder.Create("requestBox", game.requestPopUp.transform).transform);
        game.friendsListInviteObj = SceneBuilder.CreateImage("friendsListInviteObj", canvas, null, false).gameObject;
        // The invite list's content object is parented under the table's invite panel but assigned
        // to the friends manager, which ties the two together.
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", game.friendsListInviteObj.transform);
        game.CoinPopUp = SceneBuilder.CreateImage("CoinPopUp", canvas, null, false).gameObject;
        game.videoCallInAppPanel = videoCallInAppPanel;
        game.videoCallGO = videoCallGO;
        game.loadingScreen = SceneBuilder.CreateImage("loadingScreen", canvas, null, false).gameObject;

        // Per-place flags start false and per-place strings start empty rather than null, five
        // entries each, like the per-place arrays above.
        game.isPacked = new bool[5];
        game.isAllIn = new bool[5];
        game.namesOfPlayersJoined = new[] { "", "", "", "", "" };
        game.idOfPlayersJoined = new[] { "", "", "", "", "" };
        game.finalBalenceOfPlayersJoined = new[] { "", "", "", "", "" };
        game.profilePicLink = new[] { "", "", "", "", "" };

        // Each sound is its own clip, created by name.
        game.buttonClickSound = SceneBuilder.CreateAudioClip("buttonClickSound");
        game.foldBtnSound = SceneBuilder.CreateAudioClip("foldBtnSound");
        game.increaseBetAmountSound = SceneBuilder.CreateAudioClip("increaseBetAmountSound");
        game.betBtnSound = SceneBuilder.CreateAudioClip("betBtnSound");
        game.checkBtnSound = SceneBuilder.CreateAudioClip("checkBtnSound");
    }
}
