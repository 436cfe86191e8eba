/*
 * Destroys any object whose collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class MopCollision : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }

   
}
