/*
 * Tracks integer player health and mirrors it as heart objects instantiated under healthBar, one
 * per point. Start fills both to maxHealth. TakeDamage and Heal change health one point at a time,
 * removing the last heart or adding one, so the heart count stays equal to currentHealth. Reaching
 * zero destroys the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public int maxHealth = 4;
    private int currentHealth;

    public GameObject heartPrefab;
    public Transform healthBar;

    private List<GameObject> hearts;

    void Start()
    {
        currentHealth = maxHealth;
        hearts = new List<GameObject>();

        for (int i = 0; i < maxHealth; i++)
        {
            AddHeart();
        }
    }

    public void TakeDamage(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            // The per-point guard stops at zero, so 10 damage against 4 health removes only 4
            // hearts.
            if (currentHealth > 0)
            {
                RemoveHeart();
                currentHealth--;
            }
        }

        if (currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void Heal(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            // Healing is capped at maxHealth; for example, healing 2 at 3 of 4 adds only one
            // heart.
            if (currentHealth < maxHealth)
            {
                AddHeart();
                currentHealth++;
            }
        }
    }

    private void AddHeart()
    {
        GameObject newHeart = Instantiate(heartPrefab, healthBar);
        hearts.Add(newHeart);
    }

    private void RemoveHeart()
    {
        // This runs only while currentHealth is above zero, which keeps the list non-empty here.
        GameObject heartToRemove = hearts[hearts.Count - 1];
        hearts.RemoveAt(hearts.Count - 1);
        Destroy(heartToRemove);
    }
}
