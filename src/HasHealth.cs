/*
 * Sets starting health: 6 for the object named Player, 1 for objects tagged Keese or Gel, and -1
 * otherwise.
 */
using UnityEngine;

public class HasHealth : MonoBehaviour
{
    private int health = -1;
    void Start()
    {
        if (transform.name == "Player") health = 6;
        else if (transform.CompareTag("Keese") || transform.CompareTag("Gel")) health = 1;
    }

    void Update()
    {

    }

    public void UnderAttack(int hits)
    {

    }
}
