using UnityEngine;

/// <summary>
/// Card sprites for scenes without a table script, indexed [suit - 1].valueOfCards[rank - 1].
/// </summary>
public class SpritesForCardsCommon : MonoBehaviour
{
    public static SpritesForCardsCommon instance;

    public SpritesForCards[] spritesForCards;

    void Awake()
    {
        instance = this;
    }
}
