/*
 * Moves one Wallmaster in from a room edge, across to the player's rounded row or column, and back
 * out to the edge, carrying the player if it touched them. InitializeWallmaster must run first: it
 * fills a four-point path in parent-local space. Update then jumps to the start in state 0, moves
 * through the next points in states 1 to 3, and destroys the object in state 4. A caught player is
 * pinned to it every frame, then moved to globalRebornPos, and the camera is moved to a fixed
 * position.
 */
using UnityEngine;
using Script;

public class WallmasterController : Enemy
{
    public float speed = 2f;
    public Vector3 globalRebornPos;
    /// <summary>
    /// The four points are the start, the first point inside the room, the point level with the
    /// player, and the exit on the same edge.
    /// </summary>
    Vector3[] pos_list = new Vector3[4];
    Vector3 roundedPlayerRelativePos;
	Vector3 initialPos;
	Vector3 inRoomPos1;
	Vector3 inRoomPos2;
	Vector3 endPos;
	int state;
    /// <summary>
    /// These are the edge coordinates in parent-local units from which the path starts on the
    /// chosen side.
    /// </summary>
    const float x_min = -1f;
    const float x_max = 16f;
    const float y_min = -1f;
    const float y_max = 11f;
    float offset = 3f;
    float offset1 = 3f;
	bool initialized;
    bool catchPlayer;
    GameObject player;
    Animator wallmasterAnim;
    GameObject mainCamera;
    // Start is called before the first frame update
    void Start()
    {
        wallmasterAnim = GetComponent<Animator>();
        mainCamera = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
	    if(!initialized)
	    {
		    return;
	    }

	    // While frozen, all movement stops, including carrying the player, until frozenTime runs
	    // out.
	    if(Frozen)
	    {
		    frozenTime-= Time.deltaTime;
		    if(frozenTime <= 0f)
		    {
			    frozenTime = 0f;
			    Frozen = false;
		    }
		    return;
	    }

        if(catchPlayer)
        {
            player.transform.position = transform.position;
        }
        if(state == 0)
        {
            transform.localPosition = initialPos;
            state++;
        }   
        // When a leg finishes, state goes up by one and the loop's later passes start the next leg
        // in the same frame.
        for(int i=1;i<4;i++)
        {
            if(state == i)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, pos_list[i], speed * Time.deltaTime);

                if(Vector3.Distance(transform.localPosition, pos_list[i]) == 0)
                {
                    state++;
                }
            }
        }
        // If the player was caught, they are released at globalRebornPos before this object is
        // destroyed.
        if (state == 4)
        {
            if(catchPlayer)
            {
                player.transform.position = globalRebornPos;
                player.GetComponent<PlayerMovementController>().seizedByHand = false;
                MoveCamera();
            }

            Destroy(transform.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        player = collision.transform.gameObject;
        // A player who is already seized is not caught again, and the flag stays set until this
        // object releases them.
        if(!player.GetComponent<PlayerMovementController>().seizedByHand)
        {
            player.GetComponent<PlayerMovementController>().seizedByHand = true;
            catchPlayer = true;
            wallmasterAnim.SetTrigger("WallmasterCatch");
        }
        
    }

    private void MoveCamera()
    {
        mainCamera.transform.position = new Vector3(39.5f, 6.7f, -10f);
    }

    public void InitializeWallmaster(Vector3 playerPos,bool isX)
    {
         // Subtracting the parent position from the rounded world position gives room-relative
         // cells in the same space as the path's localPosition. For example, a player at cell (6,
         // 7) with isX true gives a start of (9, 11), then (9, 8), (6, 8) and an exit at (6, 11).
         roundedPlayerRelativePos = RoundedPos(playerPos);
		roundedPlayerRelativePos -= transform.parent.position;
		
        if(isX)
        {
            initialPos.x = roundedPlayerRelativePos.x + offset;
            inRoomPos1.x = initialPos.x;
            inRoomPos2.x = roundedPlayerRelativePos.x;
            endPos.x = inRoomPos2.x;

            if (roundedPlayerRelativePos.y > 5)
            {
				initialPos.y = y_max;
                inRoomPos1.y = initialPos.y - offset1;
			}
			else
            {
                initialPos.y = y_min;
                inRoomPos1.y = initialPos.y + offset1;
            }
            inRoomPos2.y = inRoomPos1.y;
            endPos.y = initialPos.y;
        }
		else
        {
			
            // For the vertical case, a player at (10, 4) is right of 7, which gives a start of
            // (16, 1), then (13, 1), (13, 4) and an exit at (16, 4).
            initialPos.y = roundedPlayerRelativePos.y - offset;
            inRoomPos1.y = initialPos.y;
            inRoomPos2.y = roundedPlayerRelativePos.y;
            endPos.y = inRoomPos2.y;

            if (roundedPlayerRelativePos.x > 7)
            {
                initialPos.x = x_max;
                inRoomPos1.x = initialPos.x - offset1;
            }
			else
            {
                initialPos.x = x_min;
                inRoomPos1.x = initialPos.x + offset1;
            }
            inRoomPos2.x = inRoomPos1.x;
            endPos.x = initialPos.x;
        }
        pos_list[0] = initialPos;
        pos_list[1] = inRoomPos1;
        pos_list[2] = inRoomPos2;
        pos_list[3] = endPos;
        initialized = true;
    }
}
