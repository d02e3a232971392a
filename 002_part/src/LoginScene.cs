using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby ("LoginScene"), where the game starts: the start screen with the login and sign-up
/// forms, the game selection screens, the player's details, the friends panels and the popups of
/// LoginScreenScript, with WebServiceController (kept across scenes) and FriendsDetailManager.
/// Screens, panels and popups are blank Images, so that an open one shows on the screen.
/// </summary>
public static class LoginScene
{
    public static void Build()
    {
        SceneBuilder.BuildCommon();

        // Its Awake sets the instance every other script of the lobby calls.
        SceneBuilder.Create<WebServiceController>("WebServiceController");

        Sprite defaultPlayerImage = SceneBuilder.CreateSprite("defaultPlayerImage");
        Transform prefabs = SceneBuilder.CreatePrefabHolder();

        LoginScreenScript login = BuildLoginScreenScript(defaultPlayerImage, prefabs);
        BuildFriendsDetailManager(login, defaultPlayerImage, prefabs);
    }

    static LoginScreenScript BuildLoginScreenScript(Sprite defaultPlayerImage, Transform prefabs)
    {
        LoginScreenScript login = SceneBuilder.Create<LoginScreenScript>("LoginScreenScript");
        Transform root = login.transform;

        login.buttonClickSound = SceneBuilder.CreateAudioClip("buttonClickSound");
        login.defaultPlayerImage = defaultPlayerImage;

        // The start screen shows the login and sign-up forms; each closes with its popup button.
        login.startUpScreen = Panel("startUpScreen", root, true);
        login.loginInputFields = Panel("loginInputFields", login.startUpScreen.transform, true);
        login.usernameInputField = SceneBuilder.CreateInputField("usernameInputField", login.loginInputFields.transform);
        login.passwordInputField = SceneBuilder.CreateInputField("passwordInputField", login.loginInputFields.transform);
        login.signUpScreen = Panel("signUpScreen", login.startUpScreen.transform, true);
        login.usernameInput = SceneBuilder.CreateInputField("usernameInput", login.signUpScreen.transform);
        login.emailIDInput = SceneBuilder.CreateInputField("emailIDInput", login.signUpScreen.transform);
        login.passwordInput = SceneBuilder.CreateInputField("passwordInput", login.signUpScreen.transform);
        login.reEnterPasswordInput = SceneBuilder.CreateInputField("reEnterPasswordInput", login.signUpScreen.transform);

        login.playSelectionScreen = Panel("playSelectionScreen", root, false);
        login.teenPattiScreen = Panel("teenPattiScreen", root, false);
        login.rummyScreen = Panel("rummyScreen", root, false);
        login.pokerScreen = Panel("pokerScreen", root, false);

        login.commonUI = Panel("commonUI", root, false);
        login.profilePic = SceneBuilder.CreateRawImage("profilePic", login.commonUI.transform);
        login.profilePic.texture = defaultPlayerImage.texture;
        login.nameOfUser = SceneBuilder.CreateText("nameOfUser", login.commonUI.transform);
        login.balanceOfUser = SceneBuilder.CreateText("balanceOfUser", login.commonUI.transform);
        login.diamondsTxt = SceneBuilder.CreateText("diamondsTxt", login.commonUI.transform, "0");

        login.newUpdateTxt = SceneBuilder.CreateText("newUpdateTxt", root).gameObject;

        GameObject settings = SceneBuilder.Create("settings", root);
        SceneBuilder.CreateSoundText(settings.transform);

        login.valueOfTablePopUp = Panel("valueOfTablePopUp", root, false);
        login.videoCallInAppPanel = Panel("videoCallInAppPanel", root, false);
        login.spinWheelGO = Panel("spinWheelGO", root, false);
        login.purchaseCoinPanel = Panel("purchaseCoinPanel", root, false);
        login.diamondsPurchasePopUp = Panel("diamondsPurchasePopUp", root, false);

        login.listOfRoomsPopUp = Panel("listOfRoomsPopUp", root, false);
        login.groupScrollParent = SceneBuilder.Create("groupScrollParent", login.listOfRoomsPopUp.transform).transform;

        login.requestRecievedPopUp = Panel("requestRecievedPopUp", root, false);
        login.contentOfRequestsRecieved = SceneBuilder.Create("contentOfRequestsRecieved", login.requestRecievedPopUp.transform);

        login.refCodePopUp = Panel("refCodePopUp", root, false);
        login.refCodeText = SceneBuilder.CreateInputField("refCodeText", login.refCodePopUp.transform, login.RefCodeEntered);

        login.loadingScreen = Panel("loadingScreen", root, false);

        // A row of the room list: clicking it joins the room named by its label.
        GameObject roomNamePrefab = SceneBuilder.Create<Button>("roomNamePrefab", prefabs).gameObject;
        SceneBuilder.CreateText("roomName", roomNamePrefab.transform);
        login.roomNamePrefab = roomNamePrefab;

        // A row of the table invites received: child 0 the table name, child 1 the sender.
        GameObject friendListDetails = SceneBuilder.Create<FriendDetails>("friendListDetails", prefabs).gameObject;
        SceneBuilder.CreateText("tableName", friendListDetails.transform);
        SceneBuilder.CreateText("senderName", friendListDetails.transform);
        login.friendListDetails = friendListDetails;

        return login;
    }

    static void BuildFriendsDetailManager(LoginScreenScript login, Sprite defaultPlayerImage, Transform prefabs)
    {
        GameObject holder = SceneBuilder.Create("FriendsDetailManager");
        holder.AddComponent<PhotonView>().viewID = 2;
        FriendsDetailManager friends = holder.AddComponent<FriendsDetailManager>();

        friends.friendsListPanel = Panel("friendsListPanel", holder.transform, false);
        friends.friendPanel = Panel("friendPanel", friends.friendsListPanel.transform, true);
        friends.contentObject = SceneBuilder.Create("contentObject", friends.friendPanel.transform);
        friends.requestPanel = Panel("requestPanel", friends.friendsListPanel.transform, false);
        friends.requestContentObject = SceneBuilder.Create("requestContentObject", friends.requestPanel.transform);
        // The lobby has no table to invite to; the invite rows are kept out of sight.
        GameObject invitePanel = SceneBuilder.Create("invitePanel", friends.friendsListPanel.transform, false);
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", invitePanel.transform);

        // The chip transfer panel: its name label and amount box are LoginScreenScript's.
        friends.chipsTransfarPanel = Panel("chipsTransfarPanel", holder.transform, false);
        login.friendNametxt = SceneBuilder.CreateText("friendNametxt", friends.chipsTransfarPanel.transform);
        login.chipsInputBox = SceneBuilder.CreateInputField("chipsInputBox", friends.chipsTransfarPanel.transform, login.OnValueChangeChipsInput);

        friends.friendsListDetailsItem = CreateFriendRow("friendsListDetailsItem", prefabs, defaultPlayerImage, "friendName", "friendBalance");
        friends.friendsListInviteItem = CreateFriendRow("friendsListInviteItem", prefabs, defaultPlayerImage, "inviteName", "inviteBalance");
        friends.requestListDetailsItem = CreateFriendRow("requestListDetailsItem", prefabs, defaultPlayerImage, "requestName", null);
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        return SceneBuilder.CreateImage(name, parent, null, active).gameObject;
    }

    /// <summary>
    /// A friends-list row: child 0 the picture frame holding the RawImage, child 1 the name, child 2
    /// the balance (none on request rows).
    /// </summary>
    static GameObject CreateFriendRow(string name, Transform prefabs, Sprite defaultPlayerImage, string nameLabel, string balanceLabel)
    {
        GameObject row = SceneBuilder.Create<FriendDetails>(name, prefabs).gameObject;
        row.AddComponent<HorizontalLayoutGroup>();
        GameObject frame = SceneBuilder.Create("pictureFrame", row.transform);
        SceneBuilder.CreateRawImage("picture", frame.transform).texture = defaultPlayerImage.texture;
        SceneBuilder.CreateText(nameLabel, row.transform);
        if (balanceLabel != null)
        {
            SceneBuilder.CreateText(balanceLabel, row.transform);
        }
        return row;
    }
}
