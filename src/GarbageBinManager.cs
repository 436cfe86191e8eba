/*
 * Counts Corpse-tagged objects that enter the bin's trigger, shows a score popup at the bin for
 * each one, and destroys the corpse.
 */
using UnityEngine;

public class GarbageBinManager : MonoBehaviour
{
    public int corpsesCollected;
    
    public GameObject scoreUi;
    public GameObject scorePrefab;
    
    void OnTriggerEnter(Collider other)
    {

       if (other.gameObject.tag == "Corpse")
                {
                    corpsesCollected++;
                    var scorePopup = Instantiate(scoreUi);
                    scorePopup.transform.position = gameObject.transform.position;
                    Destroy(other.gameObject);
                }

    }
}
