/*
 * Holds the state and movement shared by enemies: health, grid-free patrol steps, knockback,
 * freezing and facing. Subclasses call Patrol and PushedReact from their own Update and set dirNum
 * in Start. UnderAttack starts a knockback that PushedReact then plays out over 0.5 seconds.
 * FreezeEnemy only sets the fields; subclasses count frozenTime down themselves.
 */
using System;
using UnityEngine;

namespace Script
{
    public class Enemy : MonoBehaviour
    {
        public int health = 2;
        public bool hasHealth = true;
        public bool isDead;
        public Vector3 nextPos;
        public Vector3 lastPos;
        public float stepLength;
        public float timeInSeconds;
        public bool startMove;
        public int dirNum;
        public AudioClip EnemyDieSound;
        public int faceDir;
        public bool Frozen;
        public float frozenTime;
        public Vector3 pushBackDest;
        public bool isPushed;
        public float pushBackTime;
        public float pushBackDist = 1f;
        public bool isHooked;

        public bool InRoomPos(Vector3 pos_)
        {
            // Turns a world position into the parent's local space by offsetting from this object,
            // then checks the room bounds of x 2 to 13 and y 2 to 8.
            Vector3 localPosition = pos_ - transform.position + transform.localPosition;
            if (localPosition.y > 8 || localPosition.y < 2 || localPosition.x > 13 || localPosition.x < 2)
            {
                return false;
            }

            return true;
        }

        public Vector3 RoundedPos(Vector3 rawPos)
        {
            // Math.Round defaults to rounding halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return new Vector3((float)Math.Round(rawPos.x), (float)Math.Round(rawPos.y), rawPos.z);
        }

        /// <summary>
        /// The clip plays on every hit, fatal or not.
        /// </summary>
        public void UnderAttack(int hits, GameObject go = null, bool push = false)
        {
            AudioSource.PlayClipAtPoint(EnemyDieSound, transform.position);
            // Health is clamped at zero, and Die runs once it reaches zero.
            if (health - hits <= 0)
            {
                health = 0;
                Die();
            }
            else
            {
                health -= hits;
            }

            if (!push)
                return;
            Vector3 diff = transform.position - go.transform.position;
            Vector3 pushDir;
            if (Math.Abs(diff.x) > Math.Abs(diff.y))
            {
                // Knockback goes along the dominant axis only, with unit length: a diff of (3, -1)
                // gives (1, 0, 0).
                pushDir = new Vector3(diff.x / Math.Abs(diff.x), 0, 0);
            }
            else
            {
                pushDir = new Vector3(0, diff.y / Math.Abs(diff.y), 0);
            }

            pushBackDest = transform.position + pushDir * pushBackDist;
            isPushed = true;
            // The 0.5-second timer matches the pushBackDist / 0.5 speed in PushedReact, so the
            // full distance is covered in that time.
            pushBackTime = 0.5f;
            GetComponent<SpriteRenderer>().color = Color.red;
        }

        public void PushedReact()
        {
            if (!isPushed)
                return;
            pushBackTime -= Time.deltaTime;
            if (pushBackTime <= 0)
            {
                // When time runs out, the position becomes the patrol target, so the next Patrol
                // call finds itself arrived and picks a fresh step.
                PushedEnd();
            }

            transform.position = Vector3.MoveTowards(transform.position, pushBackDest,
                pushBackDist / 0.5f * Time.deltaTime);
        }

        public void PushedEnd()
        {
            isPushed = false;
            nextPos = transform.position;
            GetComponent<SpriteRenderer>().color = Color.white;
        }

        public void Die()
        {
            isDead = true;
            Destroy(transform.gameObject);
        }

        private Vector3 GenerateNextPos(int dirNum)
        {
            int dirIndex = UnityEngine.Random.Range(0, dirNum);
            // Directions are evenly spaced: dirNum 4 gives 0, 90, 180 and 270 degrees, and dirNum
            // 2 gives right and left.
            float angle = 2f / dirNum * Mathf.PI * dirIndex;
            Vector3 step = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
            step *= stepLength;
            return transform.position + step;
        }

        /// <summary>
        /// Has two phases selected by startMoving: one call picks a target and the following calls
        /// move toward it until arrival. Up to 100 random targets are tried; if none falls inside
        /// the room, the last one is kept.
        /// </summary>
        public void Patrol(float speedRatio = 1f, bool isRounded = true)
        {
            if (!startMove)
            {
                startMove = true;
                lastPos = transform.position;
                int tries = 0;
                do
                {
                    tries++;
                    nextPos = GenerateNextPos(dirNum);
                    if (isRounded)
                    {
                        nextPos = RoundedPos(nextPos);
                    }
                } while (!InRoomPos(nextPos) && tries < 100);

                UpdateFaceDir();
                return;
            }

            var newPos = Vector3.MoveTowards(transform.position, nextPos,
                stepLength / timeInSeconds * Time.deltaTime * speedRatio);
            // Zero movement means the target is reached, so the next call chooses a new one.
            if (Vector3.Distance(newPos, transform.position) == 0)
            {
                startMove = false;
                return;
            }

            transform.position = newPos;
        }

        public void UpdateFaceDir()
        {
            // Facing is left unchanged while the enemy sits exactly on whole-number coordinates.
            if (transform.position.x - Mathf.Floor(transform.position.x) == 0 &&
                transform.position.y - Mathf.Floor(transform.position.y) == 0)
                return;
            if (transform.position != nextPos)
            {
                Vector3 moveDir = nextPos - transform.position;
                // Later checks override earlier ones, so any vertical movement decides the facing
                // over horizontal.
                if (moveDir.x > 0)
                    faceDir = 3;
                if (moveDir.x < 0)
                    faceDir = 2;
                if (moveDir.y > 0)
                    faceDir = 1;
                if (moveDir.y < 0)
                    faceDir = 0;
            }
        }

        /// <summary>
        /// Codes 0 to 3 map to down, up, left and right; any other value counts as right.
        /// </summary>
        public Vector3 FaceDir2Vector3()
        {
            if (faceDir == 0)
                return Vector3.down;
            if (faceDir == 1)
                return Vector3.up;
            if (faceDir == 2)
                return Vector3.left;
            return Vector3.right;
        }

        public void FreezeEnemy(float frozenTime_)
        {
            frozenTime = frozenTime_;
            Frozen = true;
        }
    }
}
