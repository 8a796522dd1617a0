/*
 * Reveals the key and plays a completion sound once the Enemies child has no children left, and
 * hides the key again whenever an enemy is present.
 */
using UnityEngine;

public class Room1_0_Controller : MonoBehaviour
{
    public GameObject key;
    public AudioClip finishRoom;
    bool finishedRoom = false;

    void Start()
    {

    }

    void LateUpdate()
    {
        if (KeeseInRoom() == 0)
        {
            // The null check covers a key that has been destroyed, for example after pickup.
            if (key != null)
            {
                key.SetActive(true);
            }
            if (!finishedRoom)
            {
                finishedRoom = true;
                AudioSource.PlayClipAtPoint(finishRoom, Camera.main.transform.position);
            }
        }
        else
        {
            if(key != null)
            {
                key.SetActive(false);
            }
        }
    }
    int KeeseInRoom()
    {
        return transform.Find("Enemies").childCount;
    }

    
}
