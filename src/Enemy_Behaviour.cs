/*
 * Drives one enemy. Start sets it up as a patroller or a standing guard, and sets its health and
 * the attack timing and animator pose for its weapon. Update has two parts: while the enemy is
 * calm, nearness to the player triggers an attack; while it is in a combat state, it chases and
 * faces the player and switches between attacking and running. Hits from colliders tagged "Finish"
 * cost health and halt the agent for half a second. Enemy_CurrentState and the NavMeshAgent speed
 * are the shared state that Update and the coroutines read and overwrite.
 */
using UnityEngine;
using System.Collections;
using System;

public class Enemy_Behaviour : EnemyCommonBehaviour
{
    /// <summary>
    /// StartState only decides whether Start begins a patrol through Enemy_Destinations or leaves
    /// the agent at speed 0.
    /// </summary>
    public enum Enemy_StartState
    {
        Idle = 0,
        Walk2D = 1
    }
    public Enemy_StartState StartState;
    /// <summary>
    /// While true, Update pushes the enemy backward at 1 unit per second and Enemy_Run does
    /// nothing; MoveBack clears it after 0.5 s.
    /// </summary>
    public bool Back;
    /// <summary>
    /// Set false when a hit lands and set true again by Return_Collision 0.5 s later.
    /// </summary>
    public bool Col_Check;
    public Sprite Map_Marker;
    public GameObject BulletHit;

    // Use this for initialization
    void Start()
    {
        Enemy_Anim = gameObject.GetComponent<Animator>();
        Player = GameObject.Find("Player");
        EnemyNav = gameObject.GetComponent<NavMeshAgent>();
        if (StartState == Enemy_StartState.Walk2D)
        {
            Des_No = 0;
            Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
        }
        else
        {
            EnemyNav.speed = 0f;
            // Attacking, the enum's default, would read as an alerted guard.
            Enemy_CurrentState = Enemy_Behavior.Idle;
        }
        EnemyHealth = 100f;
        Col_Check = true;
        // Each weapon gets its own blend value (0, 0.25, 0.5 or 0.75) for the animator's "Blend"
        // parameter; Rifle uses Weapon_No as an index into Rifle. An EnemyType with no case leaves
        // Attack_Time and Enemy_Attack as they were.
        switch (EnemyType)
        {
            case State.Unarmed:
                Attack_Time = 1.25f;
                Enemy_Attack = "Punch";
                Enemy_Anim.SetFloat("Blend", 0f);
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.SetActive(true);
                Attack_Time = 1f;
                Enemy_Attack = "BatAttack";
                Enemy_Anim.SetFloat("Blend", 0.25f);
                break;
            case State.Pistol:
                Pistol.SetActive(true);
                Attack_Time = 1.75f;
                Enemy_Attack = "PistolFire";
                Enemy_Anim.SetFloat("Blend", 0.5f);
                break;
            case State.Rifle:
                Rifle[Weapon_No].SetActive(true);
                Attack_Time = 1.75f;
                Enemy_Attack = "RifleFire";
                Enemy_Anim.SetFloat("Blend", 0.75f);
                break;
        }
        if (this.gameObject.name == "PatrolOfficer")
            this.gameObject.GetComponent<MapMarker>().markerSprite = Map_Marker;
    }
    /// <summary>
    /// Calls Alert after a 0.25 s delay.
    /// </summary>
    IEnumerator Alert_Me()
    {
        yield return new WaitForSeconds(0.25f);
        Alert();
    }
    // Update is called once per frame
    void Update()
    {
        if (Player.gameObject != null)
        {
            // These proximity checks run only while the enemy is not already Alert, Running, Back
            // or Attacking; once it is, only the chase block below acts.
            if (!First_Enemy && Enemy_CurrentState != Enemy_Behavior.Alert && Enemy_CurrentState != Enemy_Behavior.Running && Enemy_CurrentState != Enemy_Behavior.Back && Enemy_CurrentState != Enemy_Behavior.Attacking)
            {
                if (Vector3.Distance(gameObject.transform.position, Player.transform.position) < 3.5f)
                {
                    Alert();
                    // Stopping after Alert also cancels its delayed AttackNow, so one attack cycle runs.
                    StopAllCoroutines();
                    EnemyAttack();
                    EnemyCurrentState_Var = 0f;
                    Enemy_CurrentState = Enemy_Behavior.Alert;
                }
                // When Enemy_E is null, a second trigger fires within 2.5 units if the player's
                // val is above 0.15.
                if (Enemy_E == null)
                    if (Vector3.Distance(gameObject.transform.position, Player.transform.position) < 2.5f && Player.GetComponent<Player_Controller>().val > 0.15f)
                    {
                        Alert();
                        StopAllCoroutines();
                        EnemyAttack();
                        EnemyCurrentState_Var = 0f;
                        Enemy_CurrentState = Enemy_Behavior.Alert;
                    }

                // A patroller walks at speed 2 with animation value 0.5 while it is more than 0.1
                // from its waypoint. On arrival it switches from Idle_Walk to Idle, so
                // StayIdle_Turn starts once and not on every frame.
                if (StartState == Enemy_StartState.Walk2D)
                {
                    if (EnemyNav.isActiveAndEnabled && EnemyNav.remainingDistance > 0.1f)
                    {
                        EnemyNav.speed = 2f;
                        EnemyCurrentState_Var = 0.5f;
                    }
                    else
                    {
                        if (Enemy_CurrentState == Enemy_Behavior.Idle_Walk)
                        {
                            StartCoroutine(StayIdle_Turn());
                            Walk_Chk = false;
                            Enemy_CurrentState = Enemy_Behavior.Idle;
                        }
                    }
                }
            }
            if (EnemyNav.isActiveAndEnabled)
            {
                if (Enemy_CurrentState == Enemy_Behavior.Alert || Enemy_CurrentState == Enemy_Behavior.Running || Enemy_CurrentState == Enemy_Behavior.Back || Enemy_CurrentState == Enemy_Behavior.Attacking)
                {
                    EnemyNav.SetDestination(Player.transform.position);
                    // The player's position is flattened to the enemy's own height, so the enemy
                    // only turns about the vertical axis and never tilts.
                    Vector3 flatTarget = new Vector3(Player.transform.position.x, this.transform.position.y, Player.transform.position.z);
					gameObject.transform.LookAt (flatTarget);
                    Vector3 targetDirection = flatTarget - this.transform.position;
					targetDirection.y = 0;
					Quaternion rotation = Quaternion.LookRotation(targetDirection, Vector3.up);
					// The turn rate scales with frame time; at 60 fps each frame closes about a
					// third of the remaining angle.
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation,Time.deltaTime * 20f);

                    // Distance_Chk makes each switch happen only once. Inside Enemys_Distance it
                    // attacks once and clears the flag; beyond it, it calls Enemy_Run and EndFlash
                    // once and sets the flag. So a player stepping out and back in causes one run
                    // followed by one attack.
                    if (EnemyNav.remainingDistance < Enemys_Distance)
                    {
                        if (Distance_Chk)
                        {
                            EnemyAttack();
                            Distance_Chk = false;
                        }
                    }
                    else
                    {
                        if (!Distance_Chk)
                        {
                            Enemy_Run();
                            EndFlash();
                            Distance_Chk = true;
                        }
                    }
                }
            }

            // This runs every frame, so while Running the speed is held at 3 whatever else set it.
            if (Enemy_CurrentState == Enemy_Behavior.Running)
                EnemyNav.speed = 3f;

            if (Back)
                gameObject.transform.Translate(Vector3.back * 1f * Time.deltaTime);
        }
    }
    /// <summary>
    /// Clears the animator bools before entering Attacking and starting the Attack coroutine.
    /// </summary>
    void EnemyAttack()
    {
        Deactivate_AllAnimationBools();
        Enemy_CurrentState = Enemy_Behavior.Attacking;
        StartCoroutine(Attack());
    }
    void Enemy_Run()
    {
        if (!Back)
        {
            StopAllCoroutines();
            Run_Behind_Player();
            Enemy_CurrentState = Enemy_Behavior.Running;
        }
    }

    /// <summary>
    /// Enables the melee hitboxes and plays that weapon's swing sound (EnemySounds 3 or 4). Pistol
    /// and Rifle have no case, so nothing changes for them; Weapon_Disactive mirrors this.
    /// </summary>
    public void Weapon_Active()
    {
        switch (EnemyType)
        {
            case State.Unarmed:
                Hand1.GetComponent<BoxCollider>().enabled = true;
                Hand2.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(EnemySounds[3]);
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(EnemySounds[4]);
                break;
        }
    }
    public void Weapon_Disactive()
    {
        switch (EnemyType)
        {
            case State.Unarmed:
                Hand1.GetComponent<BoxCollider>().enabled = false;
                Hand2.GetComponent<BoxCollider>().enabled = false;
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // The first contact point is where the bullet-hit effect spawns.
        ContactPoint contact = collision.contacts[0];
            
            print(collision.gameObject.transform.root + "===ANd=== " + collision.gameObject.tag);
            // Only colliders tagged "Finish" do damage. Random.Range with ints excludes its
            // maximum, so "PBullet" deals 5–9 and any other tagged collider deals 5–7. A bullet
            // also spawns an effect that is removed after 1 s, and the bullet itself is destroyed.
            if (collision.gameObject.tag == "Finish")
            {
                print(collision.gameObject.name + " >>>>>>>>>>>>>On Enemey");
                if (collision.gameObject.name == "PBullet")
                {
                    Enemy_Health(UnityEngine.Random.Range(5, 10));
                    GameObject Blt = Instantiate(BulletHit, contact.point, Quaternion.identity);
                    Destroy(Blt, 1);
                    Destroy(collision.gameObject);
                }
                else
                {
                    Enemy_Health(UnityEngine.Random.Range(5, 8));
                }
                // Stop pending coroutines before Hit restarts the attack and before Return_Collision
                // starts; otherwise the attack or the recovery would be cancelled.
                StopAllCoroutines();
                Hit();
                // The agent stays frozen until Return_Collision restores speed 3 after 0.5 s.
                EnemyNav.speed = 0;
                StartCoroutine(Return_Collision());
                Col_Check = false;
            }
    }

    IEnumerator Return_Collision()
    {
        yield return new WaitForSeconds(0.5f);
        EnemyNav.speed = 3f;
        Col_Check = true;
    }
    IEnumerator MoveBack()
    {
        yield return new WaitForSeconds(0.5f);
        Back = false;
    }

    IEnumerator StayIdle_Turn()
    {
        EnemyNav.speed = 0f;
        EnemyCurrentState_Var = 0f;

        yield return new WaitForSeconds(3f);
        // Waypoints cycle with wrap-around after a 3 s pause; with three destinations Des_No goes
        // 0→1→2→0. Setting Idle_Walk at the end lets Update's patrol branch move the enemy again.
        if (Des_No != Enemy_Destinations.Length - 1)
        {
            Des_No++;
            EnemyNav.SetDestination(Enemy_Destinations[Des_No].transform.position);
        }
        else
        {
            Des_No = 0;
            EnemyNav.SetDestination(Enemy_Destinations[0].transform.position);
        }
        Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
    }
}
