using UnityEngine;

namespace Script
{
    /// <summary>
    /// Flickers the flame by mirroring its x scale every flipTime. With 0.2 s, a full left-right
    /// cycle takes 0.4 s.
    /// </summary>
    public class FireFlip : MonoBehaviour
    {
        public float flipTime = 0.2f;
        private float timer;
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            timer += Time.deltaTime;
            if (timer >= flipTime)
            {
                timer = 0;
                FlipFire();
            }
        }

        private void FlipFire()
        {
            Vector3 newScale = transform.localScale;
            newScale.x *= -1;
            transform.localScale = newScale;
        }
    }
}
