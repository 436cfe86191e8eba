/*
 * A trigger that writes myDamage into the pending DMG of a Player-tagged collider's
 * PlayerCharacter, which applies it when not invincible.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{
    public int myDamage;
    public PlayerCharacter playerCharacter;
    public void OnTriggerEnter(Collider other) {
      if (other.CompareTag("Player")) {
            playerCharacter = other.GetComponent<PlayerCharacter>();
            // This assigns rather than adds, so a second hit before the first is applied replaces
            // it.
            playerCharacter.DMG = myDamage;
            
        }
    }
}
