/*
 * Slides the camera one room at a time and switches to and from a separate extra room. moveCamera
 * is called once to start a transition: it hides the player and computes the destination. Update
 * then keeps calling it each frame until arrival, when the player is shown again and given a
 * direction trigger. While no transition is running, the 4 key toggles the extra room and restores
 * the saved camera and player positions.
 */
using UnityEngine;

namespace Script
{
    public class CameraController : MonoBehaviour
    {
        public GameObject player;
        public float timeInSeconds = 2f;
        /// <summary>
        /// One room step is 16 units across and 11 units vertically.
        /// </summary>
        private float horizontalLength = 16f;
        private float verticalLength = 11f;
        private Vector3 destPos;
        private float dist = 0f;
        private Direction dir;
        public bool startMoving = false;
        public float roomPosX = -10;
        public float roomPosY = -14;
        public float xOffset = 7.5f;
        public float yOffset = 6.7f;
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }
        private Vector3 originalPlayerPos;
        private Vector3 originalCameraPos;
        private bool inExtra;

        /// <summary>
        /// Stores the destination, the distance and the direction for the per-frame steps that
        /// follow.
        /// </summary>
        private void getDestPos(Direction direction)
        {
            Vector3 change;
            switch (direction)
            {
                case Direction.Down:
                    change = new Vector3(0f, -verticalLength);
                    break;
                case Direction.Up:
                    change = new Vector3(0f, verticalLength);
                    break;
                case Direction.Left:
                    change = new Vector3(-horizontalLength, 0f);
                    break;
                case Direction.Right:
                    change = new Vector3(horizontalLength, 0f);
                    break;
                default:
                    change = new Vector3(0f, 0f, 0f);
                    break;
            }

            destPos = transform.position + change;
            dist = Vector3.Distance(transform.position, destPos);
            dir = direction;
        }

        /// <summary>
        /// Has two phases selected by startMoving: the first call only sets up, and each later call
        /// advances the camera by one frame.
        /// </summary>
        public void moveCamera(Direction direction)
        {
            if (!startMoving)
            {
                startMoving = true;
                player.SetActive(false);
                getDestPos(direction);
            }
            else
            {
                var pos = Vector3.MoveTowards(transform.position, destPos,
                    dist / timeInSeconds * Time.deltaTime);
                // A zero-length step means the destination is reached. The player is then shown
                // again and gets an animator trigger named for the direction.
                if (Vector3.Distance(pos, transform.position) == 0)
                {
                    startMoving = false;
                    player.SetActive(true);
                    string trigger;
                    switch (direction)
                    {
                        case Direction.Down:
                            trigger = "MoveDown";
                            break;
                        case Direction.Up:
                            trigger = "MoveUp";
                            break;
                        case Direction.Right:
                            trigger = "MoveRight";
                            break;
                        case Direction.Left:
                            trigger = "MoveLeft";
                            break;
                        default:
                            // Not reachable with the four enum values; it guards casts of other
                            // integers.
                            throw new System.ArgumentOutOfRangeException(nameof(direction), direction, null);
                    }

                    player.GetComponent<Animator>().SetTrigger(trigger);
                }
                else
                {
                    transform.position = pos;
                }
            }
        }

        void Update()
        {
            if (startMoving)
            {
                moveCamera(dir);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                if (!inExtra)
                {
                    inExtra = true;
                    originalCameraPos = transform.position;
                    originalPlayerPos = player.transform.position;
                    // With the defaults, the camera goes to (-2.5, -7.3, -10) and the player to
                    // (-8, -9, 0).
                    transform.position = new Vector3(xOffset + roomPosX, yOffset + roomPosY, -10);
                    player.transform.position = new Vector3(-8, -9, 0);
                }
                else
                {
                    inExtra = false;
                    transform.position = originalCameraPos;
                    player.transform.position = originalPlayerPos;
                }
            }
        }
    }
}
