/*
 * Decides when its owning Enemy attacks. Entering the trigger marks the player as in range;
 * leaving it, or being over 10 units away, cancels and sends the enemy back to charging. While in
 * range it sets enemy.AttackInitiate at most once every AttackResetTime seconds.
 */
using UnityEngine;

public class PlayerScan : MonoBehaviour
{
    public GameObject Owner;
    public Enemy enemy;
    public bool AttackRange;
    public bool Attack;
    public float AttackResetTime;
    public float currentAttackReset;
    public float dist;
    public Transform PlayerC;
    // Start is called before the first frame update
    void Start()
    {
        // PlayerPosition must already be set on the owner's Enemy; EnemySpawner assigns it right
        // after Instantiate, before Start runs.
        enemy = Owner.GetComponent<Enemy>();
        PlayerC = enemy.PlayerPosition;

    }

    public void OnTriggerEnter(Collider other)
    {
                
        if (other.CompareTag("Player"))
        {
            if (!AttackRange) {
                AttackRange = true;
            }
           
        }

    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AttackRange = false;
            Attack = false;
            enemy.charge = true;
        }

    }
    // Update is called once per frame
    void Update()
    {
        dist = Vector3.Distance(Owner.transform.position, PlayerC.position);
        if (dist > 10)
        {
            AttackRange = false;
            Attack = false;
            enemy.charge = true;
        }

        // The cooldown counts down only when no attack is pending; with AttackResetTime 2, the
        // next AttackInitiate comes about 2 seconds after the last.
        if( currentAttackReset> 0 && !Attack )
        {
            currentAttackReset -= Time.deltaTime;
        }

        if (AttackRange)
        {
            if (currentAttackReset <= 0)
            {
                Attack = true;
            }
            if (Attack)
            {
                enemy.AttackInitiate = true;
                currentAttackReset = AttackResetTime;
                Attack = false;
            }
        }
        else
        {
            // Out of range the cooldown is reset, so re-entering range triggers an attack on the
            // first frame.
            currentAttackReset = 0;
            Attack = false;
        }
    }
}
