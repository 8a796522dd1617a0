/*
 * Shows laotouText only while the main camera sits at this object's position plus (7.5, 6.7, -10).
 * Unity's Vector3 == allows only a tiny error, so a camera still in motion does not count.
 */
using UnityEngine;

public class LaoTouTextController : MonoBehaviour
{
    public GameObject laotouText;

    void Start()
    {

    }

    void Update()
    {
        if(CameraInRoom(transform.position))
        {
            laotouText.SetActive(true);
        }
        else
        {
            laotouText.SetActive(false);
        }
    }

    private bool CameraInRoom(Vector3 position)
    {
        if(Camera.main.transform.position == position + new Vector3(7.5f, 6.7f, -10))
        {
            return true;
        }
        return false;
    }
}
