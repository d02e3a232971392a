using System.Collections.Generic;

/// <summary>
/// Serializable so each player's hand list can be edited in the Unity inspector.
/// </summary>
[System.Serializable]
public class CardsForPlayerInPoker
{
    /// <summary>
    /// Holds encoded card ids in 1..52: two hole cards, then the table cards.
    /// </summary>
    public List<int> cardsForPlayer;
}
