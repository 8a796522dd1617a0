/*
 * Destroys this object once it leaves the room area worked out from the main camera's position.
 */
using UnityEngine;

public class OutRoomDestroy : MonoBehaviour
{
    private GameObject mainCam;
    void Start()
    {
        mainCam = GameObject.Find("Main Camera");
    }

    void Update()
    {
        var relativePos = transform.position - mainCam.transform.position + new Vector3(7.5f, 6.7f, -10);
        Debug.Log(relativePos);
        // With the camera at (7.5, 6.7, -10), an object at x 14 gives x 14 and is destroyed.
        if (relativePos.x > 13 || relativePos.x < 1.2 || relativePos.y > 8 || relativePos.y < 1.2)
        {
            Destroy(gameObject);
        }
    }
}
