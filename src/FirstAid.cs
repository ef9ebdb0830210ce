/*
 * When a Player-tagged collider enters the trigger, heals it by healAmount if it has a
 * PlayerHealth, and destroys the pickup either way.
 */
using UnityEngine;

public class FirstAid : MonoBehaviour
{
    public int healAmount = 2;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PlayerHealth playerHealth = collision.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                playerHealth.Heal(healAmount);
            }

            Destroy(gameObject);
        }
    }
}
