using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Rummy table ("RummyGame"): RummyGame with its PhotonView, LogicRummy, the FriendsDetailManager
/// for table invites, the deck, the player's 14 draggable cards in the hand and in the six sorted
/// groups, the finish screen with its four drop groups, the winner popup, the seats and popups the
/// table's fields point at, and the video-call timer (TimerUtility) of paid rooms.
/// World positions are screen pixels (the canvas is centred on a 1920 x 1080 screen) and are chosen
/// for the drag scripts' arithmetic: Draggable puts a dragged card at the pointer minus (420, 460)
/// inside the group holder, so the holder sits at (420, 460) and the card lands under the pointer;
/// DraggableCard subtracts (700, 460), so the finish screen's card area sits there.
/// </summary>
public static class RummyScene
{
    const float CardWidth = 69f;
    const float CardHeight = 106f;
    // The hand's layout puts the cards 50 apart, as SpreadCards does and DragCard reckons.
    const float CardStep = 50f;
    // The holder lays the six groups out centred, 220 apart (-550 .. 550). While a card is dragged
    // DragCard keeps it at its start plus the pointer's move, so at the end of the drag it lies at
    // (target group - start group) in the holder: over 1050, where Draggable sends it to
    // sortedDeckList[5], only on the way from group 0 to group 5 itself.
    const float GroupWidth = 220f;

    public static void Build()
    {
        SceneBuilder.BuildCommon();
        Transform prefabs = SceneBuilder.CreatePrefabHolder();

        Sprite deckBG = SceneBuilder.CreateSprite("deckBG");
        Sprite defaultCard = SceneBuilder.CreateSprite("defaultCard");
        Sprite defaultPlayerImage = SceneBuilder.CreateSprite("defaultPlayerImage");

        // The singletons the table reads (LogicRummy, FriendsDetailManager, TimerUtility) are made
        // before it, so that they are awake before its OnEnable.
        LogicRummy logic = SceneBuilder.Create<LogicRummy>("LogicRummy");
        logic.player = new CardsForPlayerRummy[5];
        for (int i = 0; i < 5; i++)
        {
            logic.player[i] = new CardsForPlayerRummy { cardsForPlayer = new List<int>() };
        }
        logic.timesIncludedInList = new int[53];

        FriendsDetailManager friends = SceneBuilder.CreateFriendsDetailManager(prefabs, defaultPlayerImage);

        Transform canvas = SceneBuilder.Create("Canvas").transform;
        canvas.localPosition = new Vector3(960f, 540f, 0f);
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920f, 1080f);

        GameObject videoCallInAppPanel = SceneBuilder.CreateImage("videoCallInAppPanel", canvas, null, false).gameObject;
        GameObject videoCallGO = SceneBuilder.CreateVideoCallTimer(canvas, videoCallInAppPanel);

        GameObject table = SceneBuilder.Create("RummyGame");
        table.AddComponent<PhotonView>().viewID = 1;
        RummyGame game = table.AddComponent<RummyGame>();
        game.videoCallGO = videoCallGO;
        game.videoCallInAppPanel = videoCallInAppPanel;

        Sprite[][] cardSprites = SceneBuilder.CreateCardSprites();
        game.spritesForCards = new SpritesForCardsRummy[4];
        for (int i = 0; i < 4; i++)
        {
            game.spritesForCards[i] = new SpritesForCardsRummy { valueOfCards = cardSprites[i] };
        }
        game.defaultCard = defaultCard;
        game.jokerCard = SceneBuilder.CreateSprite("Joker");
        game.deckBG = deckBG;
        game.defaultPlayerImage = defaultPlayerImage;

        game.roomNameTxt = SceneBuilder.CreateText("roomNameTxt", canvas);
        game.description = SceneBuilder.CreateText("description", canvas);

        BuildDeck(game, canvas);
        BuildHand(game, canvas);
        BuildSeats(game, canvas);
        BuildFinishScreen(game, canvas);
        BuildWinnerPopUp(game, canvas);

        game.sortBtn = CreateFieldButton("sortBtn", canvas, game.SortCardsAccToTypes, "Sort");
        game.finishBtn = CreateFieldButton("finishBtn", canvas, game.Finish, "Finish");
        game.discardBtn = CreateFieldButton("discardBtn", canvas, game.DiscardCard, "Discard");
        game.betUiGO = SceneBuilder.CreateImage("betUiGO", canvas, null, false).gameObject;

        game.settingPopUp = SceneBuilder.CreateImage("settingPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateSoundText(game.settingPopUp.transform);
        game.CoinPopUp = SceneBuilder.CreateImage("CoinPopUp", canvas, null, false).gameObject;
        game.requestPopUp = SceneBuilder.CreateImage("requestPopUp", canvas, null, false).gameObject;
        SceneBuilder.CreateText("requestText", SceneBuilder.Create("requestBox", game.requestPopUp.transform).transform);
        game.friendsListInviteObj = SceneBuilder.CreateImage("friendsListInviteObj", canvas, null, false).gameObject;
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", game.friendsListInviteObj.transform);
        game.loadingScreen = SceneBuilder.CreateImage("loadingScreen", canvas, null, false).gameObject;

        game.isPacked = new bool[5];
        game.namesOfPlayersJoined = new[] { "", "", "", "", "" };
        game.idOfPlayersJoined = new[] { "", "", "", "", "" };
        game.finalBalenceOfPlayersJoined = new[] { "", "", "", "", "" };
        game.profilePicLink = new[] { "", "", "", "", "" };
        game.listOfValuesOfCards = new int[13];
        game.cardsForSamePlayer = new int[13];
        game.typeOfCardsForPlayer = new int[13];
        game.valueOfCardsForPlayer = new int[13];
        game.playersValues = new[] { new PlayerValuesForWinningScreen { playersValues = new List<int>() } };

        game.buttonClickSound = SceneBuilder.CreateAudioClip("buttonClickSound");
        game.packBtnSound = SceneBuilder.CreateAudioClip("packBtnSound");
        game.discardBtnSound = SceneBuilder.CreateAudioClip("discardBtnSound");
        game.finishBtnSound = SceneBuilder.CreateAudioClip("finishBtnSound");
        game.cardClickedSound = SceneBuilder.CreateAudioClip("cardClickedSound");
    }

    /// <summary>
    /// The deck in the middle of the table, where RummyGame moves its cards by these positions:
    /// the wild joker under it, the face-down pile, the open card and its moving copy, and the cards
    /// dealt towards the other seats. All hidden until a game deals.
    /// </summary>
    static void BuildDeck(RummyGame game, Transform canvas)
    {
        Transform deckArea = SceneBuilder.Create("deckArea", canvas).transform;

        game.jokerCardDeck = SceneBuilder.Create("jokerCardDeck", deckArea, false);
        SetRect(game.jokerCardDeck, new Vector2(-200f, 110f), new Vector2(93f, 142f));
        game.jokerImage = SceneBuilder.CreateImage("jokerImage", game.jokerCardDeck.transform, game.defaultCard, false);
        SetRect(game.jokerImage.gameObject, Vector2.zero, new Vector2(93f, 142f));

        game.deckImage = SceneBuilder.CreateImage("deckImage", deckArea, game.deckBG, false).gameObject;
        SetRect(game.deckImage, new Vector2(-155f, 165f), new Vector2(93f, 142f));
        game.hiddenDeckCard = SceneBuilder.CreateImage("hiddenDeckCard", deckArea, game.defaultCard, false).gameObject;
        SetRect(game.hiddenDeckCard, new Vector2(-155f, 165f), new Vector2(93f, 142f));

        game.openCardFromDeck = SceneBuilder.CreateImage("openCardFromDeck", deckArea, game.defaultCard, false);
        SetRect(game.openCardFromDeck.gameObject, new Vector2(5f, 161f), new Vector2(93f, 142f));
        // Active and see-through, as RestartGame leaves it.
        Image openCardToMove = SceneBuilder.CreateImage("openCardToMove", deckArea, game.defaultCard);
        openCardToMove.color = new Color(1f, 1f, 1f, 0f);
        game.openCardToMove = openCardToMove.gameObject;
        SetRect(game.openCardToMove, new Vector2(5f, 161f), new Vector2(93f, 142f));

        game.cardForPlayer1 = CreateDealtCard("cardForPlayer1", deckArea, game.deckBG, new Vector2(433f, -176f));
        game.cardForPlayer2 = CreateDealtCard("cardForPlayer2", deckArea, game.deckBG, new Vector2(-710.9f, -175.2f));
        game.cardForPlayer3 = CreateDealtCard("cardForPlayer3", deckArea, game.deckBG, new Vector2(-927.4f, 405f));
        game.cardForPlayer4 = CreateDealtCard("cardForPlayer4", deckArea, game.deckBG, new Vector2(550.2f, 405.3f));
    }

    static GameObject CreateDealtCard(string name, Transform parent, Sprite back, Vector2 position)
    {
        GameObject card = SceneBuilder.CreateImage(name, parent, back, false).gameObject;
        SetRect(card, position, new Vector2(CardWidth, CardHeight));
        return card;
    }

    /// <summary>
    /// The player's place: name, balance, picture and the cards. The group holder (HorizontalLayoutGroup)
    /// holds cardDeckMain (the unsorted hand, its own layout off until SpreadCards turns it on; alone
    /// in the holder's layout it stays at the holder's origin) and the six sortedDeckList groups,
    /// hidden until SortCards shows them instead of the hand.
    /// </summary>
    static void BuildHand(RummyGame game, Transform canvas)
    {
        // The cards may be dragged anywhere on the screen (DragCard.parentRT).
        RectTransform dragArea = canvas.GetComponent<RectTransform>();
        GameObject mainPlayerObj = SceneBuilder.Create("mainPlayerObj", canvas);
        SetRect(mainPlayerObj, new Vector2(0f, -80f), new Vector2(1920f, 400f));

        game.profilePic = SceneBuilder.CreateRawImage("profilePic", mainPlayerObj.transform);
        game.profilePic.texture = game.defaultPlayerImage.texture;
        game.nameOfPlayer = SceneBuilder.CreateText("nameOfPlayer", mainPlayerObj.transform);
        game.balanceOfPlayer = SceneBuilder.CreateText("balanceOfPlayer", mainPlayerObj.transform);

        // At world (420, 460): the pointer minus (420, 460) is a place in it.
        GameObject groups = SceneBuilder.Create("cardGroups", mainPlayerObj.transform);
        SetRect(groups, new Vector2(-540f, 0f), new Vector2(6 * GroupWidth, CardHeight));
        groups.AddComponent<HorizontalLayoutGroup>();

        game.cardDeckMain = SceneBuilder.Create("cardDeckMain", groups.transform);
        SetRect(game.cardDeckMain, Vector2.zero, new Vector2(14 * CardStep, CardHeight));
        HorizontalLayoutGroup handLayout = game.cardDeckMain.AddComponent<HorizontalLayoutGroup>();
        handLayout.enabled = false;
        game.cardsParent = game.cardDeckMain.transform;

        game.cardsForMainPlayer = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            int index = i;
            game.cardsForMainPlayer[i] = CreateHandCard("cardsForMainPlayer[" + i + "]", game, dragArea, handLayout, () => game.SelectDiscardOrFinish(index));
        }
        game.cardNo14 = CreateHandCard("cardNo14", game, dragArea, handLayout, () => game.SelectDiscardOrFinish(14));

        game.sortedDeckList = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            GameObject group = SceneBuilder.Create("sortedDeckList[" + i + "]", groups.transform, false);
            SetRect(group, Vector2.zero, new Vector2(GroupWidth, CardHeight));
            group.AddComponent<HorizontalLayoutGroup>();
            group.AddComponent<LayoutElement>().preferredWidth = GroupWidth;
            group.AddComponent<DropArea>();
            game.sortedDeckList.Add(group);
        }
    }

    /// <summary>
    /// A card of the hand, face down on the deck and hidden until dealt (as CardsStartingPosition
    /// leaves it); clicking it selects it for discarding (card 14 is the drawn one).
    /// </summary>
    static GameObject CreateHandCard(string name, RummyGame game, RectTransform dragArea, HorizontalLayoutGroup handLayout, UnityAction onClick)
    {
        GameObject card = SceneBuilder.CreateImage(name, game.cardDeckMain.transform, game.deckBG, false).gameObject;
        RectTransform rect = card.GetComponent<RectTransform>();
        rect.anchorMin = new Vector2(0.5f, 0.5f);
        rect.anchorMax = new Vector2(0.5f, 0.5f);
        rect.pivot = new Vector2(0.5f, 0.5f);
        SetRect(card, new Vector2(-151f, 261f), new Vector2(CardWidth, CardHeight));
        card.AddComponent<RummyCardDetail>();
        DragCard drag = card.AddComponent<DragCard>();
        drag.parentRT = dragArea;
        drag.dragObjectRT = rect;
        drag.hlg = handLayout;
        card.AddComponent<Draggable>();
        LayoutElement layout = card.AddComponent<LayoutElement>();
        layout.preferredWidth = CardStep;
        layout.preferredHeight = CardHeight;
        card.AddComponent<CanvasGroup>();
        card.AddComponent<Button>().onClick.AddListener(onClick);
        return card;
    }

    /// <summary>
    /// The four other seats, numbered as GetUserFourPlayerIndex does, with their info popups; the
    /// turn timers (0 is this player's) and win marks of the five places.
    /// </summary>
    static void BuildSeats(RummyGame game, Transform canvas)
    {
        game.playerDetailObj = new GameObject[4];
        game.inviteFriendObj = new GameObject[4];
        game.namesOfPlayersJoinedTxt = new Text[4];
        game.profileImgsList = new RawImage[4];
        game.profilePicInfoPopUp = new RawImage[4];
        game.infoPopUpList = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Transform seat = SceneBuilder.CreateImage("playerDetailObj[" + i + "]", canvas, null, false).transform;
            game.playerDetailObj[i] = seat.gameObject;
            game.profileImgsList[i] = SceneBuilder.CreateRawImage("profileImgsList[" + i + "]", seat);
            game.profileImgsList[i].texture = game.defaultPlayerImage.texture;
            game.namesOfPlayersJoinedTxt[i] = SceneBuilder.CreateText("namesOfPlayersJoinedTxt[" + i + "]", seat);
            game.inviteFriendObj[i] = SceneBuilder.CreateImage("inviteFriendObj[" + i + "]", canvas).gameObject;

            // PlayerId on the root; child 0 holds the picture, then the name and coin Texts.
            GameObject infoPopUp = SceneBuilder.CreateImage("infoPopUpList[" + i + "]", canvas, null, false).gameObject;
            infoPopUp.AddComponent<PlayerId>();
            Transform details = SceneBuilder.Create("details", infoPopUp.transform).transform;
            game.profilePicInfoPopUp[i] = SceneBuilder.CreateRawImage("profilePicInfoPopUp[" + i + "]", details);
            game.profilePicInfoPopUp[i].texture = game.defaultPlayerImage.texture;
            SceneBuilder.CreateText("playerName", details);
            SceneBuilder.CreateText("playerCoins", details);
            game.infoPopUpList[i] = infoPopUp;
        }

        game.timerFiller = new Image[5];
        game.winAnimationList = new List<Image>();
        for (int i = 0; i < 5; i++)
        {
            game.timerFiller[i] = SceneBuilder.CreateImage("timerFiller[" + i + "]", canvas, null, false);
            game.timerFiller[i].fillAmount = 1f;
            game.winAnimationList.Add(SceneBuilder.CreateImage("winAnimationList[" + i + "]", canvas, null, false));
        }
    }

    /// <summary>
    /// The finish screen: the 14 cards to arrange and the four groups (uniquely named, DropAreaCard
    /// finds a group by its name) they are dragged into. Cards and groups share a parent at world
    /// (700, 460), where DraggableCard reckons the pointer from.
    /// </summary>
    static void BuildFinishScreen(RummyGame game, Transform canvas)
    {
        game.finishScreen = SceneBuilder.CreateImage("finishScreen", canvas, null, false).gameObject;
        game.jokerFinishScreen = SceneBuilder.CreateImage("jokerFinishScreen", game.finishScreen.transform, game.defaultCard);
        SetRect(game.jokerFinishScreen.gameObject, new Vector2(-800f, 300f), new Vector2(CardWidth, CardHeight));

        GameObject area = SceneBuilder.Create("finishArea", game.finishScreen.transform);
        SetRect(area, new Vector2(-260f, -80f), new Vector2(1400f, 600f));

        GameObject cards = SceneBuilder.Create("finishCards", area.transform);
        SetRect(cards, new Vector2(-480f, 200f), new Vector2(14 * CardWidth, CardHeight));
        cards.AddComponent<HorizontalLayoutGroup>();
        game.finishCardsParent = cards.transform;
        game.cardImagesInFinish = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            GameObject card = SceneBuilder.CreateImage("cardImagesInFinish[" + i + "]", cards.transform, game.deckBG).gameObject;
            SetRect(card, new Vector2(i * CardWidth, 0f), new Vector2(CardWidth, CardHeight));
            card.AddComponent<RummyCardDetail>();
            card.AddComponent<DraggableCard>();
            LayoutElement layout = card.AddComponent<LayoutElement>();
            layout.preferredWidth = CardWidth;
            layout.preferredHeight = CardHeight;
            card.AddComponent<CanvasGroup>();
            game.cardImagesInFinish[i] = card;
        }

        game.finishDeckList = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            GameObject group = SceneBuilder.Create("finishDeckList[" + i + "]", area.transform);
            SetRect(group, new Vector2(-600f + i * 330f, -100f), new Vector2(5 * CardWidth, CardHeight));
            group.AddComponent<HorizontalLayoutGroup>();
            group.AddComponent<DropAreaCard>();
            game.finishDeckList.Add(group.transform);
        }
    }

    /// <summary>
    /// The winner popup: one line per place (child Text of each winnerPopUpUsers entry) and the
    /// winning hand's cards.
    /// </summary>
    static void BuildWinnerPopUp(RummyGame game, Transform canvas)
    {
        game.winnerPopUp = SceneBuilder.CreateImage("winnerPopUp", canvas, null, false).gameObject;
        game.winnerPopUpUsers = new GameObject[5];
        game.winnerPopUpUserNameTxt = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            game.winnerPopUpUsers[i] = SceneBuilder.Create("winnerPopUpUsers[" + i + "]", game.winnerPopUp.transform, false);
            game.winnerPopUpUserNameTxt[i] = SceneBuilder.CreateText("winnerPopUpUserNameTxt[" + i + "]", game.winnerPopUpUsers[i].transform);
        }

        Transform winnerCards = SceneBuilder.Create("winnerCards", game.winnerPopUp.transform).transform;
        GameObject[] cards = new GameObject[14];
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = SceneBuilder.CreateImage("cardImagesInWinnerScreen[" + i + "]", winnerCards, game.defaultCard).gameObject;
        }
        game.cardImagesInWinnerScreen = new[] { new CardImagesInWinnerScreen { cardImagesInWinnerScreen = cards } };
    }

    /// <summary>
    /// A button the table's field points at, hidden until the game shows it.
    /// </summary>
    static GameObject CreateFieldButton(string name, Transform parent, UnityAction onClick, string label)
    {
        GameObject button = SceneBuilder.CreateButton(name, parent, onClick, label).gameObject;
        button.SetActive(false);
        return button;
    }

    static void SetRect(GameObject go, Vector2 anchoredPosition, Vector2 size)
    {
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.anchoredPosition = anchoredPosition;
        rect.sizeDelta = size;
    }
}
