/*
 * Serializable holders let the Unity inspector edit card sprites, winner-screen card objects and
 * per-player integer lists as array elements.
 */
using System;
using UnityEngine;

[Serializable]
public class SpritesForCardsRummy
{
    public Sprite[] valueOfCards;
}

[Serializable]
public class CardImagesInWinnerScreen
{
    public GameObject[] cardImagesInWinnerScreen;
}

[Serializable]
public class PlayerValuesForWinningScreen
{
    public System.Collections.Generic.List<int> playersValues;
}
