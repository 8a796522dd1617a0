using System;
using UnityEngine;

namespace Script
{
    /// <summary>
    /// Scatters numOfRupeeInEachRoom rupees at random whole-number positions for each of the 16
    /// rooms.
    /// </summary>
    public class GenerateCollectable : MonoBehaviour
    {
        public int minX = 2;
        public int maxX = 13;
        public int minY = 2;
        public int maxY = 8;
        public GameObject heartPrefab;
        public GameObject keyPrefab;
        public GameObject rupeePrefab;
        private Vector2 _objectPoolPosition = new Vector2(-15, -25);

        public const int numOfRooms = 16;
        /// <summary>
        /// Must hold 16 room objects, since Start indexes every slot.
        /// </summary>
        public GameObject[] Rooms = new GameObject[numOfRooms];
        public int numOfRupeeInEachRoom;
        private GameObject[] rupees;

        // Start is called before the first frame update
        void Start()
        {
            rupees = new GameObject[numOfRooms * numOfRupeeInEachRoom];
            for (int i = 0; i < numOfRooms; ++i)
            {
                for (int j = 0; j < numOfRupeeInEachRoom; ++j)
                {
                    // The integer Random.Range excludes the maximum, so +1 makes maxX inclusive:
                    // 2–13.
                    int randomX = UnityEngine.Random.Range(minX, maxX + 1);
                    int randomY = UnityEngine.Random.Range(minY, maxY + 1);
                    // Room i's j-th rupee is stored at i * numOfRupeeInEachRoom + j. This
                    // Instantiate overload takes a world position, so the room's position is added.
                    rupees[i * numOfRupeeInEachRoom + j] = Instantiate(rupeePrefab,
                        new Vector3(randomX, randomY) + Rooms[i].transform.position,
                        Quaternion.identity, Rooms[i].transform);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
