/*
 * Handles the thrown hook touching something, but only while the player's SpecialSkills state is
 * 1, and moves that state on by the tag it hit. Small enemies are destroyed. Larger enemies and
 * unmoved tiles are latched as hookedGo with an endPos. Anything else sets state 3 and turns off
 * the player's collider.
 */
using UnityEngine;
using Script;

public class HookController : MonoBehaviour
{
    private GameObject player;
    void Start()
    {
        player = GameObject.Find("Player");
    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Despite its name, hook holds the player's SpecialSkills, and its dir offsets each
        // endPos.
        var hook = player.GetComponent<SpecialSkills>();

        if (player.GetComponent<SpecialSkills>().state == 1)
        {
            if (collision.transform.CompareTag("Keese") || collision.transform.CompareTag("Gel") || collision.transform.CompareTag("Wallmaster"))
            {
                player.GetComponent<SpecialSkills>().state = 2;
                Destroy(collision.gameObject);
            }
            else if (collision.transform.CompareTag("Stalfo"))
            {
                player.GetComponent<SpecialSkills>().state = 4;
                player.GetComponent<SpecialSkills>().hookedGo = collision.gameObject;
                // endPos is one dir step past the player, so player (2,3,0) with dir (1,0,0) gives
                // (3,3,0).
                player.GetComponent<SpecialSkills>().endPos = player.transform.position + hook.dir;
                collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                collision.gameObject.GetComponent<EnemyController>().isHooked = true;
            }
            else if (collision.transform.CompareTag("Goriya"))
            {
                player.GetComponent<SpecialSkills>().state = 4;
                player.GetComponent<SpecialSkills>().hookedGo = collision.gameObject;
                player.GetComponent<SpecialSkills>().endPos = player.transform.position + hook.dir;
                collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                // For a Goriya, isHooked makes its own Update end any push and clear its freeze.
                collision.gameObject.GetComponent<GoriyaController>().isHooked = true;
            }

            else if (collision.transform.CompareTag("MoveableTile"))
            {
                // A tile can be latched only once, and a later hit just sets state 2.
                if (collision.gameObject.GetComponent<HookMoveTile>().moved)
                    player.GetComponent<SpecialSkills>().state = 2;
                else
                {
                    player.GetComponent<SpecialSkills>().state = 4;
                    player.GetComponent<SpecialSkills>().hookedGo = collision.gameObject;
                    
                    // For a tile, endPos is one dir step short of the tile, so tile (6,3,0) with
                    // dir (1,0,0) gives (5,3,0).
                    player.GetComponent<SpecialSkills>().endPos = collision.transform.position - hook.dir;

                    collision.gameObject.GetComponent<HookMoveTile>().moved = true;
                }
            }
            else
            {
                player.GetComponent<SpecialSkills>().state = 3;
                player.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
