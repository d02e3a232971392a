using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Andar Bahar table ("AndarBaharGame"): the three cards, the bet buttons and slider, the
/// player's name, balance and diamonds, the animated bet label and the popups of
/// AndarBaharLogicScript, with the card sprites it reads from SpritesForCardsCommon. Panels and
/// popups are blank Images, so that an open one shows on the screen.
/// </summary>
public static class AndarBaharScene
{
    public static void Build()
    {
        SceneBuilder.BuildCommon();

        // Its Awake sets the instance the table reads the card sprites from.
        SceneBuilder.Create<SpritesForCardsCommon>("SpritesForCardsCommon").spritesForCards = SceneBuilder.CreateSpritesForCards();

        AndarBaharLogicScript logic = SceneBuilder.Create<AndarBaharLogicScript>("AndarBaharLogicScript");
        Transform root = logic.transform;

        logic.userName = SceneBuilder.CreateText("userName", root);
        logic.userBalance = SceneBuilder.CreateText("userBalance", root);
        logic.diamondsTxt = SceneBuilder.CreateText("diamondsTxt", root, "0");

        logic.defaultImage = SceneBuilder.CreateSprite("defaultImage");
        logic.firstCardImage = SceneBuilder.CreateImage("firstCardImage", root, logic.defaultImage);
        logic.secondCardImage = SceneBuilder.CreateImage("secondCardImage", root, logic.defaultImage);
        logic.thirdCardImage = SceneBuilder.CreateImage("thirdCardImage", root, logic.defaultImage);

        logic.winMultiplierGO = SceneBuilder.CreatePanel("winMultiplierGO", root, true);
        logic.winMultiplierAndar = SceneBuilder.CreateText("winMultiplierAndar", logic.winMultiplierGO.transform);
        logic.winMultiplierBahar = SceneBuilder.CreateText("winMultiplierBahar", logic.winMultiplierGO.transform);

        logic.andarBetBtn = SceneBuilder.CreateButton("andarBetBtn", root, logic.AndarBetBtn, "Andar").gameObject;
        logic.equalBetBtn = SceneBuilder.CreateButton("equalBetBtn", root, logic.EqualBetBtn, "Equal").gameObject;
        logic.baharBetBtn = SceneBuilder.CreateButton("baharBetBtn", root, logic.BaharBetBtn, "Bahar").gameObject;
        // Hidden until the first two cards are open.
        logic.andarBetBtn.SetActive(false);
        logic.equalBetBtn.SetActive(false);
        logic.baharBetBtn.SetActive(false);

        // The slider starts at the script's default bet; moving it sets the bet.
        logic.betAmountSlider = SceneBuilder.CreateSlider("betAmountSlider", root, 1, 10000);
        logic.betAmountSlider.value = logic.betAmount;
        logic.betAmountSlider.onValueChanged.AddListener(value => logic.SliderBetValue());
        logic.betAmountTxt = SceneBuilder.CreateText("betAmountTxt", root, logic.betAmount.ToString());

        // The bet amount that flies to the table and back: child 0 its label.
        logic.bootValueGO = SceneBuilder.CreatePanel("bootValueGO", root, false);
        SceneBuilder.CreateText("bootValueTxt", logic.bootValueGO.transform, "0");

        logic.settingsPopUp = SceneBuilder.CreatePanel("settingsPopUp", root, false);
        SceneBuilder.CreateSoundText(logic.settingsPopUp.transform);

        logic.diamondsPurchasePopUp = SceneBuilder.CreatePanel("diamondsPurchasePopUp", root, false);
        logic.loadingScreen = SceneBuilder.CreatePanel("loadingScreen", root, false);
    }
}
