/*
 * When an Enemy-tagged collider enters this trigger, the speech bubble shows a random line; a
 * repeat call restarts its timer.
 */
using UnityEngine;


public class SpeechbubbleTriggerScript : MonoBehaviour
{
 
    public GameObject Speechbubble;
    void OnTriggerEnter(Collider other)
    {
       
                if (other.gameObject.tag == "Enemy" )
                {
                    Speechbubble.GetComponent<SpeechBubbleManager>().ShowRandomText() ;
                }

        
    }


}
