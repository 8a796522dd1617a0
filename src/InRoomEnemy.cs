/*
 * Controls one room's door. When the player enters, the door is swapped for a Tile_NONE 1 prefab.
 * Once no Keese remain among this object's children, it is swapped for a Tile_RDOR Variant prefab.
 * Each swap plays openDoorSound at the camera and happens only once.
 */
using UnityEngine;

public class InRoomEnemy : MonoBehaviour
{
    private GameObject player;
    public AudioClip openDoorSound;
    private bool initiateDoor0 = false;
    private bool initiateDoor1 = false;
    private Vector3 doorPos;
    public GameObject openDoor;
    void Start()
    {
        player = GameObject.Find("Player");
        doorPos = openDoor.transform.position;
    }

    void Update()
    {
        if(PlayerInRoom() && !initiateDoor0)
        {
            Destroy(openDoor);
            openDoor = (GameObject)Instantiate(Resources.Load("myPrefab/Tile_NONE 1"), transform);
            openDoor.transform.position = doorPos;
            initiateDoor0 = true;
            AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
        }
        // If the room holds no Keese on entry, both swaps happen in the same frame.
        if(PlayerInRoom() && InRoomKeese() == 0 && !initiateDoor1)
        {
            Destroy(openDoor);

            openDoor = (GameObject)Instantiate(Resources.Load("myPrefab/Tile_RDOR Variant"), transform);
            openDoor.transform.position = doorPos;
            AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            initiateDoor1 = true;
        }

    }

    public int InRoomKeese()
    {
        var numKeese = 0;
        for(int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).CompareTag("Keese")) numKeese++;
        }
        return numKeese;
    }

    private bool PlayerInRoom()
    {
        var relativePos = player.transform.position - transform.position;
        // The room spans 2 to 13 in x and 2 to 8 in y from this object, so an offset of (5,3) is
        // inside and (1,3) is not.
        if (relativePos.y > 8 || relativePos.y < 2 || relativePos.x > 13 || relativePos.x < 2) return false;
        return true;
    }
}
