/*
 * Each frame, spawns every listed EnemySpawn whose spawnTime has passed since startup, points the
 * new Enemy at the player, then removes and destroys the spawn objects that were used.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public List<GameObject> enemySpawns;
    public GameObject PlayerCharacter;
    // Update is called once per frame
    void Update()
    {
        List<GameObject> usedSpawns = new List<GameObject>();
        foreach (var spawnObject in enemySpawns)
        {
            EnemySpawn spawn = spawnObject.GetComponent<EnemySpawn>();
            // Time.realtimeSinceStartup ignores timeScale, so spawns still happen while the pause
            // menu has time stopped.
            if (spawn != null && Time.realtimeSinceStartup > spawn.spawnTime)
            {
                GameObject spawnedEnemy = Instantiate(spawn.enemyType, spawn.spawnPosition, Quaternion.identity);
                spawnedEnemy.GetComponent<Enemy>().PlayerPosition = PlayerCharacter.transform;
                usedSpawns.Add(spawnObject);
            }
        }
        // Used spawns are removed after the loop, because removing from enemySpawns while
        // iterating over it would throw.
        CleanUp(usedSpawns);
    }

    private void CleanUp(List<GameObject> usedSpawns) {
        foreach (var spawn in usedSpawns) {
            if (enemySpawns.Contains(spawn))
            {
                enemySpawns.Remove(spawn);
                Destroy(spawn);
            }
        }
    }
}
