/*
 * Puts a pushed block back once the player leaves the room. When the tracked PushableBox has moved
 * and the player is outside the area, the block is destroyed and a fresh Tile_WALL1 prefab is
 * created at its saved start position.
 */
using UnityEngine;

public class ResetMovableTile : MonoBehaviour
{
    public GameObject movableTile;
    GameObject player;
    Vector3 movableTilePos;
    GameObject openedDoor = null;
    bool moved = false;
    void Start()
    {
        player = GameObject.Find("Player");
        movableTilePos = movableTile.transform.position;
    }

    void Update()
    {
        if (!PlayerInRoom() && moved)
        {
            Destroy(movableTile);
            movableTile = (GameObject)Instantiate(Resources.Load("myPrefab/Tile_WALL1"), transform);
            movableTile.transform.position = movableTilePos;
            moved = false;
        }
        if (movableTile.GetComponent<PushableBox>().Moved() && !moved)
        {
            moved = true;
        }
    }

    bool PlayerInRoom()
    {
        Vector3 distance = player.transform.position - transform.position;
        // The room spans x from -2 to 18 and y from 0 to 10 relative to this object, edges
        // included.
        if (distance.y > 10 || distance.y < 0 || distance.x > 18 || distance.x < -2)
        {
            return false;
        }
        return true;
    }
}
