/*
 * On start, caches its first child as the hook and finds the scene object named Player.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
    private GameObject hook;
    public float distance = 3;

    private GameObject player;
    private GameObject hookedGo;
    void Start()
    {
        hook = transform.GetChild(0).gameObject;
        player = GameObject.Find("Player");
    }

    void Update()
    {
    }

    public void ThrowHook(Vector3 dir)
    {

    }
}
