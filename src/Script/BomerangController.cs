/*
 * Flies a spinning boomerang out along a set direction and back to the player's current position.
 * Enemies it hits are removed or frozen. SetDir arms the flight. Hitting anything, or leaving the
 * room area worked out from the camera, sends the boomerang back. On reaching the player it
 * destroys itself.
 */
using UnityEngine;

namespace Script
{
    public class BomerangController : MonoBehaviour
    {
        public float freezeTime = 2;
        private float flySpeed;
        private float rotationSpeed;
        private Vector3 startPos;
        private Vector3 endPos;
        private bool forward;
        private bool ready;
        public bool readyForDestroy;
        GameObject player;
        GameObject mainCamera;

        // Start is called before the first frame update
        void Start()
        {
            forward = true;
            // The player and camera are found by object name, so they must exist with exactly
            // these names when Start runs.
            player = GameObject.Find("Player");
            mainCamera = GameObject.Find("Main Camera");
        }

        // Update is called once per frame
        void Update()
        {
            // The home point is refreshed every frame, so the return leg chases wherever the
            // player currently is.
            startPos = player.transform.position;
            if (!ready)
                return;
            transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime, Space.Self);
            InRoomConstrain();
            if (forward)
            {
                var newPos = Vector3.MoveTowards(transform.position, endPos, flySpeed * Time.deltaTime);
                if (Vector3.Distance(newPos, transform.position) == 0)
                {
                    forward = false;
                    return;
                }

                transform.position = newPos;
            }
            else
            {
                var newPos = Vector3.MoveTowards(transform.position, startPos, flySpeed * Time.deltaTime);
                if (Vector3.Distance(newPos, transform.position) == 0)
                {
                    // Unlike the banana, the boomerang removes itself as soon as it reaches the
                    // player.
                    Destroy(gameObject);
                    return;
                }

                transform.position = newPos;
            }
        }

        private void InRoomConstrain()
        {
            // Turns the world position into room coordinates by removing the camera position less
            // its (7.5, 6.7, -10) offset from the room corner, matching CameraController's default
            // offsets.
            Vector3 localPosition = transform.position - (mainCamera.transform.position - new Vector3(7.5f,6.7f,-10f));
            if (localPosition.y > 8 || localPosition.y < 1.2 || localPosition.x > 13 || localPosition.x < 1.2)
            {
                forward = false;
            }
        }
        
        public void SetDir(Vector3 dir, float flyTime_, float dist_, float rotationSpeed_)
        {
            rotationSpeed = rotationSpeed_;
            endPos = transform.position + dir * dist_;
            flySpeed = dist_ / flyTime_;
            ready = true;
        }
        /// <summary>
        /// Any collision ends the outward leg. Keese and Gel are destroyed, while Goriya, Stalfo
        /// and Wallmaster are frozen for freezeTime seconds.
        /// </summary>
        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.transform.CompareTag("Keese") || collision.transform.CompareTag("Gel"))
                Destroy(collision.transform.gameObject);
            if (collision.transform.CompareTag("Goriya"))
                collision.transform.gameObject.GetComponent<GoriyaController>().FreezeEnemy(freezeTime);
            if (collision.transform.CompareTag("Stalfo"))
            {
                collision.transform.gameObject.GetComponent<EnemyController>().FreezeEnemy(freezeTime);
                Debug.Log("Stalfo Bomerang");
            }

            if (collision.transform.CompareTag("Wallmaster"))
                collision.transform.gameObject.GetComponent<WallmasterController>().FreezeEnemy(freezeTime);
            forward = false;
        }
    }
}
