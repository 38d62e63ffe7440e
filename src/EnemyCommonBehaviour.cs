/*
 * Runs one enemy's combat: health, hit and death reactions, an attack loop built from coroutines,
 * and muzzle flashes with bullets. Alert sets the stopping distance for the weapon type and sends
 * the NavMeshAgent to the player. After one second, Attack sets the attack bool and waits
 * Attack_Time, then Stop_Attack clears it, waits 2.5 s and starts Attack again, so the loop runs
 * until StopAllCoroutines. FixedUpdate eases EnemyLastState_Var toward EnemyCurrentState_Var and
 * feeds it to four blend tree parameters. isDead latches death so that later hits are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyCommonBehaviour : MonoBehaviour

{
    public State EnemyType;
    public Enemy_Behavior Enemy_CurrentState;
    [HideInInspector]
    public Animator Enemy_Anim;
    [HideInInspector]
    public bool Walk_Chk;
    [HideInInspector]
    public bool Distance_Chk;
    [HideInInspector]
    public bool Alert_Chk;


    public GameObject Player;
    public GameObject Enemy_E;
    public GameObject Enemy_AlertE;
    public GameObject Hand1;
    public GameObject Hand2;
    public GameObject Knife_Bat;
    public GameObject Pistol;
    public GameObject PistolMuzzle;
    public GameObject Bullet;
    public GameObject BloodEffect;
    public GameObject Canvas;
    public GameObject[] Rifle;
    public GameObject[] Muzzles;
    public GameObject[] Enemy_Destinations;
    public Image LifeBar;
    /// <summary>
    /// Holds the most recently spawned bullet so StartFlash can set its type and name.
    /// </summary>
    private GameObject B;
    [HideInInspector]
    public string Enemy_Attack;
    public float EnemyHealth;
    [HideInInspector]
    public float Distance;
    [HideInInspector]
    public float Enemys_Distance;
    [HideInInspector]
    public float Attack_Time;
    [HideInInspector]
    public UnityEngine.NavMeshAgent EnemyNav;
    [HideInInspector]
    public float BlendValue;
    [HideInInspector]
    public float EnemyCurrentState_Var;
    [HideInInspector]
    public float EnemyLastState_Var;
    public bool First_Enemy;
    public AudioClip[] EnemySounds;
    public int Weapon_No;
    public int WalkTime,Des_No;
    /// <summary>
    /// Set once on death; Enemy_Health and Hit return early from then on.
    /// </summary>
    private bool isDead;
    // Use this for initialization
    void Start()
    {
        
        // The health bar starts full, since updateBarValue takes a fraction from 0 to 1.
        GetComponent<EnemyLocator>().updateBarValue(1);
    }
    void FixedUpdate()
    {
        // Eases only while the blend value is below 1. With t = 7.5 × 0.02 = 0.15 at a 0.02 s
        // fixed step, it goes from 0 toward 1 as 0.15, 0.2775, and so on.
        if(EnemyLastState_Var<1)
        {
          
            EnemyLastState_Var = Mathf.Lerp(EnemyLastState_Var, EnemyCurrentState_Var, 7.5f * Time.fixedDeltaTime);
            AllBlendTrees_ValueChanger(EnemyLastState_Var);
        }
    }
    public IEnumerator Attack()
    {
        Enemy_Anim.SetBool(Enemy_Attack, true);
        if(EnemyType==State.Rifle)
        {
            // Weapon_No sets the rifle animation speed, 2, 6 or 7. Other values leave the speed
            // unchanged.
            switch(Weapon_No)
            {
                case 0:
                    Enemy_Anim.speed = 2.0f;
                    break;
                case 1:
                    Enemy_Anim.speed = 6.0f;
                    break;
                case 2:
                    Enemy_Anim.speed = 7.0f;
                    break;
            }
        }
        yield return new WaitForSeconds(Attack_Time);
        // Attack and Stop_Attack start each other, which forms an endless attack cycle.
        StartCoroutine(Stop_Attack());
    }
    public IEnumerator Stop_Attack()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
        // Resetting the target to 0 lets FixedUpdate blend back from running.
        EnemyCurrentState_Var = 0;
        Enemy_Anim.speed = 1;
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(Attack());
    }

    public void Alert()
    {
        Deactivate_AllAnimationBools();
        // The agent's stopping distance and Enemys_Distance are set to the same range, and ranged
        // types stop farther away.
        switch(EnemyType)
        {
            case State.Unarmed:
                EnemyNav.stoppingDistance = 1.3f;
                Enemys_Distance = 1.3f;
                break;
            case State.Knife_Or_Rod:
                EnemyNav.stoppingDistance = 1.45f;
                Enemys_Distance = 1.45f;
                break;
            case State.Pistol:
                EnemyNav.stoppingDistance = 4.5f;
                Enemys_Distance = 4.5f;
                break;
            case State.Rifle:
                EnemyNav.stoppingDistance = 7.5f;
                Enemys_Distance = 7.5f;
                break;
        }

        Enemy_Anim.SetTrigger("Alert");
        // Once death has disabled the agent, SetDestination is skipped.
        if (EnemyNav.isActiveAndEnabled)
        {
            EnemyNav.SetDestination(Player.transform.position);
        }
        Enemy_CurrentState = Enemy_Behavior.Alert;
        if (Enemy_E != null)
        {
            Enemy_E.GetComponent<Enemy_Eyes>().enabled =false;
            Enemy_E.SetActive(false);
        }
        // The alert sound plays only the first time, because Alert_Chk is never cleared here.
        if(Alert_Chk==false)
        {
           Play_Sound(EnemySounds[7]);
           Alert_Chk = true;
        }

        // Each call starts another delayed Attack coroutine beside any that are already running.
        StartCoroutine(AttackNow());
    }
    public IEnumerator AttackNow()
    {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(Attack());
    }
    public void Run_Behind_Player()
    {
        Enemy_Anim.speed = 1;
        Deactivate_AllAnimationBools();
        // A target of 1 makes FixedUpdate blend toward the running animation. Running coroutines
        // are not stopped.
        EnemyCurrentState_Var = 1;
    }
    public void Deactivate_AllAnimationBools()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
    }
    public void Enemy_Health(float D)
    {
        if (isDead)
        {
            return;
        }
        // The hit that takes health to 0 or below runs the death.
        EnemyHealth -= D;
        if (EnemyHealth<=0)
        {
            // Stopping the attack loop first keeps Attack from setting animator bools after death.
            StopAllCoroutines();
            // Rebind resets the animator so the Death trigger is not overridden by attack or hit
            // state.
            Enemy_Anim.Rebind();
            EnemyNav.enabled =false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Enemy_Anim.SetTrigger("Death");
            // The integer Random.Range excludes its upper bound, so it picks clip 8 or 9.
            Play_Sound(EnemySounds[Random.Range(8,10)]);
            GetComponent<EnemyLocator>().updateBarValue(0);
            GetComponent<EnemyLocator>().DestroyHealthBar();
            Destroy_This();
            EnemyHealth = 0;
            isDead = true;
        }
        else
        {
            Enemy_Anim.SetTrigger("Hit");
            // Health is treated as out of 100. For example, 45 becomes 0.45, and anything above
            // 100 clamps to 1.
            float val = Mathf.Clamp(EnemyHealth / 100,0,1);            
            GetComponent<EnemyLocator>().updateBarValue(val);
        }
    }
    void Destroy_This()
    {

       // The held weapon is hidden on death, and unarmed enemies have nothing to hide.
       switch(EnemyType)
       {
            case State.Knife_Or_Rod:
                Knife_Bat.SetActive(false);
                break;
            case State.Pistol:
                Pistol.SetActive(false);
                break;
            case State.Rifle:
                Rifle[Weapon_No].SetActive(false);
                break;
       }
        // An object named PatrolOfficer destroys itself after 2.5 s. Other objects are handed to
        // Game_Controller.Enemy_Count.
        if (gameObject.name != "PatrolOfficer")
        {
            Game_Controller.Instance.Enemy_Count(gameObject);
        }
        else 
        {
            Destroy(gameObject, 2.5f);
        }
    }
    void AllBlendTrees_ValueChanger(float Val)
    {
        // The same value goes to every weapon's blend tree, whichever type this enemy is.
        Enemy_Anim.SetFloat("Unarmed", Val);
        Enemy_Anim.SetFloat("Knife", Val);
        Enemy_Anim.SetFloat("Pistol", Val);
        Enemy_Anim.SetFloat("Rifle", Val);
    }
    public void StartFlash()
    {
        switch(EnemyType)
        {
            case State.Pistol:
                PistolMuzzle.SetActive(true);
                PistolMuzzle.GetComponent<ParticleSystem>().Play();
                // The bullet spawns at the muzzle facing the same way as the enemy. The name
                // "EnemyBullet" marks it as enemy fire.
                B = Instantiate(Bullet, PistolMuzzle.transform.position, gameObject.transform.rotation);
                B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.PistolBullet;
                B.name = "EnemyBullet";
                break;
            case State.Rifle:
                 Muzzles[Weapon_No].SetActive(true);
                 Muzzles[Weapon_No].GetComponent<ParticleSystem>().Play();
                 B = Instantiate(Bullet, Muzzles[Weapon_No].transform.position, gameObject.transform.rotation);
                 B.name = "EnemyBullet"; 
                 // Weapon_No picks the bullet type. Other values leave BT as the prefab has it.
                 switch(Weapon_No)
                 {
                    case 0:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.RifleBullet;
                        break;
                    case 1:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.SMGBullet;
                        break;
                    case 2:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.MachineGunBullet;
                        break;
                }
                break;
        }
       // The shot sound plays for every enemy type, including unarmed and knife.
       Play_Sound(EnemySounds[5]);
    }
   public void EndFlash()
   {
        switch (EnemyType)
        {
            case State.Pistol:
                PistolMuzzle.GetComponent<ParticleSystem>().Stop();
                PistolMuzzle.SetActive(false);
                break;
            case State.Rifle:
                // This mirrors StartFlash and needs the same Weapon_No to stop the muzzle it
                // started.
                Muzzles[Weapon_No].GetComponent<ParticleSystem>().Stop();
                Muzzles[Weapon_No].SetActive(false);
                break;
        }
    }
    public void Hit()
    {
        if (isDead)
        {
            return;
        }
        // Clip 0, 1 or 2 is picked at random.
        Play_Sound(EnemySounds[Random.Range(0, 3)]);
        BloodEffect.GetComponent<ParticleSystem>().Play();
        // The loop is restarted so that a hit sends the enemy straight back into Attack.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }
    public void Play_Sound(AudioClip S)
    {
        // All enemy sounds pass through here and are skipped when Constants.isSoundOn is false.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }
    public enum Enemy_Behavior
    {
        Attacking,
        Running,
        Idle_Walk,
        Alert,
        Idle,
        Back,
    }
    /// <summary>
    /// Picks the weapon, which in turn sets attack range, shot behaviour and what is hidden on
    /// death.
    /// </summary>
    public enum State
    {
        Unarmed,
        Knife_Or_Rod,
        Pistol,
        Rifle

    }

}
