/*
 * Plays the Gameplay scene through the stub engine and checks what the game code does: level
 * setup, the countdown, guard patrols and attacks, damage both ways, kills and drops, pickups,
 * level end, pause, continue and scene loads. Host resets the static state the tests share
 * (PlayerPrefs, the ad flags and the record of IntegrationManager calls) and steps frames until a
 * condition holds. Parallel test runs are turned off for the assembly, because Engine.world,
 * PlayerPrefs and IntegrationManager.Instance are static. Each test gets a new GameplayTests,
 * whose constructor resets that state, builds the scene and runs 0.1 s of frames, so the times
 * inside a test add to that 0.1 s. Collisions come from Engine.Contact and Engine.Trigger, whose
 * boolean results the tests assert or loop on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>
    /// Clears only these four pieces of state; Engine.world and Time.timeScale are left as they
    /// are.
    /// </summary>
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.Ready = true;
        Advertisement.Result = ShowResult.Finished;
        IntegrationManager.Instance.Asked.Clear();
    }

    /// <summary>
    /// Exact match on the recorded text, which IntegrationManager builds as the method name, a
    /// space and the argument, as in "ShowVideoAds Unity".
    /// </summary>
    public static bool Asked(string what) { return IntegrationManager.Instance.Asked.Contains(what); }

    /// <summary>
    /// If the component's object has no AudioSource, GetComponent gives null and reading played
    /// throws.
    /// </summary>
    public static List<AudioClip> Played(Component c) { return c.GetComponent<AudioSource>().played; }

    /// <summary>Runs frames until the condition holds, for at most the given time.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        // The condition is checked before each frame, so one that already holds runs no frames,
        // and at most seconds / Engine.FrameTime frames run; the final call decides the result, so
        // a condition first met on the last frame still counts.
        for (float t = 0; t < seconds && !condition(); t += Engine.FrameTime) Engine.Frame();
        return condition();
    }
}

/// <summary>The Gameplay scene of the example, level 1 of mission 1 unless a test says otherwise.</summary>
public class GameplayTests
{
    readonly GameplayScene scene;
    readonly Game_Controller gc;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts here from reset state and a
    /// fresh scene; later runs add to the 0.1 s, so Engine.Run(5f) leaves 5.1 s elapsed.
    /// </summary>
    public GameplayTests()
    {
        Host.Reset();
        scene = Scenes.Gameplay();
        gc = scene.Controller;
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Indicator.Enemies loses a guard when it dies, so indices shift: after Kill(Guard(1)),
    /// Guard(1) is the guard that was Guard(2).
    /// </summary>
    Enemy_Behaviour Guard(int i) { return gc.indicat.GetComponent<Indicator>().Enemies[i].GetComponent<Enemy_Behaviour>(); }

    /// <summary>
    /// The copy sits at the origin; the tests bring it to the player with Engine.Contact, not by
    /// movement.
    /// </summary>
    GameObject Drop(GameObject prefab) { return UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity); }

    void Kill(Enemy_Behaviour guard)
    {
        // Keeps striking with the player's weapon while Contact reports a hit, and stops at the
        // first contact that reports false. At the 25 per strike seen in the player-hits test, a
        // guard on 100 health takes four strikes.
        while (Engine.Contact(scene.Weapon, guard.gameObject)) { }
    }

    [Fact]
    public void Level_start_sets_up_the_saved_level_of_the_chosen_mission()
    {
        Host.Reset();
        PlayerPrefs.SetInt("WeaponPicked", 1);
        // These arguments are expected to land on level index 17, which is shown one-based as
        // "18".
        GameplayScene level = Scenes.Gameplay(3, 2);
        Game_Controller c = level.Controller;
        // Changed before the first frame runs, so it is already in place during the level setup in
        // Engine.Run.
        c.Levels[17].E_NotAlert = 1;
        Engine.Run(0.1f);

        Assert.Equal(17, c.LevelNo);
        Assert.Equal("18", c.GameUI_Texts[1].text);
        Assert.Equal(c.Levels[17].PlayerStartPosition.transform.position, level.Player.transform.position);
        Assert.Equal("3", c.T_E.text);
        Enemy_Behaviour[] guards = GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.GetComponent<Enemy_Behaviour>()).ToArray();
        // The guards come back in the order FindGameObjectsWithTag keeps, which is the order they
        // were added to Engine.world.
        Assert.Equal(new[] { EnemyCommonBehaviour.State.Unarmed, EnemyCommonBehaviour.State.Knife_Or_Rod, EnemyCommonBehaviour.State.Pistol }, guards.Select(g => g.EnemyType));
        Assert.Equal(c.Levels[17].EnemyPostions[2].transform.position, guards[2].transform.position);
        Assert.Equal(Enemy_Behaviour.Enemy_StartState.Walk2D, guards[0].StartState);
        Assert.Equal(c.Levels[17].E_Pos[0].Move_Pos, guards[0].Enemy_Destinations);
        Assert.Equal(new[] { true, false, false }, guards.Select(g => g.First_Enemy));
        Assert.True(guards[1].Knife_Bat.activeSelf && guards[2].Pistol.activeSelf);
        AudioSource music = SoundController.instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(SoundController.instance.InGameMusic, music.clip);
        Assert.True(c.WC_Btn.activeSelf);
    }

    [Fact]
    public void Clock_alerts_every_guard_under_20_seconds_and_ends_the_game_at_zero()
    {
        // 5.1 s elapsed: the clock reads 24 and no guard is alert yet.
        Engine.Run(5f);
        Assert.Equal("24 Secs", gc.GameUI_Texts[3].text);
        Assert.False(gc.GetComponent<AudioSource>().enabled);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Enemy"), g => g.GetComponent<Enemy_Behaviour>().Alert_Chk);

        // 11.1 s elapsed and the clock below 20: every guard is alert, the message shows, and the
        // controller's AudioSource and the clock's Animator are switched on.
        Engine.Run(6f);
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), g => Assert.True(g.GetComponent<Enemy_Behaviour>().Alert_Chk));
        Assert.Equal("There is no place to Run!,All Guards are Alert,now", gc.GO_Msg.text);
        Assert.True(gc.GetComponent<AudioSource>().enabled);
        Assert.True(gc.GameUI_Texts[3].GetComponent<Animator>().enabled);

        // 35.1 s elapsed, past the clock's end: the action camera runs and the failed panel shows.
        Engine.Run(24f);
        Assert.True(gc.ActionOfTheGame.GetComponent<ActionCameraOnEnd>().ActionCamera.activeSelf);
        Assert.True(gc.Lvl_Failed.activeSelf);

        // Continue gives the clock a fresh allowance (it shows 99 s 0.1 s after a continue in the
        // game-over test), so 103.1 s more runs it out and the failed panel returns.
        gc.Continue();
        Engine.Run(103.1f);
        Assert.True(gc.Lvl_Failed.activeSelf);
    }

    [Fact]
    public void Guards_patrol_then_notice_chase_and_attack_the_player()
    {
        Enemy_Behaviour walker = Guard(0), knife = Guard(1);
        Vector3 post = walker.transform.position;
        // At 2.6 s elapsed the patrolling guard is still at its post; by 3.6 s it walks at nav
        // speed 2 towards negative z.
        Engine.Run(2.5f);
        Assert.Equal(post, walker.transform.position);
        Engine.Run(1f);
        Assert.Equal(2f, walker.EnemyNav.speed);
        Assert.True(walker.transform.position.z < post.z);

        // The player is put 3 units along x from the knife guard. Within 3 s the guard must close
        // to under 1.45, within 4 s more start the bat attack, and EnemySounds[7] must be played
        // exactly once.
        scene.Player.transform.position = knife.transform.position + new Vector3(3, 0, 0);
        Assert.True(Host.Until(() => Vector3.Distance(knife.transform.position, scene.Player.transform.position) < 1.45f, 3f));
        Assert.True(Host.Until(() => knife.Enemy_Anim.GetBool("BatAttack"), 4f));
        Assert.Single(Host.Played(knife), knife.EnemySounds[7]);
        // Called directly here, these switch the bat's BoxCollider on and off.
        knife.Weapon_Active();
        Assert.True(knife.Knife_Bat.GetComponent<BoxCollider>().enabled);
        knife.Weapon_Disactive();
        Assert.False(knife.Knife_Bat.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void A_spawned_guard_sees_nothing_a_placed_guards_eyes_alert_it_and_an_eyeless_one_notices_the_player_near()
    {
        // The guard set up by the level does not react to the player entering its eyes trigger.
        Assert.False(Engine.Trigger(Guard(0).Enemy_E, scene.Player));
        Enemy_Behaviour placed = UnityEngine.Object.Instantiate(gc.Enemy, new Vector3(50, 0, 0), Quaternion.identity).GetComponent<Enemy_Behaviour>();
        // One frame lets the new guard's setup run before the trigger; after it the guard is Alert
        // and its eyes object is switched off.
        Engine.Frame();
        Assert.True(Engine.Trigger(placed.Enemy_E, scene.Player));
        Assert.Equal(EnemyCommonBehaviour.Enemy_Behavior.Alert, placed.Enemy_CurrentState);
        Assert.False(placed.Enemy_E.activeSelf);

        Enemy_Behaviour eyeless = UnityEngine.Object.Instantiate(gc.Enemy, new Vector3(2, 0, 0), Quaternion.identity).GetComponent<Enemy_Behaviour>();
        // With no eyes object, a guard placed 2 units along x is alert after one frame.
        eyeless.Enemy_E = null;
        Engine.Frame();
        Assert.True(eyeless.Alert_Chk);
    }

    [Fact]
    public void A_guard_that_shot_from_range_chases_again_when_the_player_moves_away()
    {
        Enemy_Behaviour pistol = Guard(2);
        // After the alert the guard must reach Attacking within 4 s, and once the player moves to
        // (0, 0, -10) it must come within 4.5 units inside 6 s.
        pistol.Alert();
        Assert.True(Host.Until(() => pistol.Enemy_CurrentState == EnemyCommonBehaviour.Enemy_Behavior.Attacking, 4f));
        scene.Player.transform.position = new Vector3(0, 0, -10);
        Assert.True(Host.Until(() => Vector3.Distance(pistol.transform.position, scene.Player.transform.position) < 4.5f, 6f));
    }

    [Fact]
    public void Enemy_bullets_fly_forward_hit_and_are_gone()
    {
        Enemy_Behaviour pistol = Guard(2), knife = Guard(1);
        // StartFlash plays the muzzle particles and creates a bullet named "EnemyBullet", which
        // GameObject.Find locates.
        pistol.StartFlash();
        Assert.True(pistol.PistolMuzzle.GetComponent<ParticleSystem>().isPlaying);
        GameObject bullet = GameObject.Find("EnemyBullet");
        Vector3 from = bullet.transform.position;
        Engine.Frame();
        // One frame moves the bullet 0.4 units, checked to three decimal places.
        Assert.Equal(0.4f, Vector3.Distance(from, bullet.transform.position), 3);
        Assert.True(Engine.Contact(bullet, knife.gameObject));
        // The stub's == treats a destroyed object as null, so this checks that the hit destroyed
        // the bullet.
        Assert.True(bullet == null);
        Assert.True(knife.BloodEffect.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(knife.Alert_Chk);

        pistol.StartFlash();
        // A second bullet that hits nothing is gone within 0.2 s.
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("EnemyBullet"));
        pistol.EndFlash();
        Assert.False(pistol.PistolMuzzle.activeSelf);
    }

    [Fact]
    public void Strikes_hurt_the_player_who_dies_on_the_hit_that_takes_health_to_zero()
    {
        Enemy_Behaviour unarmed = Guard(0);
        // An armed hand costs 1.5: health goes from 100 to 98.5, shown as "98.5%", with a bar fill
        // of 0.985 and a full damage overlay. A second contact after the same Weapon_Active
        // reports false.
        unarmed.Weapon_Active();
        Assert.True(Engine.Contact(unarmed.Hand1, scene.Player));
        Assert.Equal(98.5f, gc.HealthValue);
        Assert.Equal("98.5%", gc.GameUI_Texts[2].text);
        Assert.Equal(0.985f, gc.HealthBar.fillAmount, 3);
        Assert.Equal(1f, gc.DamageEffect.alpha);
        Assert.False(Engine.Contact(unarmed.Hand1, scene.Player));
        GameObject bullet = UnityEngine.Object.Instantiate(unarmed.Bullet, Vector3.zero, Quaternion.identity);
        // Named as the guard's own shots are, since the bullet test finds those by this name; its
        // hit takes 98.5 to 94, a cost of 4.5.
        bullet.name = "EnemyBullet";
        Engine.Contact(bullet, scene.Player);
        Assert.Equal(94f, gc.HealthValue);
        // The overlay has faded back to 0 after 1.6 s.
        Engine.Run(1.6f);
        Assert.Equal(0f, gc.DamageEffect.alpha);

        // From 94, 100 damage shows "0%" rather than a negative value, plays one of the death
        // sounds and sets Dead; the failed panel follows within 2.1 s.
        gc.Damage(100);
        Assert.Contains(Host.Played(gc), c => gc.PlayerDeathSounds.Contains(c));
        Assert.Equal("0%", gc.GameUI_Texts[2].text);
        Assert.True(scene.Player.GetComponent<Animator>().GetBool("Dead"));
        Engine.Run(2.1f);
        Assert.True(gc.Lvl_Failed.activeSelf);
    }

    [Fact]
    public void Player_hits_stagger_and_hurt_guards_who_die_on_the_hit_that_takes_health_to_zero()
    {
        Enemy_Behaviour knife = Guard(1);
        // A player shot made by hand: named "PBullet", tagged "Finish", with a SphereCollider.
        GameObject shot = new GameObject("PBullet") { tag = "Finish" };
        shot.AddComponent<SphereCollider>();
        Engine.Contact(shot, knife.gameObject);
        // The shot takes 5 to 9 from the guard's health, and the life bar shows health / 100. The
        // shot is destroyed and a BulletHit effect is left.
        Assert.InRange(knife.EnemyHealth, 91f, 95f);
        Assert.Equal(knife.EnemyHealth / 100, knife.LifeBar.fillAmount, 3);
        Assert.True(shot == null);
        Assert.NotNull(GameObject.Find("BulletHit(Clone)"));
        // The stagger sets nav speed to 0, it is back to 3 after 0.6 s, and the bat attack is off
        // 0.5 s later.
        Assert.Equal(0f, knife.EnemyNav.speed);
        Engine.Run(0.6f);
        Assert.Equal(3f, knife.EnemyNav.speed);
        Engine.Run(0.5f);
        Assert.False(knife.Enemy_Anim.GetBool("BatAttack"));

        float before = knife.EnemyHealth;
        Engine.Contact(scene.Weapon, knife.gameObject);
        // Each weapon strike takes exactly 25.
        Assert.Equal(before - 25, knife.EnemyHealth);
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        Assert.Contains(Host.Played(scene.Player.transform), c => scene.Weapon.GetComponent<DamageEffectManager>().HitSounds.Contains(c));
        while (knife.EnemyHealth > 0) Engine.Contact(scene.Weapon, knife.gameObject);
        // After the last strike: Death set, bat hidden, death sound 8 or 9 played, the guard's
        // canvas destroyed and the kill count at "1".
        Assert.True(knife.Enemy_Anim.GetBool("Death"));
        Assert.False(knife.Knife_Bat.activeSelf);
        Assert.Contains(Host.Played(knife), c => c == knife.EnemySounds[8] || c == knife.EnemySounds[9]);
        Assert.True(knife.Canvas == null);
        Assert.Equal("1", gc.GameUI_Texts[0].text);
    }

    [Fact]
    public void A_dead_patrol_officer_is_removed_without_counting_a_kill()
    {
        Enemy_Behaviour officer = Guard(1);
        // With this name the death counts no kill, and the object is destroyed within 2.6 s.
        officer.name = "PatrolOfficer";
        Kill(officer);
        Assert.Equal("0", gc.GameUI_Texts[0].text);
        Engine.Run(2.6f);
        Assert.True(officer == null);
    }

    [Fact]
    public void Kills_are_counted_and_drop_cash_a_weapon_and_the_key_last()
    {
        // After three kills: count "3", Indicator.Enemies empty, cash, a bar and the key dropped
        // but no pistol, and no Enemy-tagged object left 2.1 s later.
        foreach (Enemy_Behaviour guard in new[] { Guard(0), Guard(1), Guard(2) }) Kill(guard);
        Assert.Equal("3", gc.GameUI_Texts[0].text);
        Assert.Empty(gc.indicat.GetComponent<Indicator>().Enemies);
        Assert.NotNull(GameObject.Find("Money(Clone)"));
        Assert.NotNull(GameObject.Find("Bar(Clone)"));
        Assert.NotNull(GameObject.Find("Key(Clone)"));
        Assert.Null(GameObject.Find("Pistol(Clone)"));
        Engine.Run(2.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void Guards_drop_cash_instead_of_a_weapon_the_player_has_matched()
    {
        // Weapon 1 is what the bat pickup stores; the knife guard then drops cash instead of a
        // bar, and the second Kill(Guard(1)) hits the former Guard(2), which drops a pistol.
        PlayerPrefs.SetInt("Weapon", 1);
        Kill(Guard(1));
        Kill(Guard(1));
        Assert.Null(GameObject.Find("Bar(Clone)"));
        Assert.NotNull(GameObject.Find("Money(Clone)"));
        Assert.NotNull(GameObject.Find("Pistol(Clone)"));
    }

    [Fact]
    public void Pickups_arm_pay_heal_and_are_removed()
    {
        DemoRpgCharaCS chara = scene.Player.GetComponent<DemoRpgCharaCS>();
        // Drop_Objs[0] shows the player's bat and stores Weapon 1, with the pickup sound played on
        // the controller; Drop_Objs[2] stores Weapon 3 and WeaponPicked 2.
        GameObject bat = Drop(gc.Drop_Objs[0]);
        Assert.True(Engine.Contact(scene.Player, bat));
        Assert.True(bat == null);
        Assert.True(chara.Bat.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));
        Assert.Contains(scene.Player.GetComponent<Detection>().PickUpSound, Host.Played(gc));
        Engine.Contact(scene.Player, Drop(gc.Drop_Objs[2]));
        Assert.Equal(3, PlayerPrefs.GetInt("Weapon"));
        Assert.Equal(2, PlayerPrefs.GetInt("WeaponPicked"));

        // Drop_Objs[4] adds 100 cash (250 to 350), and its message is hidden again within 1.6 s.
        PlayerPrefs.SetInt("Cash", 250);
        Engine.Contact(scene.Player, Drop(gc.Drop_Objs[4]));
        Assert.Equal(350, PlayerPrefs.GetInt("Cash"));
        Assert.True(gc.Cash_Msg.activeSelf);
        Engine.Run(1.6f);
        Assert.False(gc.Cash_Msg.activeSelf);

        // 30 damage leaves 70, and the medkit brings health back to 100.
        gc.Damage(30);
        Engine.Contact(scene.Player, Drop(gc.Medkit));
        Assert.Equal(100f, gc.HealthValue);
    }

    [Fact]
    public void The_key_completes_the_level_and_unlocks_the_next()
    {
        // The key is taken at 5.1 s elapsed. The completion event and a video ad are asked for at
        // once, but the completed panel shows only 2.1 s later, at 7.2 s. The panel then shows "7
        // Secs" and an accuracy of 70 to 89 %, level 2 is unlocked and timeScale is 0.
        Engine.Run(5f);
        Engine.Contact(scene.Player, Drop(gc.Drop_Objs[3]));
        Assert.True(Host.Asked("LogEvent Level 1 Completed") && Host.Asked("ShowVideoAds Unity"));
        Assert.Contains(SoundController.instance.GameUp, Host.Played(SoundController.instance));
        Assert.False(gc.Lvl_Completed.activeSelf);
        Engine.Run(2.1f);
        Assert.True(gc.Lvl_Completed.activeSelf);
        Assert.Equal("7 Secs", gc.T.text);
        Assert.InRange(int.Parse(gc.Acc.text.TrimEnd('%')), 70, 89);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel1"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Finishing_the_15th_level_unlocks_mission_2_and_never_lowers_the_unlocked_stage()
    {
        Host.Reset();
        // A stored 20 is above what finishing level 15 unlocks, so it must stay 20 while mission 2
        // is unlocked as "2_1"; GameUp is started directly rather than through the key.
        PlayerPrefs.SetInt("UnlockedLevel1", 20);
        Game_Controller c = Scenes.Gameplay(15).Controller;
        Engine.Run(0.1f);
        c.startActionOfTheGame("GameUp");
        Engine.Run(2.1f);
        Assert.Equal("2_1", PlayerPrefs.GetString("unlockedMissions"));
        Assert.Equal(20, PlayerPrefs.GetInt("UnlockedLevel1"));
    }

    [Fact]
    public void Pause_stops_the_clock_and_resume_restarts_it()
    {
        // Pausing at 0.1 s brings up the pause panel, hides the gameplay panel and asks for one of
        // two pause ad kinds.
        gc.Level_Paused();
        Assert.True(gc.Lvl_Paused.activeSelf && !gc.Gameplay_Panel.activeSelf);
        Assert.True(Host.Asked("OnPauseAds 2") || Host.Asked("OnPauseAds 3"));
        // After 3 s paused the clock still reads 29; 1.5 s after resuming it reads 28, so only
        // unpaused time counts.
        Engine.Run(3f);
        Assert.Equal("29 Secs", gc.GameUI_Texts[3].text);
        gc.ResumeBtn();
        Engine.Run(1.5f);
        Assert.Equal("28 Secs", gc.GameUI_Texts[3].text);
        Assert.True(gc.Gameplay_Panel.activeSelf && !gc.Lvl_Paused.activeSelf);
    }

    [Fact]
    public void Game_over_offers_a_video_continue_that_revives_the_player()
    {
        PlayerPrefs.SetInt("Cash", 600);
        // 200 damage empties health, and a further Damage(1) comes while health is already 0.
        gc.Damage(200);
        gc.Damage(1);
        Engine.Run(2.1f);
        Assert.True(gc.Lvl_Failed.activeSelf);
        Assert.Equal("600", gc.Cash_Txt.text);
        // With an ad ready (Host.Reset sets Ready), the video continue button shows and the cash
        // one does not.
        Assert.True(gc.ContinueBtns[0].activeSelf && !gc.ContinueBtns[1].activeSelf);
        gc.Vid_Continue_Btn();
        Assert.True(gc.ContinueBtns[2].activeSelf);
        // Continue restores 50 health, closes the failed panel, stops the action camera and clears
        // Dead; 0.1 s later the clock shows 99.
        gc.Continue();
        Assert.Equal(50f, gc.HealthValue);
        Assert.False(gc.Lvl_Failed.activeSelf);
        Assert.False(gc.ActionOfTheGame.GetComponent<ActionCameraOnEnd>().ActionCamera.activeSelf);
        Assert.False(scene.Player.GetComponent<Animator>().GetBool("Dead"));
        Engine.Run(0.1f);
        Assert.Equal("99 Secs", gc.GameUI_Texts[3].text);
    }

    [Fact]
    public void Continue_needs_a_finished_video_or_500_cash()
    {
        // A skipped video does not bring up ContinueBtns[2].
        Advertisement.Result = ShowResult.Skipped;
        gc.Vid_Continue_Btn();
        Assert.False(gc.ContinueBtns[2].activeSelf);

        // With no ad ready, game over offers the cash button. 499 is refused with a message; 600
        // pays 500 and leaves 100.
        Advertisement.Ready = false;
        PlayerPrefs.SetInt("Cash", 499);
        gc.startActionOfTheGame("GameOver");
        Assert.True(gc.ContinueBtns[1].activeSelf);
        gc.Cash_Continue_Btn();
        Assert.Equal("SORRY,NOT ENOUGH CASH!", gc.Msg_Txt.text);
        Assert.False(gc.ContinueBtns[2].activeSelf);
        PlayerPrefs.SetInt("Cash", 600);
        gc.Cash_Continue_Btn();
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(gc.ContinueBtns[2].activeSelf);
    }

    [Fact]
    public void Restart_and_menu_load_through_the_loading_screen()
    {
        // Restart shows the loading screen and asks for a static AdMob ad and for the banner to be
        // hidden. By 0.3 s the bar is at 0.9 and exactly one "ShowVideoAds Unity" request has been
        // recorded.
        gc.RestartBtn();
        Assert.True(gc.LoadingObj.activeSelf);
        Assert.True(Host.Asked("ShowStaticAd Admob") && Host.Asked("HideBanner"));
        Engine.Run(0.3f);
        Assert.Equal(0.9f, gc.LoadingObj.GetComponent<LaodingScene>().LoadingBar.fillAmount, 3);
        Assert.Single(IntegrationManager.Instance.Asked, "ShowVideoAds Unity");
        // Menu asks for the banner again, and 0.3 s later MainMenu is the loaded level.
        gc.MenuBtn();
        Assert.True(Host.Asked("ShowBanner"));
        Engine.Run(0.3f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Distance_to_the_nearest_living_guard_is_shown()
    {
        // The distance is shown with two integer digits and one decimal: 8 m to the nearest guard,
        // then 10 m once the knife guard is dead and a frame has updated the text.
        Assert.Equal("08.0 m", gc.distanceOfNextEnemyTxt.text);
        Kill(Guard(1));
        Engine.Frame();
        Assert.Equal("10.0 m", gc.distanceOfNextEnemyTxt.text);
    }

    [Fact]
    public void Alerting_all_cruisers_switches_off_their_front_views()
    {
        // Alerting all cruisers turns off the BoxCollider of the cruiser's front view.
        gc.Alert_AllCrusiers();
        Assert.False(scene.Cruiser.GetComponent<Enemy_FrontView>().FrontView.GetComponent<BoxCollider>().enabled);
    }
}
