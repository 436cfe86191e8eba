/*
 * Data for one timed spawn: the prefab to create, where to place it, and after how many seconds.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {
    public float spawnTime;
    public GameObject enemyType;

    public Vector3 spawnPosition;
}
