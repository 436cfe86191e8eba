/*
 * Reads keyboard and mouse input each frame to move the player, face left or right, water, mop and
 * attack, keeping the Animator's flags in step. W/S/A/D movement is blocked while Attack or Death
 * is set, and replaced by the watering pose while Q is held. Fire1 takes one health from every
 * Enemy within 10 units through AddHp and starts an attack unless one is active or the mop is out;
 * holding Fire2 brings out the mop. Animations.SetAttacking clears Attack again and turns on the
 * hitbox that Enemy reacts to.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject MopObject;

    [Header("Player Movement: Basic")]
    public bool Death;
    public GameObject PlayerC;
    public float movementSpeed = 2.5f;
    /// <summary>
    /// R and L record the last horizontal facing, and Enemy reads R to pick its knockback
    /// direction; O and U record the last vertical direction.
    /// </summary>
    public bool R = false;
    public bool L = false;
    public bool O = false;
    public bool U = false;
    public bool DropMode = false;

    [Header("Player Movement: Extended")]
    public bool Mop;
    public bool Corpse;

    [Header("Player Movement: Attack")]
    public bool Attack;
    public float AttackCooldown;
    public float curAttackCooldown;
    public GameObject AttackIndicator;
    public Animations AnimScript;

    /// <summary>
    /// The Y bounds are compared against z, because vertical input moves the player along z.
    /// </summary>
    public float MaxX;
    public float MaxY;
    public float MinX;
    public float MinY;

    public Animator Anim;
    public SpriteRenderer Sprites;

    public bool Punch2;
    public bool Punch3;

    public bool Watering;
    public GameObject Water;

    RaycastHit RayHit;

    // Update is called once per frame
    void Update()
    {
        if (Death)
        {
            Anim.SetBool("Death", true);
        }

        // TakeCorpse is set again on every frame while Corpse is true; CorpseDetect sets Corpse on
        // pickup and PlayerCharacter clears it on drop.
        if (Corpse)
        {
            Anim.SetTrigger("TakeCorpse");
        }
        else
        {
            Anim.SetBool("Corpse", false);
        }

        if (!Attack && !Death)
        {
            if (!Watering)
            {
                Anim.SetBool("Water", false);
                if (Input.GetKey(KeyCode.W))
                {
                    // The bound is checked before the step, so the player can pass MaxY by up to
                    // one frame's movement.
                    if (PlayerC.transform.position.z <= MaxY)
                    {
                        transform.Translate(0.0f, 0.0f, Time.deltaTime * movementSpeed);
                    }

                    O = true;
                    U = false;
                    Anim.SetBool("Run", true);
                    Anim.SetBool("Idle", false);
                }
                else if (Input.GetKey(KeyCode.S))
                {
                    if (PlayerC.transform.position.z >= MinY)
                    {
                        transform.Translate(0.0f, 0.0f, Time.deltaTime * -1 * movementSpeed);
                    }
                    Anim.SetBool("Run", true);
                    Anim.SetBool("Idle", false);
                    U = true;
                    O = false;
                }
                if (Input.GetKey(KeyCode.A))
                {
                    if (PlayerC.transform.position.x >= MinX)
                    {
                        transform.Translate(-Time.deltaTime * movementSpeed, 0.0f, 0.0f);
                    }
                    Anim.SetBool("Run", true);
                    Anim.SetBool("Idle", false);
                    // The x scale is negated only on the first frame of a new direction; L and R
                    // keep it from flipping again every frame.
                    if (L == false)
                    {
                        PlayerC.transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                        L = true;
                    }
                    R = false;
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    if (PlayerC.transform.position.x <= MaxX)
                    {
                        transform.Translate(Time.deltaTime * movementSpeed, 0.0f, 0.0f);
                    }
                    Anim.SetBool("Run", true);
                    Anim.SetBool("Idle", false);
                    if (R == false)
                    {
                        PlayerC.transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                        R = true;
                    }
                    L = false;
                }
            }
            else
            {
                // Watering is updated below from Q, so the watering pose starts one frame after Q
                // is first held.
                Water.SetActive(true);
                Anim.SetBool("Water", true);
                Anim.SetBool("Run", false);
                Anim.SetBool("Idle", false);
                Anim.SetBool("Clean", false);
            }
        }
        if (Input.GetKey(KeyCode.Q))
        {
            Watering = true;
        }
        else
        {
            Watering = false;
            Water.SetActive(false);
        }

        // With no key and no Fire1 held, Run is cleared, and Idle is set once any direction has
        // been pressed.
        if (!Input.anyKey && !Input.GetButton("Fire1"))
        {
            if (O == true || R == true || L == true || U == true)
            {
                Anim.SetBool("Idle", true);
            }
            Anim.SetBool("Run", false);
        }



        if (!Watering)
        {
            if (Input.GetButtonDown("Fire1"))
            {

                // Fire1 damage is decided by distance: each enemy within 10 units loses one health
                // through AddHp.
                var enemies = FindObjectsOfType<Enemy>();

                foreach (var e in enemies)
                {
                    print((e.transform.position - transform.position).magnitude);

                    if ((e.transform.position - transform.position).magnitude < 10) {
                        e.AddHp(-1);
                    }
                    
                }


                Physics.BoxCast(transform.position, new Vector3(1, 1, 1), transform.forward, out RayHit, transform.rotation, 1);

                // A new attack needs Attack false and the mop put away.
                if (!Attack && !Mop)
                {
                    Attack = true;
                    curAttackCooldown = AttackCooldown;
                }
            }
            else if (Input.GetButton("Fire2"))
            {
                // Holding Fire2 sets Mop, but only while no attack is active.
                if (!Attack)
                {
                    Mop = true;
                }
                else
                {
                    Mop = false;
                }
            }
            else
            {
                Mop = false;
            }
        }
       
        if (Mop)
        {
            
            Anim.SetBool("Clean", true);
            MopObject.SetActive(true);
        }
        else
        {
            Anim.SetBool("Clean", false);
            MopObject.SetActive(false);
        }

        // Punch2 is set on every Fire1 press, even while watering or attacking;
        // Animations.OffPunch3 clears the Punch2 and Punch3 flags.
        if (Input.GetButtonDown("Fire1")) {
            Anim.SetTrigger("Punch2");
            Punch2 = true;
        }

    }

}
