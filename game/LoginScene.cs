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
        login.startUpScreen = SceneBuilder.CreatePanel("startUpScreen", root, true);
        login.loginInputFields = SceneBuilder.CreatePanel("loginInputFields", login.startUpScreen.transform, true);
        login.usernameInputField = SceneBuilder.CreateInputField("usernameInputField", login.loginInputFields.transform);
        login.passwordInputField = SceneBuilder.CreateInputField("passwordInputField", login.loginInputFields.transform);
        login.signUpScreen = SceneBuilder.CreatePanel("signUpScreen", login.startUpScreen.transform, true);
        login.usernameInput = SceneBuilder.CreateInputField("usernameInput", login.signUpScreen.transform);
        login.emailIDInput = SceneBuilder.CreateInputField("emailIDInput", login.signUpScreen.transform);
        login.passwordInput = SceneBuilder.CreateInputField("passwordInput", login.signUpScreen.transform);
        login.reEnterPasswordInput = SceneBuilder.CreateInputField("reEnterPasswordInput", login.signUpScreen.transform);

        login.playSelectionScreen = SceneBuilder.CreatePanel("playSelectionScreen", root, false);
        login.teenPattiScreen = SceneBuilder.CreatePanel("teenPattiScreen", root, false);
        login.rummyScreen = SceneBuilder.CreatePanel("rummyScreen", root, false);
        login.pokerScreen = SceneBuilder.CreatePanel("pokerScreen", root, false);

        login.commonUI = SceneBuilder.CreatePanel("commonUI", root, false);
        login.profilePic = SceneBuilder.CreateRawImage("profilePic", login.commonUI.transform);
        login.profilePic.texture = defaultPlayerImage.texture;
        login.nameOfUser = SceneBuilder.CreateText("nameOfUser", login.commonUI.transform);
        login.balanceOfUser = SceneBuilder.CreateText("balanceOfUser", login.commonUI.transform);
        login.diamondsTxt = SceneBuilder.CreateText("diamondsTxt", login.commonUI.transform, "0");

        login.newUpdateTxt = SceneBuilder.CreateText("newUpdateTxt", root).gameObject;

        GameObject settings = SceneBuilder.Create("settings", root);
        SceneBuilder.CreateSoundText(settings.transform);

        login.valueOfTablePopUp = SceneBuilder.CreatePanel("valueOfTablePopUp", root, false);
        login.videoCallInAppPanel = SceneBuilder.CreatePanel("videoCallInAppPanel", root, false);
        login.spinWheelGO = SceneBuilder.CreatePanel("spinWheelGO", root, false);
        login.purchaseCoinPanel = SceneBuilder.CreatePanel("purchaseCoinPanel", root, false);
        login.diamondsPurchasePopUp = SceneBuilder.CreatePanel("diamondsPurchasePopUp", root, false);

        login.listOfRoomsPopUp = SceneBuilder.CreatePanel("listOfRoomsPopUp", root, false);
        login.groupScrollParent = SceneBuilder.Create("groupScrollParent", login.listOfRoomsPopUp.transform).transform;

        login.requestRecievedPopUp = SceneBuilder.CreatePanel("requestRecievedPopUp", root, false);
        login.contentOfRequestsRecieved = SceneBuilder.Create("contentOfRequestsRecieved", login.requestRecievedPopUp.transform);

        login.refCodePopUp = SceneBuilder.CreatePanel("refCodePopUp", root, false);
        login.refCodeText = SceneBuilder.CreateInputField("refCodeText", login.refCodePopUp.transform, login.RefCodeEntered);

        login.loadingScreen = SceneBuilder.CreatePanel("loadingScreen", root, false);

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
        FriendsDetailManager friends = SceneBuilder.CreateFriendsDetailManager(prefabs, defaultPlayerImage);
        // The lobby has no table to invite to; the invite rows are kept out of sight.
        GameObject invitePanel = SceneBuilder.Create("invitePanel", friends.friendsListPanel.transform, false);
        friends.contentObjectInvite = SceneBuilder.Create("contentObjectInvite", invitePanel.transform);

        // The chip transfer panel: its name label and amount box are LoginScreenScript's.
        login.friendNametxt = SceneBuilder.CreateText("friendNametxt", friends.chipsTransfarPanel.transform);
        login.chipsInputBox = SceneBuilder.CreateInputField("chipsInputBox", friends.chipsTransfarPanel.transform, login.OnValueChangeChipsInput);
    }
}
