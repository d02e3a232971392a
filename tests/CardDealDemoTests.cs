using System.Linq;
using Xunit;

// Job 29: the card-deal demo through the example player started in its scene.
public class CardDealDemoTests
{
    static int Dealt(Screen screen)
    {
        return screen.Items.Count(i => i.Key.Contains("/cardMainDackObj/cardsMain["));
    }

    [Fact]
    public void DealOneByOneSortIntoFourDecksAndReset()
    {
        using (Table table = new Table())
        {
            Player demo = table.Start("demo", "CardDealDemo");
            demo.Wait(0.1); // the scene's first frame (UIManager.Start)
            string error;
            demo.TryRun("click sortButton", out error);
            Assert.EndsWith("not interactable", error);

            demo.Run("click playButton");
            // A card flies in (CardAnimation, its back shown) and hides once landed; the dealt cards show one by one.
            Screen screen = demo.WaitFor(s => Dealt(s) > 0 && s.Items.Any(i => i.Key.Contains("/dealer/cards[") && i.Value == "Card Back"), 5);
            int early = Dealt(screen);
            Assert.InRange(early, 1, 10);
            screen = demo.WaitFor(s => Dealt(s) == 28 && !s.Items.Any(i => i.Key.Contains("/dealer/")), 20);
            string[] cards = Enumerable.Range(0, 28).Select(k => screen.Value("cardMainDackObj/cardsMain[" + k + "]")).ToArray();
            Assert.Equal(28, cards.Distinct().Count());
            demo.TryRun("click playButton", out error);
            Assert.EndsWith("not interactable", error);

            // Sorting: the main deck's cards in order, seven consecutive ones to each deck.
            demo.Run("click sortButton");
            screen = demo.Show();
            Assert.Equal(0, Dealt(screen));
            for (int deck = 0; deck < 4; deck++)
            {
                string prefix = "sortedDacksObj/cardDackList[" + deck + "]/";
                var inDeck = screen.Items.Where(i => i.Key.Contains("/" + prefix)).ToList();
                Assert.Equal(Enumerable.Range(7 * deck, 7).Select(k => prefix + "cardsMain[" + k + "]"),
                             inDeck.Select(i => i.Key.Substring(i.Key.IndexOf(prefix))));
                Assert.Equal(cards.Skip(7 * deck).Take(7), inDeck.Select(i => i.Value));
            }
            demo.TryRun("click sortButton", out error);
            Assert.EndsWith("not interactable", error);

            // Reset reloads the scene: nothing dealt, Play works again.
            demo.Run("call UIManager ResetGame");
            demo.Wait(0.2);
            screen = demo.Show();
            Assert.DoesNotContain(screen.Items, i => i.Key.Contains("cardsMain["));
            demo.Run("click playButton");
            demo.WaitFor(s => Dealt(s) > 0, 5);
        }
    }
}
