/*
 * Marks the game UI with the data of the player it belongs to. Other code compares against this to
 * find the local player.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour {
    public Player_datacollect Pdata;
}
