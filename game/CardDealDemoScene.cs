using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card-deal demo ("CardDealDemo", build index 0, which UIManager.ResetGame reloads): 28 cards
/// dealt one by one, each flying in (CardAnimation) before it shows in the main deck, then sorted
/// into the four decks of CardDackManagerScript; UIManager's play and sort buttons.
/// </summary>
public static class CardDealDemoScene
{
    // Sorting moves the main deck's first 7 cards into each of the four decks in turn.
    const int cardCount = 28;

    public static void Build()
    {
        SceneBuilder.BuildCommon();

        CardDackManagerScript manager = SceneBuilder.Create<CardDackManagerScript>("CardDackManagerScript");
        Transform root = manager.transform;

        manager.cardMainDackObj = SceneBuilder.Create("cardMainDackObj", root);
        manager.sortedDacksObj = SceneBuilder.Create("sortedDacksObj", root, false);
        for (int i = 0; i < 4; i++)
        {
            GameObject deck = SceneBuilder.Create("cardDackList[" + i + "]", manager.sortedDacksObj.transform);
            deck.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300 + 200 * i, 0);
            manager.cardDackList.Add(deck);
        }

        // The cards flying from the dealer to their places in the main deck, hidden once they land.
        Sprite cardBack = SceneBuilder.CreateSprite("Card Back");
        GameObject dealer = SceneBuilder.Create("dealer", root);
        for (int i = 0; i < cardCount; i++)
        {
            Vector2 place = new Vector2(-405 + 30 * i, 0);

            Image card = SceneBuilder.CreateImage("cardsMain[" + i + "]", manager.cardMainDackObj.transform,
                SceneBuilder.CreateSprite(SceneBuilder.CardName(i % 4 + 1, i % 13 + 1)), false);
            card.GetComponent<RectTransform>().anchoredPosition = place;
            manager.cardsMain.Add(card.gameObject);

            Image flyingCard = SceneBuilder.CreateImage("cards[" + i + "]", dealer.transform, cardBack, false);
            flyingCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 400);
            flyingCard.gameObject.AddComponent<CardAnimation>().targetPosition = place;
            manager.cards.Add(flyingCard.gameObject);
        }

        UIManager ui = SceneBuilder.Create<UIManager>("UIManager");
        ui.cardDackManagerScript = manager;
        ui.playButton = SceneBuilder.CreateButton("playButton", ui.transform, ui.StartGame, "Play");
        ui.sortButton = SceneBuilder.CreateButton("sortButton", ui.transform, ui.SortCards, "Sort");
    }
}
