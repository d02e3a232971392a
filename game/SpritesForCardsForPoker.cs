/*
 * Serializable container holding an array of sprites used for poker cards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Photon;

[Serializable]
public class SpritesForCardsForPoker {

	public Sprite[] valueOfCards;

}
