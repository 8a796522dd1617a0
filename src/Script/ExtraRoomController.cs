/*
 * Watches for the extra-room puzzle to finish and then spawns a bridge. The condition is that the
 * hook-movable tile has been moved and the enemy container has no children left. It then places
 * the bridge in the tile's room, plays a sound and removes the initial tile.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Script
{
    public class ExtraRoomController : MonoBehaviour
    {
        public AudioClip pushMovableBlock;
        public GameObject moveableTile;
        public GameObject enemys;
        public GameObject initialTile;
        bool bridgeGenerated;

        void Start()
        {
        }

        void Update()
        {
            // All three references must be assigned; otherwise the puzzle check is skipped.
            if (moveableTile != null && enemys != null && initialTile != null)
            {
                if (moveableTile.GetComponent<HookMoveTile>().moved && !bridgeGenerated)
                {
                    if (AllEnemiesDead())
                    {
                        // Setting the flag first ensures the bridge is created only once.
                        bridgeGenerated = true;
                        GameObject go = (GameObject)Instantiate(Resources.Load("myPrefab/bridge"));
                        go.transform.SetParent(moveableTile.transform.parent);
                        // The bridge is placed at local (7, 2) in the same parent as the movable
                        // tile.
                        go.transform.localPosition = new Vector3(7, 2, 0);
                        AudioSource.PlayClipAtPoint(pushMovableBlock, Camera.main.transform.position);
                        Destroy(initialTile);
                    }
                }
            }
        }

        /// <summary>
        /// Enemies count as dead once the container has no child objects left.
        /// </summary>
        private bool AllEnemiesDead()
        {
            if (enemys.transform.childCount == 0)
            {
                return true;
            }

            return false;
        }
    }
}
