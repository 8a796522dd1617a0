/*
 * Moves a fireball in a straight line at constant speed once SetDir is called, and destroys it on
 * any collision.
 */
using UnityEngine;

namespace Script
{
    public class FireballController : MonoBehaviour
    {
        private float speed;
        private Vector3 endPos;
        private bool ready;

        void Update()
        {
            if (!ready)
                return;
            transform.position =
                Vector3.MoveTowards(transform.position, endPos, speed * Time.deltaTime);
        }
        /// <summary>
        /// Any collision at all removes the fireball.
        /// </summary>
        void OnCollisionEnter2D(Collision2D collision)
        {
            Destroy(transform.gameObject);
        }
        public void SetDir(float speed_, Vector3 pos_)
        {
            speed = speed_;
            // Stretching the direction 10000 times past the aim point makes the ball keep flying
            // through the target instead of stopping there.
            endPos = (pos_ - transform.position) * 10000 + transform.position;

            ready = true;
        }
    }
}
