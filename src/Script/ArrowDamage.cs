/*
 * Handles an arrow's trigger hits by tag. It damages or removes the enemy it touches and then
 * destroys the arrow.
 */
using UnityEngine;

namespace Script
{
    public class ArrowDamage : MonoBehaviour
    {
        public int hit = 1;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Each tag is tested on its own. The arrow is destroyed on the first match, and any other
        /// tag passes through unchanged.
        /// </summary>
        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.CompareTag("Stalfo"))
            {
                // Passing the arrow with push set to true makes Enemy.UnderAttack knock the target
                // away from the arrow.
                collision.gameObject.GetComponent<EnemyController>().UnderAttack(hit, gameObject, true);
                Destroy(gameObject);
            }

            if (collision.gameObject.CompareTag("Goriya"))
            {
                collision.gameObject.GetComponent<GoriyaController>().UnderAttack(hit, gameObject, true);
                Destroy(gameObject);
            }

            if (collision.gameObject.CompareTag("Wallmaster"))
            {
                // Wallmaster and Boss get damage without knockback because no source object is
                // given.
                collision.gameObject.GetComponent<WallmasterController>().UnderAttack(hit, null, false);
                Destroy(gameObject);
            }

            if (collision.gameObject.CompareTag("Keese"))
            {
                // Keese and Gel have no health handling here; one hit removes them outright.
                Destroy(collision.gameObject);
                Destroy(gameObject);
            }

            if (collision.gameObject.CompareTag("Gel"))
            {
                Destroy(collision.gameObject);
                Destroy(gameObject);
            }

            if (collision.gameObject.CompareTag("Boss"))
            {
                collision.gameObject.GetComponent<AquamentuscOontroller>().UnderAttack(hit, null, false);
                Destroy(gameObject);
            }
        }
    }
}
