/*
 * Steers a 3D rigidbody ball from the horizontal and vertical input axes, with z position frozen.
 * Each collision is handed to every callback registered in collision_callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Script
{
    public class ZALVATOFunBallController : MonoBehaviour
    {
        public delegate void VoidFunctionCollisionParam(Collision coll);

        /// <summary>
        /// Other code adds handlers here; they run in list order on each collision.
        /// </summary>
        public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();
        public float acceleration = 1f;
        private Rigidbody rb;

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        private void Start()
        {
            // Freezing z keeps the ball moving in the x-y plane only.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
        }

        private void Update()
        {
            // Input is added to velocity as acceleration scaled by frame time, so speed builds up
            // for as long as input is held.
            rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
        }

        private void OnCollisionEnter(Collision collision)
        {
            foreach (VoidFunctionCollisionParam callback in collision_callbacks)
            {
                callback(collision);
            }
        }
    }
}
