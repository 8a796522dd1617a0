/*
 * Refreshes the HUD text every frame from the player's PlayerMovementController, showing rupees,
 * keys, bombs, hearts and the selected secondary weapon. When at least two secondary weapons are
 * owned, pressing Space cycles through them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextDisplayer : MonoBehaviour
{
    private bool hasFrozen = false;
    public float waitTime = 1f;
    int currentRedIndex = 0;
    public GameObject ScorePanel;
    public GameObject ChoicePanel;
    public GameObject ChoiceText;
    public GameObject player;
    public Text rupee_text;
    public Text key_text;
    public Text bomb_text;
    public Text heart_text;
    public Text secondary_weapon_text;
    List<PlayerMovementController.SecondWeapon> secondWeapons;
    string rupee_text_prefix = "Rupees: ";
    string key_text_prefix = "Keys: ";
    string bomb_text_prefix = "Bombs: ";
    string heart_text_prefix = "Hearts: ";
    string secondary_weapon_prefix = "Secondary Weapon: ";
    private float _timeCount;
    private PlayerMovementController pmc;
    List<Transform> transforms;

    // Start is called before the first frame update
    void Start()
    {
        pmc = player.GetComponent<PlayerMovementController>();
        transforms = new List<Transform>();
        secondWeapons = new List<PlayerMovementController.SecondWeapon>();
    }

    // Update is called once per frame
    void Update()
    {

       
       
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // The do-while steps to the next enum value and keeps stepping while hasSecondWeapon
            // is false for it. For example, from Bow (0) with only Bow and Hook owned, it passes 1
            // and 2 and stops at 3. The loop ends only if some index from 0 to 3 is owned.
            if(pmc.secondaryWeaponNum>=2)
            {
                do
                {
                    pmc.secondWeapon++;
                    // Wraps over enum values 0 to 3 (Bow to Hook), so the fifth value, None, is
                    // never reached here.
                    pmc.secondWeapon = (PlayerMovementController.SecondWeapon)((int)pmc.secondWeapon % 4);
                }
                while (!pmc.hasSecondWeapon[(int)pmc.secondWeapon]);
            }
            
            
        }

        rupee_text.text = rupee_text_prefix + pmc.rupee;
        key_text.text = key_text_prefix + pmc.key;
        bomb_text.text = bomb_text_prefix + pmc.bomb;
        // Health is halved and shown with one decimal, so a health of 7 displays as "Hearts: 3.5".
        heart_text.text = heart_text_prefix + ((float)pmc.health / 2).ToString("0.0");
        // Each weapon enum value maps to its display word, and any value not listed shows as an
        // empty string.
        secondary_weapon_text.text = secondary_weapon_prefix +
            (pmc.secondWeapon == PlayerMovementController.SecondWeapon.None ? "None" :
            pmc.secondWeapon == PlayerMovementController.SecondWeapon.Bomb ? "Bomb" :
            pmc.secondWeapon == PlayerMovementController.SecondWeapon.Boomarang ? "Boomerang"
            : pmc.secondWeapon == PlayerMovementController.SecondWeapon.Bow ? "Bow" :
            pmc.secondWeapon == PlayerMovementController.SecondWeapon.Hook ? "Hook" : "");
        // The change hint appears under the same two-weapon condition that enables cycling.
        if(pmc.secondaryWeaponNum>=2)
        {
            secondary_weapon_text.text += " (Press SPACE to change)";
        }
    }

}
