using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers for the scene classes, which build in code what the scene files held: the objects the
/// scripts' fields point at, with blank placeholder art.
/// </summary>
public static class SceneBuilder
{
    static readonly string[] rankNames = { "Ace", "2", "3", "4", "5", "6", "7", "8", "9", "10", "Jack", "Queen", "King" };
    static readonly string[] suitNames = { "Spades", "Hearts", "Clubs", "Diamonds" };

    public static GameObject Create(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    public static T Create<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Create(name, parent, active).AddComponent<T>();
    }

    public static Text CreateText(string name, Transform parent, string text = "", bool active = true)
    {
        Text label = Create<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    public static Image CreateImage(string name, Transform parent, Sprite sprite = null, bool active = true)
    {
        Image image = Create<Image>(name, parent, active);
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// A screen, panel or popup: a blank Image, so that an open one shows on the screen.
    /// </summary>
    public static GameObject CreatePanel(string name, Transform parent, bool active)
    {
        return CreateImage(name, parent, null, active).gameObject;
    }

    public static RawImage CreateRawImage(string name, Transform parent, bool active = true)
    {
        return Create<RawImage>(name, parent, active);
    }

    public static InputField CreateInputField(string name, Transform parent, UnityAction onValueChanged = null)
    {
        InputField input = Create<InputField>(name, parent);
        if (onValueChanged != null)
        {
            input.onValueChanged.AddListener(text => onValueChanged());
        }
        return input;
    }

    public static Slider CreateSlider(string name, Transform parent, float minValue, float maxValue, UnityAction onValueChanged = null)
    {
        Slider slider = Create<Slider>(name, parent);
        slider.minValue = minValue;
        slider.maxValue = maxValue;
        if (onValueChanged != null)
        {
            slider.onValueChanged.AddListener(value => onValueChanged());
        }
        return slider;
    }

    /// <summary>
    /// A button made in the scene, wired to the method a press runs.
    /// </summary>
    public static Button CreateButton(string name, Transform parent, UnityAction onClick, string label = null)
    {
        Button button = Create<Button>(name, parent);
        button.onClick.AddListener(onClick);
        if (label != null)
        {
            CreateText("label", button.transform, label);
        }
        return button;
    }

    /// <summary>
    /// An inactive holder for the prefabs of a scene: they are never awake, and Instantiate gives
    /// active copies.
    /// </summary>
    public static Transform CreatePrefabHolder()
    {
        return Create("Prefabs", null, false).transform;
    }

    public static Sprite CreateSprite(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        sprite.texture.name = name;
        return sprite;
    }

    public static AudioClip CreateAudioClip(string name)
    {
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    public static string CardName(int suit, int rank)
    {
        return rankNames[rank - 1] + " of " + suitNames[suit - 1];
    }

    /// <summary>
    /// The 52 card sprites, indexed [suit - 1][rank - 1] as every table script reads them.
    /// </summary>
    public static Sprite[][] CreateCardSprites()
    {
        Sprite[][] sprites = new Sprite[4][];
        for (int suit = 1; suit <= 4; suit++)
        {
            sprites[suit - 1] = new Sprite[13];
            for (int rank = 1; rank <= 13; rank++)
            {
                sprites[suit - 1][rank - 1] = CreateSprite(CardName(suit, rank));
            }
        }
        return sprites;
    }

    public static SpritesForCards[] CreateSpritesForCards()
    {
        Sprite[][] sprites = CreateCardSprites();
        SpritesForCards[] result = new SpritesForCards[4];
        for (int i = 0; i < 4; i++)
        {
            result[i] = new SpritesForCards { valueOfCards = sprites[i] };
        }
        return result;
    }

    /// <summary>
    /// Card images named field[i], face down and hidden until dealt.
    /// </summary>
    public static GameObject[] CreateCards(string field, Transform parent, Sprite back, int count)
    {
        GameObject[] cards = new GameObject[count];
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = CreateImage(field + "[" + i + "]", parent, back, false).gameObject;
        }
        return cards;
    }

    /// <summary>
    /// A seat's info popup: PlayerId on the root, child 0 holding the name and coin Texts.
    /// </summary>
    public static GameObject CreateInfoPopUp(int seat, Transform parent, out RawImage picture)
    {
        GameObject popUp = CreateImage("infoPopUpList[" + seat + "]", parent, null, false).gameObject;
        popUp.AddComponent<PlayerId>();
        Transform details = Create("details", popUp.transform).transform;
        CreateText("playerName", details);
        CreateText("playerCoins", details);
        picture = CreateRawImage("profilePicInfoPopUp[" + seat + "]", popUp.transform);
        return popUp;
    }

    /// <summary>
    /// TimerUtility on the parent of videoCallGO, which the table switches off and on around its
    /// popups; both are active only in paid rooms, so free rooms never wake the timer. Its warning
    /// panel is the table's in-app panel.
    /// </summary>
    public static GameObject CreateVideoCallTimer(Transform parent, GameObject inAppPanel)
    {
        bool paid = !LoginScreenScript.isGameFree;
        GameObject holder = Create("TimerUtility", parent, paid);
        GameObject videoCallGO = CreateImage("videoCallGO", holder.transform, null, paid).gameObject;
        TimerUtility timer = holder.AddComponent<TimerUtility>();
        timer.timerInAppPanel = inAppPanel;
        // The saved time as the timer writes it, so that what UpdateWebserverTimer saves every 5
        // seconds from Awake on keeps it until the timer starts.
        timer.timerData = LoginScreenScript.userDetails.timerForVideoCall.ToString("0.00", CultureInfo.InvariantCulture);
        timer.timeText = CreateText("timeText", holder.transform, "Time left for Video Calling: " + timer.timerData);
        return videoCallGO;
    }

    /// <summary>
    /// FriendsDetailManager with its PhotonView, its list panels and the row prefabs it fills them
    /// with (contentObjectInvite is set by the caller).
    /// </summary>
    public static FriendsDetailManager CreateFriendsDetailManager(Transform prefabs, Sprite defaultPlayerImage)
    {
        GameObject holder = Create("FriendsDetailManager");
        holder.AddComponent<PhotonView>().viewID = 2;
        FriendsDetailManager friends = holder.AddComponent<FriendsDetailManager>();
        friends.friendsListDetailsItem = CreateFriendRow("friendsListDetailsItem", prefabs, defaultPlayerImage, true);
        friends.friendsListInviteItem = CreateFriendRow("friendsListInviteItem", prefabs, defaultPlayerImage, true);
        friends.requestListDetailsItem = CreateFriendRow("requestListDetailsItem", prefabs, defaultPlayerImage, false);
        friends.friendsListPanel = CreatePanel("friendsListPanel", holder.transform, false);
        friends.friendPanel = CreatePanel("friendPanel", friends.friendsListPanel.transform, true);
        friends.contentObject = Create("contentObject", friends.friendPanel.transform);
        friends.requestPanel = CreatePanel("requestPanel", friends.friendsListPanel.transform, false);
        friends.requestContentObject = Create("requestContentObject", friends.requestPanel.transform);
        friends.chipsTransfarPanel = CreatePanel("chipsTransfarPanel", holder.transform, false);
        return friends;
    }

    /// <summary>
    /// A list row: child 0 holds the picture, child 1 the name (friendName, or requestName on a
    /// request row), child 2 the balance (none on a request row).
    /// </summary>
    public static GameObject CreateFriendRow(string name, Transform parent, Sprite defaultPlayerImage, bool withBalance)
    {
        GameObject row = Create(name, parent);
        row.AddComponent<FriendDetails>();
        row.AddComponent<HorizontalLayoutGroup>();
        CreateRawImage("picture", Create("pictureFrame", row.transform).transform).texture = defaultPlayerImage.texture;
        CreateText(withBalance ? "friendName" : "requestName", row.transform);
        if (withBalance)
        {
            CreateText("friendBalance", row.transform);
        }
        return row;
    }

    /// <summary>
    /// What every scene holds: the message dialog and the sound manager.
    /// </summary>
    public static void BuildCommon()
    {
        ShowPopUp popUp = Create<ShowPopUp>("ShowPopUp");
        popUp.popUpPanel = Create("popUpPanel", popUp.transform, false);
        popUp.messageText = CreateText("messageText", popUp.popUpPanel.transform);
        popUp.oneButtonGroup = Create("oneButtonGroup", popUp.popUpPanel.transform);
        popUp.oneButtonText = CreateText("oneButtonText", popUp.oneButtonGroup.transform);
        popUp.twoButtonGroup = Create("twoButtonGroup", popUp.popUpPanel.transform);
        popUp.firstButtonText = CreateText("firstButtonText", popUp.twoButtonGroup.transform);
        popUp.secondButtonText = CreateText("secondButtonText", popUp.twoButtonGroup.transform);

        GameObject sound = Create("SoundManager");
        AudioSource source = sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().efxSource = source;
    }

    /// <summary>
    /// The settings label that SoundOnOff writes, showing the state that holds now.
    /// </summary>
    public static Text CreateSoundText(Transform parent)
    {
        return CreateText("soundText", parent, SoundManager.isSoundOff ? "Sound Off" : "Sound On");
    }
}
