using UnityEngine;

namespace Script
{
    /// <summary>
    /// Spawns the flagged pickups where this object was when it is destroyed.
    /// </summary>
    public class DropController : MonoBehaviour
    {
        public bool heart, rupee, key, bomarang, bomb;
        private GameObject player;
        private GameObject go;

        private void Start()
        {
            player = GameObject.Find("Player");
        }

        // Update is called once per frame
        private void Update()
        {
        }

        private void OnDestroy()
        {
            // No drop when the player is not found, has no movement controller, or has zero
            // health.
            if (player == null || player.GetComponent<PlayerMovementController>() == null || player.GetComponent<PlayerMovementController>().health == 0)
                return;
            if (heart)
            {
                go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("myPrefab/heart"));
            }

            if (rupee)
            {
                go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("myPrefab/rupee"));
            }

            if (key)
            {
                go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("myPrefab/key"));
            }

            if (bomarang)
            {
                go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("myPrefab/bomarang_collect"));
            }

            if (bomb)
            {
                go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("myPrefab/bomb_collect"));
            }

            // go holds the last pickup spawned above. Only that one is moved to this position.
            if (go != null)
            {
                go.transform.position = transform.position;
            }
        }
    }
}
