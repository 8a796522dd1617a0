/*
 * Runs one room's push-block puzzle. While the room holds no Gel children, pushing the tile
 * replaces the closed door with an opened-door prefab. Once the player walks out, the tile and
 * door are rebuilt at their starting positions so the puzzle can be solved again. The moved flag
 * links the two steps and allows one opening per visit.
 */
using UnityEngine;

public class Room_1_3_Controller : MonoBehaviour
{
    public GameObject movableTile;
    public GameObject closedDoor;
    private GameObject player;
    private Vector3 movableTilePos;
    private Vector3 doorPos;
    private GameObject openedDoor;
    private bool moved;
    void Start()
    {
        player = GameObject.Find("Player");
        // Both start positions are cached because these objects are later destroyed and recreated,
        // and every new instance is placed at these values.
        movableTilePos = movableTile.transform.position;
        doorPos = closedDoor.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // While any Gel child remains, the tile cannot be pushed, and the door check below also
        // requires zero Gels.
        if (InRoomGel()!=0)
        {
            movableTile.GetComponent<PushableBox>().enabled = false;
        }
        if (InRoomGel() == 0)
        {
            movableTile.GetComponent<PushableBox>().enabled = true;
        }

        // This runs only after the door has opened, and it puts a closed door and a fresh tile
        // back in place as children of this room.
        if (!PlayerInRoom() && moved)
        {
            Destroy(movableTile);
            Destroy(openedDoor);
            closedDoor = Instantiate(Resources.Load("myPrefab/Tile_NONE 1"), transform) as GameObject;
            movableTile = Instantiate(Resources.Load("myPrefab/Tile_WALL1"), transform) as GameObject;
            closedDoor.transform.position = doorPos;
            movableTile.transform.position = movableTilePos;
            moved = false;
        }

        if ((movableTile.GetComponent<PushableBox>().enabled && movableTile.GetComponent<PushableBox>().Moved()&&!moved)&&InRoomGel()==0)
        {
            Debug.Log("called ");
            openedDoor = Instantiate(Resources.Load("myPrefab/Tile_LDOR Variant"), closedDoor.transform.parent) as GameObject;
            openedDoor.transform.position = doorPos;
            Destroy(closedDoor);
            moved = true;
        }
    }

    private bool PlayerInRoom()
    {
        Vector3 roomPos = player.transform.position - transform.position;
        // The bounds are relative to this object: x from -2 to 18 and y from 0 to 10, inclusive.
        // For example, an offset of (5, 12) fails the y test and counts as outside.
        if (roomPos.y > 10 || roomPos.y < 0 || roomPos.x > 18 || roomPos.x < -2) return false;
        return true;
    }

    public int InRoomGel()
    {
        var gelNum = 0;
        // Only direct children tagged Gel are counted, so a Gel nested deeper is not counted.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).CompareTag("Gel"))
            {
                gelNum++;
            }
        }
        return gelNum;

    }
}
