using UnityEngine;

/// <summary>
/// Health, damage intake, corpse carrying and blood trail for the player.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    public GameObject corpseDetect;
    public bool holdingCorpse = false;
    public int CorpseNumber;
    public GameObject[] Corpse;
    public GameObject DropCorpse;
    public int health = 100;
    private BloodSplatterManager bloodManager;
    private Vector3 lastBloodPos;
    public float minDistanceBetweenBloodSplatterPoints = 10f;

    public Transform Playerposition;

    public int DMG;
    public bool invincible;
    public float invincibilityFrames;
    public float invincibilityTimer;
    public bool Death;
    public PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        bloodManager = GetComponent<BloodSplatterManager>();
        holdingCorpse = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!holdingCorpse)
            {
                corpseDetect.SetActive(true);
            }
            else
            {
                // CorpseNumber indexes Corpse[], so every TypeNumber must be a valid index in that
                // array.
                DropCorpse = Instantiate(Corpse[CorpseNumber]);
                DropCorpse.transform.position = Playerposition.position;
                playerController.Corpse = false;
                holdingCorpse = false;
                playerController.Anim.SetTrigger("DropCorpse");
                playerController.Anim.SetBool("Corpse", false);
            }
        }

        if (holdingCorpse)
        {
            // While a corpse is carried, a splatter is placed at the first frame and then each
            // time the player moves more than minDistanceBetweenBloodSplatterPoints away from the
            // last one.
            if ((lastBloodPos == default(Vector3))
                || Vector3.Distance(lastBloodPos, transform.position) > minDistanceBetweenBloodSplatterPoints)
            {
                bloodManager.SpawnNewBloodSplatter(transform.position);
                lastBloodPos = transform.position;
            }
        }

        // Damage written by PlayerDamage is applied once, followed by invincibilityFrames seconds
        // of invincibility, which runs out whether or not more damage is pending. Pending DMG that
        // arrives during that time stays until the timer runs out and is applied on a later frame.
        if (DMG > 0 || invincible) {
            if (!invincible) {
                PlayerHit(DMG);
                DMG = 0;
                invincibilityTimer = invincibilityFrames;
                invincible = true;

            }
            else if(invincibilityTimer>0)
            {
                invincibilityTimer -= Time.deltaTime;
            }
            else {
                invincible = false;
            }
        }

        if (health <= 0) {
            playerController.Death = true;
        }

    }
    public void PlayerHit(int damage)
    {
        health -= damage;
    }

    public void CorpsePickup()
    {
        holdingCorpse = true;
        playerController.Anim.SetTrigger("TakeCorpse");
    }

    public void CorpseDrop()
    {
        holdingCorpse = false;
        playerController.Anim.SetTrigger("DropCorpse");
    }
}
