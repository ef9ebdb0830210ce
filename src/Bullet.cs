/*
 * Spawns a hit effect at the bullet's position on any trigger contact and removes the effect after
 * 0.4 seconds, then destroys the bullet whatever it touched.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    [SerializeField]
    private GameObject hiteffect;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(Instantiate(hiteffect, transform.position, Quaternion.identity), 0.4f);
        
        if (collision.tag == "Player")
        {
            Destroy(gameObject);
        }

        Destroy(gameObject);

    }

}
