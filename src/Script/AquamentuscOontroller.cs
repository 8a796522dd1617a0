/*
 * Moves a boss enemy back and forth inside a narrow band of local x positions and, at the end of
 * each patrol period, fires three fireballs at the player. Start fixes a constant speed from the
 * inherited stepLength and timeInSeconds. Update then drives the inherited Patrol every frame.
 * Each time the timer expires, it picks a new step length, rescales the step time so the speed
 * stays the same, and calls FireBallAttack. The three fireballs get speeds chosen so they reach
 * their target points at the same moment.
 */
using System;
using UnityEngine;

namespace Script
{
    public class AquamentuscOontroller : Enemy
    {
        public Vector3 offset;
        private float scale = 4;
        public float height;
        public float fireballSpeed;
        public GameObject player;
        private float speed;
        private float timer;
        private float patrolTime;
        private void Start()
        {
            dirNum = 2;
            health = 4;
            timer = 0;
            // The patrol period is fixed here at twice the starting step time and does not follow
            // the later changes to timeInSeconds.
            patrolTime = 2 * timeInSeconds;
            speed = stepLength / timeInSeconds;
        }

        private void Update()
        {
            // Once local x leaves the range -0.6 to 0.072, the target is set back to the last
            // start point, so Patrol turns the boss around.
            if (transform.localPosition.x <= -0.6 || transform.localPosition.x >= 0.072)
            {
                nextPos = lastPos;
            }

            timer += Time.deltaTime;
            // Passing false keeps patrol targets unrounded, so they need not sit on whole-number
            // coordinates.
            Patrol(1f, false);
            if (timer >= patrolTime)
            {
                timer = 0;
                // Random.Range with int bounds excludes the upper bound, so the step becomes 1 or
                // 2.
                stepLength = UnityEngine.Random.Range(0, 2) + 1;
                // Keeps the speed set in Start constant: with speed 2 and a new step of 2,
                // timeInSeconds becomes 1.
                timeInSeconds = stepLength / speed;
                FireBallAttack();
            }
        }

        private void FireBallAttack()
        {
            GameObject fireball1 =
                (GameObject)Instantiate(Resources.Load("myPrefab/fireball"));
            fireball1.transform.SetParent(transform.parent);
            fireball1.transform.position = transform.position + offset;
            fireball1.GetComponent<FireballController>().SetDir(fireballSpeed, player.transform.position);
            // The time the middle fireball needs to reach the player; the other two fireballs
            // share it.
            float transTime = Vector3.Distance(player.transform.position, fireball1.transform.position) / fireballSpeed;

            GameObject fireball2 =
                (GameObject)Instantiate(Resources.Load("myPrefab/fireball"));
            fireball2.transform.SetParent(transform.parent);
            fireball2.transform.position = fireball1.transform.position + new Vector3(0, height, 0);
            // Sets the upper ball's speed so it covers its own distance in the same transTime.
            // With transTime 2 and a distance of 12, speed1 is 6. The target sits scale times
            // height above the player, so the spread widens as the balls travel.
            float speed1 =
                (Vector3.Distance(fireball2.transform.position,
                    player.transform.position + new Vector3(0, scale * height, 0)) / transTime);
            fireball2.GetComponent<FireballController>().SetDir(speed1, player.transform.position + new Vector3(0, scale * height, 0));

            GameObject fireball3 =
                (GameObject)Instantiate(Resources.Load("myPrefab/fireball"));
            fireball3.transform.SetParent(transform.parent);
            fireball3.transform.position = fireball1.transform.position + new Vector3(0, -height, 0);
            // The lower ball mirrors the upper one, aiming scale times height below the player.
            float speed2 =
                (Vector3.Distance(fireball3.transform.position,
                    player.transform.position + new Vector3(0, -scale * height, 0)) / transTime);
            fireball3.GetComponent<FireballController>().SetDir(speed2, player.transform.position + new Vector3(0, -scale * height, 0));
        }
    }
}
