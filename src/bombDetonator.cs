/*
 * Detonates a bomb after detonationTime seconds. It spawns a 3x3 grid of Explosion prefabs,
 * damages or removes tagged objects within 1.6 units, plays the sound at its position and destroys
 * itself.
 */
using UnityEngine;
using Script;

public class bombDetonator : MonoBehaviour
{
    public float detonationTime = 1f;
    private float duration = 0f;
    public AudioClip detonationSound;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        duration += Time.deltaTime;
        if(duration > detonationTime)
        {
            // i and j each take -1, 0 and 1, which gives nine explosions one unit apart, centred
            // on the bomb.
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    Instantiate(Resources.Load("myPrefab/Explosion"), transform.position + new Vector3(i, j), Quaternion.identity);
                }
            }
            // Up to 15 overlapping colliders are recorded, and any beyond that are not handled.
            Collider2D[] results = new Collider2D[15];
            // NoFilter applies no layer or depth filtering, and size is the number of entries
            // filled.
            int size = Physics2D.OverlapCircle(transform.position, 1.6f, new ContactFilter2D().NoFilter(), results);
            for (int i = 0; i < size; i++)
            {
                Collider2D hit = results[i];
                // Each damaged enemy takes one point, while Keese and Gel are destroyed instead.
                var attackPoint = 1;
                if (hit.gameObject.CompareTag("Stalfo"))
                {
                    hit.gameObject.GetComponent<EnemyController>().UnderAttack(attackPoint, gameObject, true);
                }
                if (hit.gameObject.CompareTag("Goriya"))
                {
                    hit.gameObject.GetComponent<GoriyaController>().UnderAttack(attackPoint, gameObject, true);
                }
                if (hit.gameObject.CompareTag("Wallmaster"))
                {
                    hit.gameObject.GetComponent<WallmasterController>().UnderAttack(attackPoint, gameObject, true);
                }
                if (hit.gameObject.CompareTag("Keese"))
                {
                    Destroy(hit.gameObject);
                }
                if (hit.gameObject.CompareTag("Gel"))
                {
                    Destroy(hit.gameObject);
                }

                if (hit.gameObject.CompareTag("Boss"))
                {
                    hit.gameObject.GetComponent<AquamentuscOontroller>().UnderAttack(attackPoint, gameObject, true);
                }
            }
            // PlayClipAtPoint plays through its own temporary audio object, so the sound continues
            // after this object is destroyed.
            AudioSource.PlayClipAtPoint(detonationSound, transform.position);
            Destroy(gameObject);
        }
    }
}
