/*
 * Runs a four-direction enemy that alternates between patrolling and sleeping. Each cycle it
 * patrols for patrolTime and then rests for sleepTime. It then picks a new step length of 1 or 2
 * and derives the next patrol window from it at a constant speed.
 */
using UnityEngine;

namespace Script
{
    public class GelController : Enemy
    {
        public float patrolTime;
        public float sleepTime;
        private float timer;
        private float ratio;
        
        // Start is called before the first frame update
        void Start()
        {
            dirNum = 4;
            // ratio is the patrol speed in units per second and stays fixed after Start.
            ratio = stepLength / timeInSeconds;
        }

        // Update is called once per frame
        void Update()
        {
            timer += Time.deltaTime;
            // Patrol runs only inside the patrol window, so a step may be left unfinished when the
            // window ends.
            if (timer < patrolTime)
            {
                Patrol();
            }

            if (timer > patrolTime + sleepTime)
            {
                stepLength = UnityEngine.Random.Range(0, 2) + 1;
                // Keeps the speed constant: with ratio 2 and a step of 2, the new window is 1
                // second.
                timeInSeconds = stepLength / ratio;
                patrolTime = timeInSeconds;
                timer = 0;
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            // Any collision that is not with the player sends the patrol back toward its last
            // start point.
            if (!collision.transform.CompareTag("Player"))
            {
                nextPos = lastPos;
            }
        }
    }
}
