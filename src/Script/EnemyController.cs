/*
 * Runs a four-direction patroller. Being hooked suspends it completely. Knockback plays out while
 * frozen or patrolling, and freezing counts down instead of patrolling.
 */
using UnityEngine;

namespace Script
{
    public class EnemyController : Enemy
    {
        private void Start()
        {
            dirNum = 4;
        }

        private void Update()
        {
            if (isHooked)
                return;
            if (isPushed)
            {
                PushedReact();
            }

            // Knockback above still runs while frozen; only patrolling is skipped until frozenTime
            // drops to zero.
            if (Frozen)
            {
                frozenTime -= Time.deltaTime;
                if (frozenTime <= 0)
                {
                    frozenTime = 0;
                    Frozen = false;
                }

                return;
            }

            Patrol();
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Any collision that is not with the player cancels knockback and sends the patrol
            // back toward its last start point.
            if (!collision.transform.CompareTag("Player"))
            {
                PushedEnd();
                nextPos = lastPos;
            }
        }
    }
}
