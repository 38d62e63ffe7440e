// The host's part of the two scenes: the objects each scene holds, with their inspector values.
// Prefabs are kept inactive, so only their copies run; clips, sprites and effects are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles to the menu objects a caller reads after the frames run. Program checks the popup, the
/// coins panel and its children, and the loading screen.
/// </summary>
public class MainMenuScene
{
    public CheckDailyBonuns DailyBonus;
    public DailyBonusUiController Popup;
    public CoinsOffersPanel CoinsOffers;
    public LaodingScene Loading;
}

/// <summary>
/// Besides the controller, these hold the player, its melee weapon and the police cruiser. Program
/// reads only Controller.
/// </summary>
public class GameplayScene
{
    public Game_Controller Controller;
    public GameObject Player, Weapon, Cruiser;
}

public static class Scenes
{
    public static MainMenuScene MainMenu()
    {
        // Load must come first: it empties the world and marks it as building, so Awake and
        // OnEnable of everything made below wait for the first frame, after every field here is
        // assigned.
        Engine.Load("MainMenu");
        // Camera.main finds the camera by this tag; without it, main is null.
        Make<Camera>("Main Camera").tag = "MainCamera";
        GameController controller = MenuObjects(1);
        controller.storeManager = controller.gameObject.AddComponent<StoreManager>();

        CheckDailyBonuns daily = Make<CheckDailyBonuns>("DailyBonusChecker");
        DailyBonusUiController popup = Make<DailyBonusUiController>("DailyBonus");
        popup.refCheckDailyBonus = daily;
        // Seven day rewards of 50, 100, … 350 coins (day index 6 gives 50 × 7). Each day's image
        // is an inactive child of the popup, and ActiveRewardImage shows only the one whose index
        // CurrentGiftStatus returns.
        for (int i = 0; i < 7; i++)
        {
            popup.DayRewards[i] = 50 * (i + 1);
            popup.RewardImages[i] = Inactive(Make("Day" + (i + 1), popup.gameObject));
        }
        // The popup starts closed, and the daily checker holds it as DailyBonus.
        daily.DailyBonus = Inactive(popup.gameObject);

        CoinsOffersPanel coins = Make<CoinsOffersPanel>("CoinsOffersPanel");
        coins.ref_timeRemaining = Make<Text>("TimeRemaining", coins.gameObject);
        coins.videoBtn = Make<Image>("VideoButton", coins.gameObject);
        coins.ref_basicPackbtn = Make<Button>("BasicPackButton", coins.gameObject).gameObject;
        CongratsPanel congrats = Make<CongratsPanel>("CongratsPanel", coins.gameObject);
        congrats.ref_Title = Make<Text>("Title", congrats.gameObject);
        congrats.ref_message = Make<Text>("Message", congrats.gameObject);
        // The congrats and mini panels start closed as children of the coins panel. Program
        // reports each one's state separately.
        coins.ref_congratesPanel = Inactive(congrats.gameObject);
        MiniPanel mini = Make<MiniPanel>("MiniPanel", coins.gameObject);
        mini.ref_message = Make<Text>("Message", mini.gameObject);
        coins.ref_MiniPanel = Inactive(mini.gameObject);
        coins.ref_coinsParticles = Inactive(Make<ParticleSystem>("CoinParticles", coins.gameObject).gameObject);
        coins.CoinSound = new AudioClip("Coins");

        // Loading() makes its own inactive loading screen outside the coins panel.
        return new MainMenuScene { DailyBonus = daily, Popup = popup, CoinsOffers = coins, Loading = Loading() };
    }

    /// <summary>The level chosen is saved as "Level", as the level selection would.</summary>
    public static GameplayScene Gameplay(int level = 1, int mission = 1)
    {
        Engine.Load("Gameplay");
        // "Level" is saved before anything wakes. UnlockNextStage later stores this value plus
        // one, so level 3 unlocks 4.
        PlayerPrefs.SetInt("Level", level);
        // The menu-side controller, sound controller and mission are built here too.
        // UnlockNextStage keys its record as "UnlockedLevel" followed by this mission number.
        MenuObjects(mission);

        // The "Player" tag is what Enemy_Eyes checks. The name "Player" is how
        // Indicator.getDistance finds this object.
        GameObject player = Make("Player", null, "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        player.AddComponent<Player_Controller>();
        DemoRpgCharaCS chara = player.AddComponent<DemoRpgCharaCS>();
        // All three carried weapons start hidden; UpdateWeapons shows the ones saved as owned.
        chara.Bat = Inactive(Make("PlayerBat", player));
        chara.Pistol = Inactive(Make("PlayerPistol", player));
        chara.Rifle = Inactive(Make("PlayerRifle", player));
        Detection detection = player.AddComponent<Detection>();
        detection.player = chara;
        detection.PickUpSound = new AudioClip("PickUp");
        // The melee weapon is a child of the player with its own BoxCollider. Engine.Contact and
        // Engine.Trigger only report objects that have an enabled collider.
        DamageEffectManager weapon = Make<DamageEffectManager>("MeleeWeapon", player);
        weapon.gameObject.AddComponent<BoxCollider>();
        weapon.Effect = Inactive(Make("HitEffect"));
        weapon.HitSounds = Clips("WeaponHit", 2);

        Game_Controller gc = Make<Game_Controller>("Game_Controller");
        AudioSource alarm = gc.gameObject.AddComponent<AudioSource>();
        // The alarm source gets the same clip as gc.Alarm but starts disabled.
        alarm.clip = gc.Alarm = new AudioClip("Alarm");
        alarm.enabled = false;
        gc.GamePlayMusic = new AudioClip("GamePlayMusic");
        gc.PlayerDeathSounds = Clips("PlayerDeath", 2);
        GameObject hud = gc.Gameplay_Panel = Make("Gameplay_Panel");
        // The order is fixed here: 0 kills starting at "0", 1 level, 2 health starting at "100%",
        // 3 time.
        gc.GameUI_Texts = new[] { Label("Kills", hud, "0"), Label("Level", hud), Label("Health", hud, "100%"), Label("Time", hud) };
        gc.GameUI_Texts[3].gameObject.AddComponent<Animator>().enabled = false;
        gc.GO_Msg = Label("Message", hud);
        gc.T_E = Label("Enemies", hud);
        gc.distanceOfNextEnemyTxt = Label("Distance", hud);
        gc.HealthBar = Make<Image>("HealthBar", hud);
        gc.DamageEffect = Make<CanvasGroup>("DamageEffect", hud);
        // An alpha of 0 keeps the damage overlay invisible at the start.
        gc.DamageEffect.alpha = 0;
        gc.WC_Btn = Inactive(Make("WeaponChange", hud));
        gc.Cash_Msg = Inactive(Make("CashMessage", hud));
        // The completed and failed panels start inactive. Program's loop ends when either becomes
        // active.
        gc.Lvl_Completed = Inactive(Make("Lvl_Completed"));
        gc.T = Label("Time", gc.Lvl_Completed);
        gc.Acc = Label("Accuracy", gc.Lvl_Completed);
        gc.Lvl_Failed = Inactive(Make("Lvl_Failed"));
        gc.Cash_Txt = Label("Cash", gc.Lvl_Failed);
        gc.Msg_Txt = Label("Message", gc.Lvl_Failed);
        gc.Xp_Img = Make<Image>("Xp", gc.Lvl_Failed);
        // All three continue buttons start hidden. A finished rewarded video reaches
        // Active_Continue_btn through AllAds.
        gc.ContinueBtns = new[] { Inactive(Make("VideoContinue", gc.Lvl_Failed)), Inactive(Make("CashContinue", gc.Lvl_Failed)), Inactive(Make("Continue", gc.Lvl_Failed)) };
        gc.Lvl_Paused = Inactive(Make("Lvl_Paused"));

        // Guard() returns an inactive prefab, so only its copies run.
        gc.Enemy = Guard();
        // Each drop is an inactive prefab tagged "DO", in the order Bar, Pistol, Rifle, Key,
        // Money.
        gc.Drop_Objs = new[] { Drop("Bar"), Drop("Pistol"), Drop("Rifle"), Drop("Key"), Drop("Money") };
        gc.Medkit = Drop("HealthBox");
        // Each guard's EnemyLocator adds itself to this Indicator's Enemies list in Start.
        gc.indicat = Make<Indicator>("Indicator").gameObject;
        ActionCameraOnEnd end = Make<ActionCameraOnEnd>("EndCamera");
        // The action camera stays off until _startAction turns it on.
        end.ActionCamera = Inactive(Make<Camera>("ActionCamera", end.gameObject).gameObject);
        gc.ActionOfTheGame = end.gameObject;
        Enemy_FrontView cruiser = Make<Enemy_FrontView>("PoliceCruiser");
        // The front view is a child holding a BoxCollider, which Kill_Colliders switches off.
        cruiser.FrontView = Make<BoxCollider>("FrontView", cruiser.gameObject).gameObject;
        gc.P_Cruiser = new[] { cruiser.gameObject };
        // AllAds needs no fields; its Awake only sets AllAds.instance.
        Make<AllAds>("AllAds");
        gc.LoadingObj = Loading().gameObject;
        // There are thirty designs; Level(i) places each one 100 units further along z.
        gc.Levels = new Game_Controller.Level_Design[30];
        for (int i = 0; i < gc.Levels.Length; i++) gc.Levels[i] = Level(i);

        return new GameplayScene { Controller = gc, Player = player, Weapon = weapon.gameObject, Cruiser = cruiser.gameObject };
    }

    /// <summary>What comes over from the menu: GameController with its SoundController, and the mission chosen.</summary>
    static GameController MenuObjects(int mission)
    {
        GameController controller = Make<GameController>("GameController");
        controller.gameObject.AddComponent<AudioSource>();
        SoundController sound = controller.soundController = controller.gameObject.AddComponent<SoundController>();
        sound.InGameMusic = new AudioClip("InGameMusic");
        sound.GameUp = new AudioClip("GameUp");
        sound.GameOver = new AudioClip("GameOver");
        sound.ButtonClick = new AudioClip("ButtonClick");
        // Mission_No is set before this component's Awake, which waits for the first frame.
        controller.gameObject.AddComponent<MissionSelectionUI>().Mission_No = mission;
        return controller;
    }

    /// <summary>A player start, three guards (an unarmed one walking between two waypoints, a knife, a
    /// pistol) and 30 s.</summary>
    static Game_Controller.Level_Design Level(int index)
    {
        // The root is named by the level's number: index 0 gives "Level1" at z 0, and index 2
        // gives "Level3" at z 200.
        GameObject root = Make("Level" + (index + 1));
        Vector3 origin = new Vector3(0, 0, index * 100);
        return new Game_Controller.Level_Design
        {
            Level_name = root.name,
            Timer = 30,
            PlayerStartPosition = Point("PlayerStart", root, origin),
            EnemyPostions = new[] { Point("Guard1", root, origin + new Vector3(10, 0, 0)), Point("Guard2", root, origin + new Vector3(-8, 0, 0)), Point("Guard3", root, origin + new Vector3(0, 0, 12)) },
            E_Pos = new[]
            {
                new Game_Controller.Enemy_Move_Points { AttackType = "Unarmed", Walk = true, Move_Pos = new[] { Point("Waypoint1", root, origin + new Vector3(10, 0, 5)), Point("Waypoint2", root, origin + new Vector3(10, 0, -5)) } },
                new Game_Controller.Enemy_Move_Points { AttackType = "Knife" },
                new Game_Controller.Enemy_Move_Points { AttackType = "Pistol" },
            },
        };
    }

    /// <summary>
    /// The guard prefab is tagged "Enemy" and is returned inactive. Every part a copy needs is a
    /// child, so references to them point at the copy's own parts.
    /// </summary>
    static GameObject Guard()
    {
        GameObject guard = Make("Enemy", null, "Enemy");
        guard.AddComponent<Animator>();
        guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<AudioSource>();
        guard.AddComponent<BoxCollider>();
        Enemy_Behaviour enemy = guard.AddComponent<Enemy_Behaviour>();
        guard.AddComponent<EnemyLocator>();
        // Ten clips, named EnemySound0 to EnemySound9.
        enemy.EnemySounds = Clips("EnemySound", 10);
        // Enemy_Eyes sends "Alert" to transform.root, which is the guard or its copy, because the
        // guard has no parent.
        enemy.Enemy_E = Make<SphereCollider>("Enemy_Eyes", guard).gameObject;
        enemy.Enemy_E.AddComponent<Enemy_Eyes>();
        // The hands and bar start with disabled colliders, so they touch nothing until something
        // enables them.
        enemy.Hand1 = Striker("mixamorig:RightHand", guard);
        enemy.Hand2 = Striker("mixamorig:LeftHand", guard);
        enemy.Knife_Bat = Inactive(Striker("Bar", guard));
        enemy.Pistol = Inactive(Make("Pistol", guard));
        enemy.PistolMuzzle = Muzzle(enemy.Pistol);
        // Rifle[i] and Muzzles[i] share an index; each rifle's muzzle is its own child.
        enemy.Rifle = new GameObject[3];
        enemy.Muzzles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            enemy.Rifle[i] = Inactive(Make("Rifle" + i, guard));
            enemy.Muzzles[i] = Muzzle(enemy.Rifle[i]);
        }
        enemy.BloodEffect = Make<ParticleSystem>("BloodEffect", guard).gameObject;
        enemy.Canvas = Make("Canvas", guard);
        enemy.LifeBar = Make<Image>("LifeBar", enemy.Canvas);
        // The bullet is a separate top-level object, not a child of the guard. A guard's copy
        // therefore keeps pointing at this one bullet prefab, not a copy.
        enemy.Bullet = Inactive(Make<Bullet_Move>("Bullet").gameObject);
        enemy.Bullet.AddComponent<SphereCollider>();
        enemy.BulletHit = Inactive(Make("BulletHit"));
        enemy.Map_Marker = new Sprite("MapMarker");
        return Inactive(guard);
    }

    /// <summary>
    /// A child of the guard with a BoxCollider that starts disabled.
    /// </summary>
    static GameObject Striker(string name, GameObject guard)
    {
        GameObject g = Make(name, guard);
        g.AddComponent<BoxCollider>().enabled = false;
        return g;
    }

    /// <summary>
    /// The offset is set after Make zeroes the local position, so it sits 1.5 up and 0.5 forward of
    /// its gun.
    /// </summary>
    static GameObject Muzzle(GameObject gun)
    {
        GameObject muzzle = Make<ParticleSystem>("Muzzle", gun).gameObject;
        muzzle.transform.localPosition = new Vector3(0, 1.5f, 0.5f);
        return Inactive(muzzle);
    }

    static GameObject Drop(string name)
    {
        // The "DO" tag marks pickups; the collider lets them take part in contacts.
        GameObject drop = Make(name, null, "DO");
        drop.AddComponent<BoxCollider>();
        return Inactive(drop);
    }

    /// <summary>
    /// Inactive works on the GameObject, so the component is kept and returned separately.
    /// </summary>
    static LaodingScene Loading()
    {
        LaodingScene loading = Make<LaodingScene>("Loading");
        loading.LoadingBar = Make<Image>("LoadingBar", loading.gameObject);
        Inactive(loading.gameObject);
        return loading;
    }

    /// <summary>
    /// Make zeroed the local position, and this then sets the world position. Level roots sit at
    /// the world origin, so both agree.
    /// </summary>
    static GameObject Point(string name, GameObject parent, Vector3 position)
    {
        GameObject g = Make(name, parent);
        g.transform.position = position;
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each clip's name ends in its index: Clips("PlayerDeath", 2) gives PlayerDeath0 and
    /// PlayerDeath1.
    /// </summary>
    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + i);
        return clips;
    }

    /// <summary>
    /// Returns the same object so the call can wrap a Make.
    /// </summary>
    static GameObject Inactive(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The default tag is "Untagged". A child starts at its parent's position because its local
    /// position is zeroed.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = Vector3.zero;
        return g;
    }

    /// <summary>
    /// Makes a new object with one component of type T and returns the component, not the object.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }
}
