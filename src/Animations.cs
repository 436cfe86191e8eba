using UnityEngine;
/// <summary>
/// Receives animation event calls that switch punches, the hitbox and effects on the player.
/// </summary>
public class Animations : MonoBehaviour
{

    public Animator Anim;
    public GameObject PlayerC;
    public PlayerController playerController;

    public Transform puffpos;
    public GameObject Puff;

    public ParticleSystem particles;

    public GameObject hitBox;

    public bool Punch3;

    private int hitboxTimer = 0;

    RaycastHit RayHit;


    /// <summary>
    /// Clears the controller's combo flags so the next punch starts a new combo.
    /// </summary>
    public void OffPunch3()
    {
        playerController.Punch2 = false;
        playerController.Punch3 = false;
    }

    /// <summary>
    /// With Punch3 set, the chain goes back to the Punch2 trigger; otherwise it moves on to Punch3.
    /// </summary>
    public void ThirdPunch()
    {
        if (Punch3)
        {
            Anim.SetBool("Punch1", false);
            Anim.SetTrigger("Punch2");
        }
        else
        {
            Anim.SetTrigger("Punch3");
        }

    }

    public void EndPunch()
    {
        Anim.SetBool("Punch1", false);
        Anim.ResetTrigger("Punch2");
        Anim.ResetTrigger("Punch3");
    }
    /// <summary>
    /// 0 marks the start of the swing: movement is locked and the hitbox is off. 1 marks the end:
    /// movement is free again and the hitbox is on for a few physics steps, as after ActivateHitbox.
    /// </summary>
    public void SetAttacking(int i)
    {
        if (i == 0)
        {
            playerController.Attack = true;
            DeactivateHitbox();
        }
        if (i == 1)
        {
            playerController.Attack = false;
            ActivateHitbox();
        }
    }

    public void DeactivateHitbox()
    {
        hitBox.SetActive(false);
    }

    /// <summary>
    /// The timer is reset so FixedUpdate leaves the hitbox on for only a few physics steps.
    /// </summary>
    public void ActivateHitbox() {
        hitBox.SetActive(true);
        hitboxTimer = 0;
    }


    public void DoPuff() {
        GameObject puff = Instantiate(Puff);
        puff.transform.position = puffpos.transform.position;

    }

    public void Water() {
        particles.Play();
    }

    void FixedUpdate()
    {
        // Counts physics steps. A hitbox is turned off on the third step after ActivateHitbox.
        hitboxTimer++;

        if(hitBox.activeSelf && hitboxTimer > 2) {
            DeactivateHitbox();
        }
    }

    public void CastHitBox() {
    }

}
