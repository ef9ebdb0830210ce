/*
 * Spawns waves of enemyPrefab at one spawn point, first in Start and then whenever no Enemy-tagged
 * object remains, until spawnedCount reaches maxEnemies.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public Transform spawnPoint;
    public int maxEnemies = 10;
    public int enemiesPerWave = 2;

    private int spawnedCount = 0;

    void Start()
    {
        SpawnWave();
    }

    void Update()
    {
        // The cap is checked only before a wave starts, so a wave can pass it; for example,
        // maxEnemies 3 with 2 per wave spawns 4.
        if (spawnedCount < maxEnemies && GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            SpawnWave();
        }
    }

    void SpawnWave()
    {
        for (int i = 0; i < enemiesPerWave; i++)
        {
            Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity);
            spawnedCount++;
        }
    }
}
