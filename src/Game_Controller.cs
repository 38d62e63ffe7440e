/*
 * Drives one level of the game. Start picks the level from saved progress, places the player and
 * spawns an enemy at each configured position with its weapon type, route and alert flag. Update
 * runs the damage flash, the distance readout and the countdown; it alerts every enemy once when
 * under 20 seconds remain and starts the game over action when time runs out. Enemy_Count and
 * Damage are called as enemies die and the player is hit: dead enemies drop weapons, cash or the
 * final key, and reaching zero health ends the run. The remaining methods handle the complete,
 * pause and fail panels, continuing by paying 500 cash or watching an ad, and scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Set by the first controller that starts; later copies leave it unchanged.
    /// </summary>
    static public Game_Controller Instance;
    public int LevelNo = 0;
    public GameObject Player;

    /// <summary>
    /// Per-level setup edited in the Inspector. E_Pos is read with the same index as EnemyPostions,
    /// so it needs at least as many entries, and the first E_NotAlert spawned enemies are flagged
    /// First_Enemy. Timer is the level's starting time in seconds.
    /// </summary>
    [System.Serializable]
    public class Level_Design
    {
        public string Level_name;
        public int E_NotAlert = 0;
        public GameObject PlayerStartPosition;
        public GameObject[] EnemyPostions;
        public GameObject[] CCTVS;
        public Enemy_Move_Points[] E_Pos;
        public float Timer;
    }

    /// <summary>
    /// Route and weapon for one spawned enemy. AttackType must be Unarmed, Knife, Pistol or Rifle
    /// to change the enemy type, and Move_Pos is used only when Walk is set.
    /// </summary>
    [System.Serializable]
    public class Enemy_Move_Points
    {
        public enum AT : int {Unarmed = 0, Knife = 1, Pistol = 2, Rifle = 3 }
        public GameObject[] Move_Pos;
        public bool Walk = false;
        public string AttackType;
    }

    public Level_Design[] Levels;
    public GameObject[] Drop_Objs, P_Cruiser, ContinueBtns;
    public Text[] GameUI_Texts;
    public Text Acc, T, GO_Msg, T_E, Cash_Txt, Msg_Txt;
    private float TotalTime;
    private bool Time_Chk = false, Alarm_Chk = false;
    public GameObject Enemy, Lvl_Completed, Lvl_Failed, Lvl_Paused, Gameplay_Panel, Cam, Pk_Msg, Medkit, indicat, WC_Btn, Cash_Msg;
    private int EnemyKilled = 0;
    public GameObject[] All_Enemies;
    public Image Xp_Img;
    public AudioClip GamePlayMusic, Alarm;
    public Image HealthBar;
    public float HealthValue = 100;
    public Text distanceOfNextEnemyTxt;
    Indicator indicatorRef;
    private float timeOfEffect = 1.5f;
    bool isDead;
    public AudioClip[] PlayerDeathSounds;
    public GameObject ActionOfTheGame;

    public CanvasGroup DamageEffect;
    bool isHitted;
    float timeCountDown;

    public GameObject LoadingObj;
    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        Player = GameObject.Find("Player");
        LoadingObj.SetActive(false);
		// Mission 2 levels follow the 15 levels of mission 1 in Levels: saved level 3 gives index
		// 17 in mission 2 and index 2 in mission 1.
		if(MissionSelectionUI.instance.Mission_No == 2){
			LevelNo = PlayerPrefs.GetInt("Level") - 1 + 15;
		}
		else{
			LevelNo = PlayerPrefs.GetInt("Level") - 1;
		}
        GameUI_Texts[1].text = (LevelNo + 1).ToString();
        indicatorRef = indicat.GetComponent<Indicator>();

        Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
        TotalTime = Levels[LevelNo].Timer;
        // The target count shown is the number of spawn positions, which Enemy_Count also uses to
        // spot the last kill.
        T_E.text = Levels[LevelNo].EnemyPostions.Length.ToString();

        for (int i = 0; i <= Levels[LevelNo].EnemyPostions.Length - 1; i++)
        {
            GameObject Enemy_Instance = Instantiate(Enemy, Levels[LevelNo].EnemyPostions[i].transform.position, Quaternion.identity);

            Enemy_Instance.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);
            // Any other AttackType string leaves the prefab's EnemyType unchanged.
            switch (Levels[LevelNo].E_Pos[i].AttackType)
            {
                case ("Unarmed"):
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
                    break;
                case ("Knife"):
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
                    break;
                case ("Pistol"):
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
                    break;
                case ("Rifle"):
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Rifle;
                    break;
            }

            if (Levels[LevelNo].E_Pos[i].Walk == false)
            {
                Enemy_Instance.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
            }
            else
            {
                if (Levels[LevelNo].E_Pos[i].Walk)
                {
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
                    // The route is copied into a new array, so each enemy has its own destination
                    // list pointing at the level's GameObjects.
                    Enemy_Instance.GetComponent<Enemy_Behaviour>().Enemy_Destinations = new GameObject[Levels[LevelNo].E_Pos[i].Move_Pos.Length];
                    for (int j = 0; j <= Levels[LevelNo].E_Pos[i].Move_Pos.Length - 1; j++)
                    {
                        Enemy_Instance.GetComponent<Enemy_Behaviour>().Enemy_Destinations[j] = Levels[LevelNo].E_Pos[i].Move_Pos[j];
                    }
                }
            }

            if(i < Levels[LevelNo].E_NotAlert)
            {
                Enemy_Instance.GetComponent<Enemy_Behaviour>().First_Enemy = true;
            }
        }
        if (Constants.isMusicOn())
        {
            SoundController.instance.PlayInGameMusic();
        }
        // The weapon change button appears only when WeaponPicked is saved as 1 or more.
        if (PlayerPrefs.GetInt("WeaponPicked", 0) >= 1)
        {
            WC_Btn.SetActive(true);
        }
    }

    public void Alert_AllCrusiers()
    {
        for (int i = 0; i <= P_Cruiser.Length - 1; i++)
        {
            P_Cruiser[i].GetComponent<Enemy_FrontView>().Kill_Colliders();
        }
    }
    /// <summary>
    /// Called with each enemy that dies: every kill except the last drops cash or the weapon of its
    /// attack, and the last drops the key. With 4 positions the test is 3 &gt; EnemyKilled, so
    /// kills 1 to 3 drop loot and the 4th, made when EnemyKilled is 3, drops the key.
    /// </summary>
    public void Enemy_Count(GameObject E)
    {
        Enemy_Behaviour EnemyB = E.GetComponent<Enemy_Behaviour>();

        if (Levels[LevelNo].EnemyPostions.Length - 1 > EnemyKilled)
        {
            ++EnemyKilled;
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            StartCoroutine(Destroy_E(E));
            // An enemy drops its weapon only when the saved Weapon level is below that weapon's
            // rank (bat 1, pistol 2, rifle 3). Otherwise, and for punches, it drops cash; any
            // other attack name drops nothing.
            switch (EnemyB.Enemy_Attack)
            {
                case ("Punch"):
                    {
                        GameObject Cash = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                        // Drops are raised one unit above the enemy's position.
                        Cash.transform.position += new Vector3(0, 1, 0);
                    }
                    break;
                case ("BatAttack"):
                    {
                        if (PlayerPrefs.GetInt("Weapon") >= 1)
                        {
                            GameObject Cash = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                            Cash.transform.position += new Vector3(0, 1, 0);
                        }
                        else
                        {
                            GameObject S_Bat = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity);
                            S_Bat.transform.position += new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ("PistolFire"):
                    {
                        if (PlayerPrefs.GetInt("Weapon") >= 2)
                        {
                            GameObject Cash = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                            Cash.transform.position += new Vector3(0, 1, 0);
                        }
                        else
                        {
                            GameObject S_Pistol = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0, 0, 90));
                            S_Pistol.transform.position += new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ("RifleFire"):
                    {
                        if (PlayerPrefs.GetInt("Weapon") >= 3)
                        {
                            GameObject Cash = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                            Cash.transform.position += new Vector3(0, 1, 0);
                        }
                        else
                        {
                            GameObject S_Rifle = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity);
                            S_Rifle.transform.position += new Vector3(0, 1, 0);
                        }
                    }
                    break;
            }
        }
        else
        {
            GameObject Key = Instantiate(Drop_Objs[3], E.transform.position, Quaternion.identity);
            Key.transform.position += new Vector3(0, 1, 0);
            ++EnemyKilled;
            // The last enemy is removed after 2 seconds by Destroy's own delay rather than by
            // Destroy_E.
            Destroy(E, 2f);
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            
        }
        Count_EnemyKilled();
    }

    IEnumerator Destroy_E(GameObject En)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(En);
    }

    void Update()
    {
        // After death the countdown, flash and readout all freeze until Return_Back_toLife clears
        // isDead.
        if (isDead)
        {
            return;
        }


        if (isHitted)
        {
            timeCountDown += Time.deltaTime;

            // The flash fades at one alpha unit per second and is forced off after timeOfEffect,
            // 1.5 s, whatever alpha remains.
            if (timeCountDown >= timeOfEffect)
            {
                isHitted = false;
                DamageEffect.alpha = 0;
                timeCountDown = 0;
            }

            if (DamageEffect.alpha != 0)
            {
                DamageEffect.alpha = Mathf.MoveTowards(DamageEffect.alpha, 0, Time.deltaTime);
            }
        }
        if (distanceOfNextEnemyTxt)
        {
            distanceOfNextEnemyTxt.text = indicatorRef.getDistance().ToString("00.0") + " m";
        }
        TotalTime -= Time.deltaTime;
        // The cast truncates toward zero, so 0 Secs shows from 0.99 down to -0.99, and game over
        // starts only when TotalTime reaches -1.
        if ((int)TotalTime >= 0)
        {
            GameUI_Texts[3].text = ((int)TotalTime).ToString() + " Secs";
            if ((int)TotalTime < 20)
            {
                // Alarm_Chk is set once under 20 seconds and cleared nowhere in this class, so the
                // alert, timer animation and alarm audio happen once per scene load, even after
                // Continue.
                if (!Alarm_Chk)
                {
                    if (GameObject.FindGameObjectWithTag("Enemy") != null)
                    {
                        All_Enemies = GameObject.FindGameObjectsWithTag("Enemy");
                        for (int i = 0; i <= All_Enemies.Length - 1; i++)
                        {
                            // Each object tagged Enemy is sent Alert by name through SendMessage.
                            All_Enemies[i].SendMessage("Alert");
                        }
                    }
                    GameUI_Texts[3].GetComponent<Animator>().enabled = true;
                    GO_Msg.text = "There is no place to Run!,All Guards are Alert,now";
                    if (Constants.isSoundOn())
                    {
                        this.gameObject.GetComponent<AudioSource>().enabled = true;
                    }
                }
                Alarm_Chk = true;
            }
        }
        else
        {
            // Time_Chk keeps the timeout game over from starting every frame; Continue clears it.
            if (!Time_Chk)
            {
                ActionOfTheGame.GetComponent<ActionCameraOnEnd>()._startAction("GameOver");
                Time_Chk = true;
            }
        }
    }

    public void Play_Sound(AudioClip S)
    {
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }



    public void startActionOfTheGame(string value)
    {
        if (ActionOfTheGame)
        {
            ActionOfTheGame.GetComponent<ActionCameraOnEnd>()._startAction(value);
        }
    }
    public void Damage(float D)
    {
        if (isDead)
        {
            return;
        }
        // The hit that takes health to 0 or below kills: with 10 health, a 20 hit is fatal.
        HealthValue -= D;
        if (HealthValue <= 0)
        {
            // This also cancels any pending Destroy_E, Stop_CashMsg and panel coroutines started
            // by this controller.
            StopAllCoroutines();
            Count_Health(0f);
            // Random.Range with ints excludes the upper bound, so any clip in the array can play.
            Play_Sound(PlayerDeathSounds[Random.Range(0, PlayerDeathSounds.Length)]);

            startActionOfTheGame("GameOver");
            if (Player)
            {
                Player.GetComponent<DemoRpgCharaCS>().PlayerDead();
            }
            isDead = true;
        }
        else
        {
            isHitted = true;
            DamageEffect.alpha = 1;
        }
        // Health is redrawn here only while positive; the death branch has already shown 0 instead
        // of a negative value.
        if (HealthValue > 0)
        {
            Count_Health(HealthValue);
        }
    }
    public void Count_EnemyKilled()
    {
        GameUI_Texts[0].text = EnemyKilled.ToString();
    }
    public void addHealth(float value)
    {
        // Healing is capped at 100: 90 plus 25 gives 100.
        HealthValue += value;
        if (HealthValue > 100)
        {
            HealthValue = 100;
        }
        Count_Health(HealthValue);
    }


    public void Count_Health(float Life)
    {
        GameUI_Texts[2].text = Life.ToString() + "%";
        // fillAmount takes 0 to 1, so 75 health fills three quarters of the bar.
        HealthBar.fillAmount = Life / 100f;
    }
    public void Level_Complete()
    {
        Gameplay_Panel.SetActive(false);
        StartCoroutine(Call_Lvl_Cpanel());
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1).ToString() + " Completed");
        // Index 14 is the last level before mission 2's offset of 15. Finishing it saves 2_1 as
        // unlockedMissions once, guarded by the Once key; Call_Lvl_Cpanel also writes the same
        // value on each completion.
        if (LevelNo == 14)
        {
            if (PlayerPrefs.GetInt("Once", 0) == 0)
            {
                PlayerPrefs.SetString("unlockedMissions", "2_1");
                PlayerPrefs.SetInt("Once", 1);
            }
        }
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
        SoundController.instance.PlayGameUp();
        IntegrationManager.Instance.ShowVideoAds("Unity");
    }

    IEnumerator Call_Lvl_Cpanel()
    {
        yield return new WaitForSeconds(2f);

        // Time taken is the level's Timer minus what is left, so 120 with 35 remaining shows 85
        // Secs; the accuracy shown is a random 70 to 89 percent.
        T.text = ((int)(Levels[LevelNo].Timer - TotalTime)).ToString() + " Secs";
        Acc.text = Random.Range(70, 90).ToString() + "%";
        Lvl_Completed.SetActive(true);
        GameController.Instance.UnlockNextStage();
        if (LevelNo == 14)
        {
            PlayerPrefs.SetString("unlockedMissions", "2_1");
        }
        // Freezes the game under the panel; RestartBtn and MenuBtn set timeScale back to 1 before
        // loading.
        Time.timeScale = 0;
    }
    public void Level_Paused()
    {
        Gameplay_Panel.SetActive(false);
        Lvl_Paused.SetActive(true);
        Time.timeScale = 0f;
        // Random.Range(2, 4) passes 2 or 3.
        IntegrationManager.Instance.OnPauseAds(Random.Range(2, 4));
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1).ToString() + " Paused");
    }

    public void Level_GameOver()
    {
        Gameplay_Panel.SetActive(false);
        StartCoroutine(Call_Lvl_Gpanel());

        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1).ToString() + " Failed");
        Msg_Txt.text = string.Empty;
        Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
        Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");

        // Offers the video continue when a rewarded ad is ready, and otherwise the 500-cash
        // continue.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            ContinueBtns[0].SetActive(true);
        }
        else
        {
            ContinueBtns[1].SetActive(true);
        }
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
        SoundController.instance.PlayGameOver();
        IntegrationManager.Instance.ShowVideoAds("Unity");
    }
    IEnumerator Call_Lvl_Gpanel()
    {
        yield return new WaitForSeconds(2f);
        Gameplay_Panel.SetActive(false);
        Lvl_Failed.SetActive(true);
        Time.timeScale = 0f;
    }
    public void ResumeBtn()
    {
        Gameplay_Panel.SetActive(true);
        Lvl_Paused.SetActive(false);
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Reloads the current scene through LaodingScene with the same flags that MenuBtn passes for
    /// the main menu.
    /// </summary>
    public void RestartBtn()
    {
        Time.timeScale = 1;
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1).ToString() + " Restarted");
        IntegrationManager.Instance.ShowStaticAd("Admob");
        LoadingObj.GetComponent<LaodingScene>().startScene(Application.loadedLevelName, true, true);
        LoadingObj.SetActive(true);
    }
    public void MenuBtn()
    {
        Time.timeScale = 1;
        IntegrationManager.Instance.ShowStaticAd("Admob");
        LoadingObj.GetComponent<LaodingScene>().startScene("MainMenu", true, true);
        LoadingObj.SetActive(true);
    }
    public void Vid_Continue_Btn()
    {
        ContinueBtns[0].SetActive(false);
        AllAds.instance.showUnityAdRewarded();
    }

    public void Cash_Continue_Btn()
    {
        ContinueBtns[1].SetActive(false);
        // Continuing costs 500 saved cash: 650 leaves 150, while 499 only shows the message.
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Active_Continue_btn();
        }
        else
        {
            Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
        }
    }

    public void Active_Continue_btn()
    {
        ContinueBtns[2].SetActive(true);
        Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
    }

    public void Return_Back_toLife()
    {
        Player.GetComponent<DemoRpgCharaCS>().ChangePlayerMode(false);
        Gameplay_Panel.SetActive(true);
        // Revival restores 50 health, not full health.
        HealthValue = 50f;
        isDead = false;
        Count_Health(HealthValue);
    }

    public void Continue()
    {
        ContinueBtns[2].SetActive(false);
        Return_Back_toLife();
        FindObjectOfType<ActionCameraOnEnd>().resetCamera();
        Gameplay_Panel.SetActive(true);
        Lvl_Failed.SetActive(false);
        GameUI_Texts[3].GetComponent<Animator>().enabled = false;
        Time.timeScale = 1f;
        // Tops the timer up to at least 100 seconds: -1.2 left becomes 100, while 140 stays 140.
        if (TotalTime <= 100)
        {
            TotalTime = 100f;
        }
        Time_Chk = false;
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    public void Cash_Picked()
    {
        // Each pickup starts its own 1.5 s wait, so the message hides 1.5 s after the earliest
        // pending pickup.
        Cash_Msg.SetActive(true);
        StartCoroutine(Stop_CashMsg());
    }
    IEnumerator Stop_CashMsg()
    {
        yield return new WaitForSeconds(1.5f);
        Cash_Msg.SetActive(false);
        StopCoroutine(Stop_CashMsg());
    }
}
