/*
 * Shows a room's non-tile children only while the main camera sits at this room's position plus
 * the offsets, so enemies and other objects are active only in the room on screen.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public GameObject Player;
    public float xOffset = 7.5f;
    public float yOffset = 6.7f;
    public float zOffset = -10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            Transform tile = transform.GetChild(i);
            if(!tile.gameObject.name.StartsWith("Tile_"))
            {
                // Unity's Vector3 comparison is approximate. While the camera pans, it usually
                // matches no room, so every room hides these children.
                if(Camera.main.transform.position != transform.position + new Vector3(xOffset, yOffset, zOffset))
                {
                    tile.gameObject.SetActive(false);
                }
                else
                {
                    tile.gameObject.SetActive(true);
                }
            }
        }
    }
}
