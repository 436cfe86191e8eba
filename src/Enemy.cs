/*
 * Drives a NavMesh enemy that charges or creeps toward the player, attacks when PlayerScan sets
 * AttackInitiate, is knocked back by the player's Damage hitbox, and leaves a corpse on death.
 * Update runs the behaviour while Death is false, and FixedUpdate moves the enemy along a
 * knockback path while the agent is stopped. Two life counters exist: health, lowered by AddHp,
 * and HP, lowered by hitbox hits; either reaching zero sets Death. Once Death is set, Update
 * detaches the Corpse child, enables its collider and destroys Self.
 */
using UnityEngine;
using UnityEngine.AI;
public class Enemy : MonoBehaviour
{


    public Vector3 targetPos;
    public Vector3 targetdir;

    [Header("Stats")]
    public int health;
    public float startSpeed;
    public bool Death;
    public float maxSpeed;
    public float curSpeed;
    public float AttackDuration;
    public float curAttackDuration;

    public float slowSpeed;
    public float knockBackSpeed = 5f;
    /// <summary>
    /// Distance to targetPos below which a knockback counts as finished.
    /// </summary>
    private float epsilon = .5f;

    [Header("Behaviour")]
    public bool RightLook;
    public bool charge;
    public bool AttackInitiate;
    public bool Attack;
    public bool Stopped;

    [Header("Components")]
    public Transform PlayerPosition;
    public GameObject Self;
    public GameObject Corpse;
    public BoxCollider CorpseCollider;
    public NavMeshAgent agent;
    public GameObject AttackBox;
    public Vector3 Knockback;
    public int HP;
    public float InvincibilityFrames;
    public float curFrames;

    public Vector3 PlayerDist;
    public float dist;
    public bool SlowApproach;
    public bool SlowStyle;

    public GameObject Visuals;
    public SpriteRenderer Sprites;
    public Animator Anim;
    // Start is called before the first frame update
    void Start()
    {
        // Cached so the collider can be switched on when the corpse is detached at death.
        CorpseCollider = Corpse.GetComponent<BoxCollider>();
        Sprites = Visuals.GetComponent<SpriteRenderer>();
        Anim = Visuals.GetComponent<Animator>();



        Knockback = new Vector3(10, 0, 0);
        Death = false;


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Damage"))
        {
            // curFrames is the remaining invincibility time in seconds, counted down in Update;
            // hits while it is positive are ignored.
            if (curFrames <= 0)
            {
                // The collider tagged Damage is the player's hitbox, a child of the player; the
                // PlayerController's R flag sets the push direction.
                var dir = other.gameObject.GetComponentInParent<PlayerController>().R ? 1 : -1;
                HP--;
                curFrames = InvincibilityFrames;
                // Example: Knockback (10, 0, 0) with the player's R set puts targetPos 10 units to
                // the right; the agent is stopped so FixedUpdate can move the enemy itself.
                targetPos = transform.position + Knockback * dir;
                targetdir = targetPos - transform.position;
                targetdir.Normalize();
                agent.isStopped =true;
            }
        }
    }

    void FixedUpdate()
    {
        if (!Death) {
            // A zero targetPos means no knockback in progress; OnTriggerEnter sets it and this
            // block resets it when done.
            if (targetPos != default(Vector3))
            {

                var d = Vector3.Distance(transform.position, targetPos);
                // The step is proportional to the remaining distance, so the push slows as it
                // nears the target: at d = 10, knockBackSpeed 5 and a 0.02 s step the enemy moves
                // 1 unit.
                transform.position += targetdir * (d * Time.deltaTime * knockBackSpeed);

                // Within epsilon (0.5 units) the agent resumes pathing and the knockback ends.
                if (d < epsilon)
                {
                    agent.isStopped = false;
                    targetPos = default(Vector3);
                }
            }
        }

        

        

    }

    // Update is called once per frame
    void Update()
    {
        // The Dying trigger is set only on the frame Death first becomes true here; the Death
        // block at the end of this same call then runs.
        if (health <= 0) {
            print("DEAD");
            if (!Death)
            {
                Anim.SetTrigger("Dying");
            }
            Death = true;
        }

        if (!Death)
        {
            if (curFrames >= 0)
            {
                curFrames -= Time.deltaTime;
            }
            
            if (HP <= 0)
            {
                Death = true;
            }

            // SlowStyle enemies switch by distance: within 15 units they creep toward the player
            // at slowSpeed, beyond it they charge.
            if (SlowStyle) {
                dist = Vector3.Distance(PlayerPosition.transform.position, Self.transform.position);

                if (dist < 15) {
                    charge = false;
                    SlowApproach = true;
                }
                else {
                    charge = true;
                    SlowApproach = false;
                }
            }

            // Without SlowApproach, an enemy that is neither charging nor attacking falls back to
            // charging.
            if (!charge && !Attack ) {
                if (SlowApproach) {
                    agent.Resume();
                    agent.destination = PlayerPosition.transform.position;
                    agent.speed = slowSpeed;
                }
                else {
                    charge = true;
                }
                    
            }

            // AttackInitiate is a one-shot request from PlayerScan; it starts an attack lasting
            // AttackDuration seconds.
            if (AttackInitiate)
            {
                curAttackDuration = AttackDuration;
                Attack = true;
                AttackInitiate = false;

            }
            // While attacking, the agent is halted and the attack box is enabled; which animator
            // bool is set depends on RightLook.
            if (Attack)
            {
                agent.Stop();
                AttackBox.SetActive(true);
                charge = false;
                Anim.SetBool("Run", false);
                if (RightLook)
                {
                Anim.SetBool("FightR", true);
                    Anim.SetBool("Attack", false);
                }
                else
                {
                Anim.SetBool("Attack", true);
                    Anim.SetBool("FightR", false);
                }
                if (curAttackDuration > 0)
                {
                    curAttackDuration -= Time.deltaTime;
                }
                else
                {
                    Attack = false;
                }

            }
            else
            {
                AttackBox.SetActive(false);
                Anim.SetBool("FightR", false);
                Anim.SetBool("Attack", false);
            }

            // Facing is recomputed every frame from the player's x, but the sprite flip below is
            // frozen during an attack.
            if (PlayerPosition.position.x < Self.transform.position.x)
            {
                RightLook = false;
            }
            else
            {
                RightLook = true;
            }

            if (!Attack)
            {
                if (RightLook)
                {
                    Sprites.flipX = true;
                }
                else
                {
                    Sprites.flipX = false;
                }
            }

            if (charge)
            {
                Anim.SetBool("Run", true);
                // Stopped records that charging was interrupted; on resuming, a speed above half
                // of maxSpeed is cut to half (6 becomes 3), then rises by one unit per second
                // until maxSpeed.
                if (Stopped)
                {
                    if (curSpeed >= maxSpeed/2)
                    {
                        curSpeed = maxSpeed/2;
                    }
                    agent.Resume();
                    Stopped = false;
                }
                agent.destination = PlayerPosition.position;
                
                if (curSpeed < maxSpeed)
                {
                    curSpeed += Time.deltaTime;
                    agent.speed = curSpeed;
                }
            }
            else
            {
                Stopped = true;
            }

        }

        // Unparenting the corpse keeps it in the scene when Self is destroyed, and its collider is
        // enabled first.
        if (Death)
        {
            Corpse.transform.parent = null;
            CorpseCollider.enabled = true;
        
            Destroy(Self);
        }


    }

    /// <summary>
    /// Adds h to health; the player's Fire1 calls it with -1. A change that leaves health above
    /// zero pushes the enemy 10 units straight away from the PlayerController in world space.
    /// </summary>
    public void AddHp(int h)
    {
        health += h;

        if (health <= 0)
        {
            print("DEAD");
            if (!Death)
            {
                Anim.SetTrigger("Dying");
            }
            Death = true;
            return;
        }
        else {
            transform.Translate( (transform.position - FindObjectOfType<PlayerController>().transform.position).normalized * 10, Space.World);
        }
    }
}
