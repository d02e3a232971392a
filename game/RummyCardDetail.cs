/*
 * Attaches one integer card value to a Unity game object.
 */
using UnityEngine;

public class RummyCardDetail : MonoBehaviour
{
    public int cardValue;
}
