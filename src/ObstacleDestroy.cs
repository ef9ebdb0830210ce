/*
 * Destroys any Obstacle-tagged object that enters this object's trigger, for both 2D and 3D
 * trigger contacts.
 */
using UnityEngine;

public class ObstacleDestroy : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Destroy(other.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Destroy(other.gameObject);
        }
    }
}
