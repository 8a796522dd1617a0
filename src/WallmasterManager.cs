/*
 * Spawns Wallmasters while the player is in the room and stands on one of four trigger lines:
 * column 13 or 2, or row 8 or 2, measured in rounded cells from the parent. Each line has its own
 * cooldown slot, which is set to coldTime on each spawn. A player who stays on a line therefore
 * gets a new Wallmaster every 2 seconds.
 */
using UnityEngine;
using Script;

public class WallmasterManager : Enemy
{
    GameObject player;
    float[] coldTimeRemaining=new float[4];
    Vector3 roundedPlayerRelativePos;
    float coldTime = 2f;

    void Start()
    {
        player = GameObject.Find("Player");

        for(int i=0;i< 4;i++)
        {
            coldTimeRemaining[i] = 0;
        }
    }

    void Update()
    {
        if(!InRoomPos(player.transform.position))
        {
            return;
        }

        for(int i =0;i<4;i++)
        {
            // The timers count down only while the player is in the room, because Update returns
            // early otherwise.
            if(coldTimeRemaining[i] > 0)
            {
                coldTimeRemaining[i] -= Time.deltaTime;
            }
        }			
        roundedPlayerRelativePos = RoundedPos(player.transform.position - transform.parent.transform.position);
        if(roundedPlayerRelativePos.x == 13 && coldTimeRemaining[0] <= 0)
        {
            InstitiateWallmaster(false, false, 0);
        }
        if(roundedPlayerRelativePos.x == 2 && coldTimeRemaining[1] <= 0)
        {
            InstitiateWallmaster(false, true, 1);
        }
        if(roundedPlayerRelativePos.y == 8 && coldTimeRemaining[2] <= 0)
        {
            InstitiateWallmaster(true, true, 2);
        }
        if(roundedPlayerRelativePos.y == 2 && coldTimeRemaining[3] <= 0)
        {
            InstitiateWallmaster(true, false, 3);
        }
    }

    private void InstitiateWallmaster(bool isX, bool needRotation, int coldTimeIndex)
    {
        coldTimeRemaining[coldTimeIndex] = coldTime;
        var roomWallmaster = Instantiate(
            Resources.Load("myPrefab/Wallmaster")) as GameObject;
        // Parenting to this object's parent puts the new Wallmaster's parent-relative path in the
        // same room as this manager.
        roomWallmaster.transform.SetParent(transform.parent);

        if(needRotation)
        {
            roomWallmaster.transform.Rotate(Vector3.forward, 180, Space.World);
        }
        roomWallmaster.GetComponent<WallmasterController>().InitializeWallmaster(player.transform.position, isX);
    }



}
