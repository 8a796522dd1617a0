/*
 * Spawns pickup prefabs at an object's position when it is destroyed, one for each flag set in the
 * Inspector. It does not spawn them when the scene is unloading or the player is gone or at zero
 * health.
 */
using UnityEngine;

namespace Script
{
    public class DropController : MonoBehaviour
    {
        public bool heart, rupee, key, bomarang, bomb;
        private GameObject player;

        private void Start()
        {
            // The player is found by name once. If the player is missing, OnDestroy later finds it
            // null and skips all drops.
            player = GameObject.Find("Player");
        }

        // Update is called once per frame
        private void Update()
        {
        }

        private void OnDestroy()
        {
            // No drop while the scene is unloading, or when the player is not found, has no
            // movement controller, or has zero health.
            if (!gameObject.scene.isLoaded || player == null || player.GetComponent<PlayerMovementController>() == null || player.GetComponent<PlayerMovementController>().health == 0)
                return;
            // The flags are independent, so several pickups can appear stacked at the same
            // position.
            if (heart)
            {
                // Each prefab is loaded from Resources by path at drop time, which requires it to
                // sit under a Resources folder.
                Instantiate(Resources.Load("myPrefab/heart"), transform.position, Quaternion.identity);
            }

            if (rupee)
            {
                Instantiate(Resources.Load("myPrefab/rupee"), transform.position, Quaternion.identity);
            }

            if (key)
            {
                Instantiate(Resources.Load("myPrefab/key"), transform.position, Quaternion.identity);
            }

            if (bomarang)
            {
                Instantiate(Resources.Load("myPrefab/bomarang_collect"), transform.position, Quaternion.identity);
            }

            if (bomb)
            {
                Instantiate(Resources.Load("myPrefab/bomb_collect"), transform.position, Quaternion.identity);
            }
        }
    }
}
