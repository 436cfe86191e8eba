/*
 * Sets Death on each Enemy-tagged collider staying in this trigger; Enemy.Update then releases its
 * corpse and destroys it.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public Enemy enemy;

    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Enemy")) {
            print("Enemy Collision");
            enemy = other.GetComponent<Enemy>();
            enemy.Death = true;
        }
    }
}
