using UnityEngine;

/// <summary>
/// Keeps integer health that starts at maxHealth in Start; TakeDamage subtracts the amount and
/// destroys the object once health reaches zero or below.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int maxHealth = 3;
    private int currentHealth;

    private void Start()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(int amount)
    {
        currentHealth -= amount;

        if (currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }
}
