/*
 * Holds the player's health, item counts, god-mode values and secondary-weapon choice as public
 * fields with no logic of their own.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public PlayerMovementController playerMovementController;
    public bool godMode = false;
    public int maxHealth = 6;

    public int healthTemp;
    public int rupeeTemp;
    public int keyTemp;
    public int bombTemp;
    public int rupeeGod = 99;
    public int keyGod = 99;
    public int bombGod = 99;

    public bool[] hadSecondaryWeapon;
    public int secondaryWeaponNum;

    public PlayerMovementController.SecondWeapon secondWeapon = PlayerMovementController.SecondWeapon.None;
    void Start()
    {
        // Start replaces any array set in the inspector with four false flags.
        hadSecondaryWeapon = new bool[4];
    }
}
