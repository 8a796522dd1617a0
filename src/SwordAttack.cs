/*
 * Deals sword damage on trigger contact. Stalfo, Goriya and Wallmaster receive hit through their
 * controllers' UnderAttack, while Keese and Gel are destroyed outright.
 */
using UnityEngine;
using Script;

public class SwordAttack : MonoBehaviour
{
    public int hit=1;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Stalfo"))
        {
            collision.gameObject.GetComponent<EnemyController>().UnderAttack(hit, gameObject,true);
        }
        if(collision.gameObject.CompareTag("Goriya"))
        {
            collision.gameObject.GetComponent<GoriyaController>().UnderAttack(hit, gameObject, true);
        }
        if (collision.gameObject.CompareTag("Wallmaster"))
        {
            // Unlike the other two calls, this one passes no attacker object and false as the last
            // argument.
            collision.gameObject.GetComponent<WallmasterController>().UnderAttack(hit, null, false);
        }
        if (collision.gameObject.CompareTag("Keese"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Gel"))
        {
            Destroy(collision.gameObject);
        }
    }
}
