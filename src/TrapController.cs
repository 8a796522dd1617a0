/*
 * Launches a trap toward the player when they line up with it on the room grid, then brings it
 * back. State 0 waits, state 1 moves to dest at speed0, and state 2 returns to src at speed1 and
 * then rearms. Detection compares the player's rounded position relative to the trap's parent with
 * the trap's local position, so the parent acts as the grid origin.
 */
using UnityEngine;
using Script;

public class TrapController : Enemy
{
    GameObject player;
    bool ready;
    public float speed0;
    public float speed1;
    public float distance_X;
    public float distance_Y;
    Vector3 dest;
    Vector3 src;
    public int state = 0;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        // The starting position is recorded so that state 2 can return to it.
        src = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement runs before detection, so a trap that has just returned to state 0 can trigger
        // again in the same frame.
        TrapMove();
        if (PlayerInRoom() && state == 0)
        {
            Vector3 roundedPlayerRelativePos = GetRoundedPlayerRelativePos();
            // Sharing a row triggers a horizontal move and sharing a column a vertical one. If
            // both match, the vertical call runs second and its dest wins.
            if(roundedPlayerRelativePos.y  == this.transform.localPosition.y)
            {
                TriggerHorizontalMove();           
            }

            if(roundedPlayerRelativePos.x == this.transform.localPosition.x)
            {
                TriggerVerticalMove();
            }

        }
    }
    private Vector3 GetRoundedPlayerRelativePos()
    {
        return RoundedPos(player.transform.position - transform.parent.transform.position);

    }

    private bool PlayerInRoom()
    {
        return InRoomPos(player.transform.position);
    }

    private void TriggerHorizontalMove()
    {
        var deltaX = (transform.position - player.transform.position).x;
        // deltaX divided by its absolute value gives its sign, and negating it points toward the
        // player. For example, a trap at x 10 and a player at x 4 give deltaX 6 and a destination
        // of 10 - distance_X.
        var actualDistance_X = -(deltaX/Mathf.Abs(deltaX))* distance_X;
        dest = new Vector3(actualDistance_X, 0, 0) + transform.position;
        state = 1;
    }

    private void TriggerVerticalMove()
    {
        Debug.Log("Vertical Move Triggered");
        var deltaY = (transform.position - player.transform.position).y;
        var actualDistance_Y = -(deltaY / Mathf.Abs(deltaY)) * distance_Y;
        dest = new Vector3(0, actualDistance_Y,0) + transform.position;
        state = 1;
    }

    private void TrapMove()
    {
        if (state == 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, dest, speed0 * Time.deltaTime);
            // Exact equality is reached because MoveTowards stops on the target rather than
            // passing it.
            if (Vector3.Distance(transform.position, dest) == 0)
            {
                state++;
            }
        }
        if (state == 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, src, speed1 * Time.deltaTime);
            if(Vector3.Distance(transform.position, src) == 0)
            {
                state = 0;
            }
        }
    }
}
