/*
 * Manages a flying sword with four directional child sprites. Start places each named child offset
 * around the center and hides it. A direction request through callShow or ShowSwordInDir shows one
 * child and sets the flight vector. After the delay, the object moves by that vector every frame.
 * It destroys itself after the delay plus its lifetime, or as soon as it no longer has exactly
 * four children.
 */
using UnityEngine;

namespace Script
{
    public class FlySwordController : MonoBehaviour
    {
        public float offset;
        public float flyDistPerFrame;
        public float delay = 0.3f;
        public int hit = 5;
        private GameObject upSword;
        private GameObject downSword;
        private GameObject rightSword;
        private GameObject leftSword;
        public int callShow = 4;
        float lifeTime = 5f;
        private bool called;
        private Vector3 flyVec;
        private float lifeTimeCounter;

        private void Start()
        {
            // Expects at least four children. Children with other names are still hidden, but
            // leave their sword reference unset.
            for (int i = 0; i < 4; ++i)
            {
                GameObject go = transform.GetChild(i).gameObject;
                switch (go.transform.name)
                {
                    case "downS":
                        downSword = go;
                        downSword.transform.position = transform.position + offset * Vector3.down;
                        break;
                    case "upS":
                        upSword = go;
                        upSword.transform.position = transform.position + offset * Vector3.up;
                        break;
                    case "leftS":
                        leftSword = go;
                        leftSword.transform.position = transform.position + offset * Vector3.left;
                        break;
                    case "rightS":
                        rightSword = go;
                        rightSword.transform.position = transform.position + offset * Vector3.right;
                        break;
                }

                go.SetActive(false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // When a child is removed, the whole sword goes with it.
            if (transform.childCount != 4)
            {
                Destroy(transform.gameObject);
            }

            // callShow works as a request slot: 4 means no request, and any other value is handled
            // once and then reset to 4.
            if (callShow != 4)
            {
                ShowSwordInDir(callShow);
                callShow = 4;
            }

            if (lifeTimeCounter >= lifeTime + delay)
            {
                Destroy(transform.gameObject);
            }

            if (lifeTimeCounter >= delay)
            {
                // The step is applied once per frame and is not scaled by elapsed time.
                transform.position += flyVec;
            }

            lifeTimeCounter += Time.deltaTime;
        }

        /// <summary>
        /// Uses the same codes as Enemy.faceDir: 0 down, 1 up, 2 left, 3 right. Any other value
        /// does nothing.
        /// </summary>
        public void ShowSwordInDir(int dir)
        {
            switch (dir)
            {
                case 0:
                    downSword.gameObject.SetActive(true);
                    flyVec = flyDistPerFrame * Vector3.down;
                    break;
                case 1:
                    upSword.gameObject.SetActive(true);
                    flyVec = flyDistPerFrame * Vector3.up;
                    break;
                case 2:
                    leftSword.gameObject.SetActive(true);
                    flyVec = flyDistPerFrame * Vector3.left;
                    break;
                case 3:
                    rightSword.gameObject.SetActive(true);
                    flyVec = flyDistPerFrame * Vector3.right;
                    break;
            }
        }
    }
}
