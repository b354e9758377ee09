using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes enemies at its own place, up to MaxObject of them alive at once.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public bool doSpawning;
    public int MaxObject = 1;

    private List<GameObject> spawnedEnemies = new List<GameObject>();

    public void SpawnEnemy()
    {
        if (!doSpawning)
            return;

        // A destroyed enemy compares equal to null.
        spawnedEnemies.RemoveAll(enemy => enemy == null);
        if (spawnedEnemies.Count >= MaxObject)
            return;

        GameObject newEnemy = Instantiate(enemyPrefab, transform.position, transform.rotation);
        spawnedEnemies.Add(newEnemy);
        MissionManager.Instance.enemies.Add(newEnemy);
    }
}
