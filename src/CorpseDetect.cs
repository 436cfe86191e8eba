/*
 * Handles corpse pickup and the drop into the bin. Corpse holds a type number and starts its death
 * animation at Start when dead is set. CorpseDetect's trigger destroys a touched Corpse-tagged
 * object, stores its type in PlayerCharacter, flags PlayerController.Corpse, and disables Self;
 * PlayerCharacter turns corpseDetect back on when E is pressed with empty hands.
 */
using UnityEngine;

public class Corpse: MonoBehaviour
{
    public Animator Anim;
    public int TypeNumber;
    public bool dead;

    public void Start()
    {
        if (dead) {
            Anim.SetBool("Death", true);
        }
    }
}

public class CorpseDetect : MonoBehaviour
{
    public GameObject PlayerC;
    public PlayerCharacter playerCharacter;
    public PlayerController playerController;

    public GameObject curCorpse;
    public bool Check;
    public GameObject Self;

    public Corpse corpse;

    public int CorpseNumber;
    // Start is called before the first frame update
    public void Start()
    {
        playerCharacter = PlayerC.GetComponent<PlayerCharacter>();
        playerController = PlayerC.GetComponent<PlayerController>();
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.CompareTag("Corpse"))
        {
            curCorpse = other.gameObject;

            corpse = curCorpse.GetComponent<Corpse>();

            // TypeNumber is read before Destroy; PlayerCharacter later uses it as the index into
            // its Corpse prefab array when the corpse is dropped.
            CorpseNumber = corpse.TypeNumber;
            

            Destroy(curCorpse);
            playerCharacter.holdingCorpse = true;
            playerCharacter.CorpseNumber = CorpseNumber;
            playerController.Corpse = true;
            Self.SetActive(false);
        }
        // Touching the BioMüll-tagged object clears the held corpse and its type number and sets
        // DropMode on the controller.
        if (other.CompareTag("BioMüll")) {
            playerCharacter.holdingCorpse = false;
            playerController.DropMode = true;
            playerCharacter.CorpseNumber = 0;
        }
    }
}
