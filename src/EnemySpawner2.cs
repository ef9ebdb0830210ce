/*
 * Spawns enemyPrefab in waves at spawnPoint: one wave in Start, and another each frame that finds
 * no Enemy-tagged objects, while spawnedCount is below maxEnemies.
 */
using UnityEngine;

public class EnemySpawner2 : MonoBehaviour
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
        // A wave is never split, so the total reached is the next multiple of enemiesPerWave at or
        // above maxEnemies; for example, 10 and 3 gives 12.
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
