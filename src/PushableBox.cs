/*
 * Lets the player shove a block one tile. After the player has stayed in contact for more than
 * pushTime seconds, the first contact's normal picks a direction, a floor tile is spawned where
 * the block stood, and Update slides the block one unit at 2 units per second, playing a sound on
 * arrival. A block is pushed only once, and Moved reports arrival to ResetMovableTile.
 */
using UnityEngine;

public class PushableBox : MonoBehaviour
{
    float speed = 2.0f;
    GameObject player;
    bool pushed = false;
    bool arriveDest = false;
    public float pushTime = 1.0f;
    Vector3 dest;
    float timer = 0;
    Vector3 pos;
    public AudioClip pushMovable;
    void Start()
    {
        player = GameObject.Find("Player");
        pos = transform.position;
    }

    void Update()
    {
        if (pushed && arriveDest == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, dest, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, dest) == 0)
            {
                arriveDest = true;
                AudioSource.PlayClipAtPoint(pushMovable, Camera.main.transform.position);
            }
        }

    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.name == "Player")
        {
            // Contact time adds up across frames and is reset in OnCollisionExit2D, so brief
            // touches never reach pushTime.
            timer += Time.deltaTime;
        }
        if (timer > pushTime && pushed == false)
        {
            // A one-element array makes GetContacts fill only the first contact point.
            ContactPoint2D[] contactPoint = new ContactPoint2D[1];
            collision.GetContacts(contactPoint);
            lastCollisionDir(contactPoint[0]);
            pushed = true;
            InstitiateGround();
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.name == "Player")
        {
            timer = 0;
        }
    }

    void lastCollisionDir(ContactPoint2D contactPoint)
    {
        // The normal's larger axis picks the side, so a corner or a slightly tilted normal still
        // sets a destination; at exactly 45 degrees the horizontal side wins.
        if (contactPoint.normal.x < 0 && Mathf.Abs(contactPoint.normal.y) <= Mathf.Abs(contactPoint.normal.x))
        {
            dest = transform.position + Vector3.left;

        }
        if (contactPoint.normal.x > 0 && Mathf.Abs(contactPoint.normal.y) <= Mathf.Abs(contactPoint.normal.x))
        {
            dest = transform.position + Vector3.right;
        }
        if (Mathf.Abs(contactPoint.normal.x) < Mathf.Abs(contactPoint.normal.y) && contactPoint.normal.y < 0)
        {
            dest = transform.position + Vector3.down;
        }
        if (Mathf.Abs(contactPoint.normal.x) < Mathf.Abs(contactPoint.normal.y) && contactPoint.normal.y > 0)
        {
            dest = transform.position + Vector3.up;
        }
    }

    void InstitiateGround()
    {
        // The floor tile goes at the start position saved in Start, under the block's parent.
        GameObject playGround = (GameObject)Instantiate(Resources.Load("myPrefab/Tile_NONE"));
        playGround.transform.SetParent(transform.parent);
        playGround.transform.position = pos;
    }

    public bool Moved()
    {
        // Unity's Vector3 equality tolerates tiny differences, and MoveTowards ends exactly on
        // dest.
        if (transform.position == dest)
            return true;
        return false;
    }
}
