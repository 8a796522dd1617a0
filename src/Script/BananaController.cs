/*
 * Flies a spinning projectile out along a set direction and back to where it started. SetDir arms
 * it; until then Update does nothing. The projectile turns back early if it leaves the room
 * bounds. Once home, it does not destroy itself but raises readyForDestroy for other code to act
 * on.
 */
using UnityEngine;

namespace Script
{
    public class BananaController : MonoBehaviour
    {
        private float flySpeed;
        private float rotationSpeed;
        private Vector3 startPos;
        private Vector3 endPos;
        private bool forward;
        private bool ready;
        public bool readyForDestroy;

        // Start is called before the first frame update
        void Start()
        {
            forward = true;
            // The return target is captured once at Start and does not follow anything that moves
            // later.
            startPos = transform.position;
        }

        // Update is called once per frame
        void Update()
        {
            if (!ready)
                return;
            transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime, Space.Self);
            InRoomConstrain();
            if (forward)
            {
                var newPos = Vector3.MoveTowards(transform.position, endPos, flySpeed * Time.deltaTime);
                // MoveTowards returns the same position once the target is reached. A zero
                // distance therefore means arrival, and the flight switches to the return leg.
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
                    // Sets only a flag; the object stays alive until something else destroys it.
                    readyForDestroy = true;
                    return;
                }

                transform.position = newPos;
            }
        }

        private void InRoomConstrain()
        {
            Vector3 localPosition = transform.localPosition;
            // Uses local coordinates, with the room taken as x 2 to 13 and y 2 to 8.
            if (localPosition.y > 8 || localPosition.y < 2 || localPosition.x > 13 || localPosition.x < 2)
            {
                forward = false;
            }
        }
        
        public void SetDir(Vector3 dir, float flyTime_, float dist_, float rotationSpeed_)
        {
            rotationSpeed = rotationSpeed_;
            // The distance is applied as a multiplier of dir, so the end point is dist_ along dir
            // only when dir has unit length.
            endPos = transform.position + dir * dist_;
            // Speed comes from distance over time: a distance of 4 with flyTime 0.5 gives 8 units
            // per second for both legs.
            flySpeed = dist_ / flyTime_;
            ready = true;
        }
    }
}
