/*
 * Plays levels through the Play helpers and checks gameplay end to end. It covers wave spawning
 * and the remaining-enemies counter, the per-gun counts in CurrentAvailableBullets and
 * GunAmmoArray, firing by pointer down and up on FireArea, reloads, gun switching and buying ammo,
 * each enemy type's movement and attacks, player death and level fail, level completion and its
 * reward, and boosters and grenades. Each test calls Launch, often with a lambda that sets
 * UserPrefs, then PlayLevel, and advances simulated time with Game.Wait or with WaitFor, whose
 * result is asserted true for an event expected within the given seconds and false for one that
 * must not happen in that time. Many tests raise the player's health to 1000 so enemy attacks
 * cannot end the level mid-test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    [Fact]
    public void LevelStartActivatesThePlayerCountsTheEnemiesAndSpawnsTheWaves()
    {
        // Choosing player 1 makes Player1 the active player, and no Player0 is live.
        Launch(() => UserPrefs.currentPlayer = 1);
        PlayLevel(1);
        Assert.Equal("Player1", Refs.Player.name);
        Assert.Null(Named("Player0"));
        Assert.Equal(100, Refs._PlayerHealth.health);
        // Level 1 starts with four of four enemies remaining. The first enemy appears within 2 s
        // together with the wave sound, and the second appears within 3 s more.
        Assert.Equal("4/4", TextOf("RemainingEnemies"));
        Assert.True(WaitFor(() => Enemies().Count == 1, 2));
        Assert.True(Played("_ZombieWaveSound"));
        Assert.True(WaitFor(() => Enemies().Count == 2, 3));
        Refs._PlayerHealth.health = 1000;

        // ShootNearest is given 15 and a stop condition and keeps shooting until currentWave
        // reaches 1. The two kills take the counter from 4/4 to 2/4.
        ShootNearest(15, () => Refs._EnemyWaveSys.currentWave == 1);
        Assert.Equal("2/4", TextOf("RemainingEnemies"));
        Assert.Equal(1, Refs._EnemyWaveSys.currentWave);
        Assert.True(WaitFor(() => Enemies().Any(e => e.name == "FastZombie(Clone)"), 4));
        Game.Wait(0.1f);
        // Twenty damage kills an enemy outright, so the counter drops by one, to 1/4.
        Enemies()[0].GetComponent<HealthBar>().ReduceHealth(20);
        Assert.Equal("1/4", TextOf("RemainingEnemies"));
    }

    [Fact]
    public void LevelStartTopsUpEveryGunsClipFromItsReserve()
    {
        Launch(() =>
        {
            // Guns 1 and 3 start with part-filled counts, and gun 3's GunAmmoArray entry holds
            // only 1.
            UserPrefs.CurrentAvailableBullets[1] = 4;
            UserPrefs.CurrentAvailableBullets[3] = 10;
            UserPrefs.GunAmmoArray[3] = 1;
        });
        PlayLevel(0);
        Assert.Equal(Constants.MaxClipSize[0], UserPrefs.CurrentAvailableBullets[0]);
        Assert.Equal(Constants.MaxClipSize[1], UserPrefs.CurrentAvailableBullets[1]);
        // Gun 3 gains just the 1 from GunAmmoArray[3], so 10 + 1 = 11, while guns 0 and 1 reach
        // their MaxClipSize.
        Assert.Equal(11, UserPrefs.CurrentAvailableBullets[3]);
        // Level start also reselects the default gun.
        Assert.Equal(Constants.DefaultGun, Constants.selectedGun);
    }

    /// <summary>
    /// Counts live objects carrying MoveBullet, that is, bullets in flight.
    /// </summary>
    static int Bullets() => Host.Live().Count(g => g.GetComponent<MoveBullet>() != null);

    /// <summary>
    /// Counts the enabled images named Bullet under Shells plus the gun index; the pistol test
    /// expects this to equal the gun's CurrentAvailableBullets.
    /// </summary>
    static int Loaded(int gun) => Named("Shells" + gun).GetComponentsInChildren<Image>().Count(i => i.name == "Bullet" && i.enabled);

    [Fact]
    public void PointerDownAimsAndFiresThePistolUntilPointerUp()
    {
        Launch();
        PlayLevel(0, 3);
        Refs._PlayerHealth.health = 1000;
        var zombie = Enemies()[0];
        // The point one unit above the zombie becomes screen pixels through the camera's
        // orthographic WorldToScreenPoint, and those pixels are the x and y of the down command.
        var at = Camera.main.WorldToScreenPoint(zombie.transform.position + Vector3.up);
        Run($"down FireArea {at.x} {at.y}");
        Assert.True(Variables.shouldFire);
        // Pressing over the zombie both starts firing and makes the zombie the gun's target.
        Assert.Equal(zombie.transform, Refs.Player.GetComponent<GunController>().TargetPos);
        Game.Wait(0.3f);
        Assert.True(Bullets() > 0);
        Assert.True(UserPrefs.CurrentAvailableBullets[0] < Constants.MaxClipSize[0]);
        Assert.Equal(UserPrefs.CurrentAvailableBullets[0], Loaded(0));
        // The pistol spends from CurrentAvailableBullets, while its GunAmmoArray entry stays at
        // MaxAmmoPerGun[0].
        Assert.Equal(Constants.MaxAmmoPerGun[0], UserPrefs.GunAmmoArray[0]);
        Assert.True(WaitFor(() => zombie.GetComponent<HealthBar>()._Health < 20, 1));
        Assert.True(Played("PistolShot"));

        Run("down FireArea 640 650");
        // A press at 640, 650 targets Background Position Reference Object instead of an enemy.
        Assert.Equal("Background Position Reference Object", Refs.Player.GetComponent<GunController>().TargetPos.name);
        Game.Wait(0.3f);
        // After more firing at that point, only one such object is live.
        Assert.Single(Host.Live(), g => g.name == "Background Position Reference Object");
        Run("up FireArea");
        Assert.False(Variables.shouldFire);
        Game.Wait(0.5f);
        int left = Bullets();
        Game.Wait(0.5f);
        // Bullets already in flight may remain after pointer up, but the count must not grow
        // between the two checks half a second apart.
        Assert.True(Bullets() <= left);
    }

    [Fact]
    public void EachGunSpendsItsOwnAmmo()
    {
        Launch(() =>
        {
            // Every gun from 1 to TOTAL_GUNS - 1 is unlocked, and gun 0 is left as it is.
            for (int i = 1; i < Constants.TOTAL_GUNS; i++) UserPrefs.GunUnlockArray[i] = true;
            UserPrefs.currentGun = 2;
        });
        PlayLevel(0, 3);
        Refs._PlayerHealth.health = 1000;
        Run("down FireArea 1100 360");
        // One shotgun shot spawns five bullets but costs a single unit from both GunAmmoArray[2]
        // and CurrentAvailableBullets[2].
        Assert.True(WaitFor(() => Bullets() == 5, 1));
        Assert.Equal(Constants.MaxAmmoPerGun[2] - 1, UserPrefs.GunAmmoArray[2]);
        Assert.Equal(Constants.MaxClipSize[2] - 1, UserPrefs.CurrentAvailableBullets[2]);
        Assert.True(Played("ShotGunShot"));
        Run("up FireArea");

        foreach (var gun in new[] { 1, 3 })
        {
            Game.Wait(1.5f);
            // Gun0 then ChangeGun, then setting currentGun directly, then SelectedGun is the
            // sequence these tests use to equip a chosen gun.
            Run("press Gun0", "press ChangeGun");
            UserPrefs.currentGun = gun;
            Run("press SelectedGun", "down FireArea 1100 360");
            Game.Wait(0.6f);
            Run("up FireArea");
            Assert.Equal(gun, Constants.selectedGun);
            // Each gun lowers only its own GunAmmoArray entry.
            Assert.True(UserPrefs.GunAmmoArray[gun] < Constants.MaxAmmoPerGun[gun]);
        }
        Assert.True(Played("SMGShot"));
        Assert.True(Played("RPGShot"));
    }

    [Fact]
    public void ReloadTopsTheClipUpFromTheReserve()
    {
        Launch(() =>
        {
            UserPrefs.GunUnlockArray[1] = true;
            UserPrefs.currentGun = 1;
        });
        PlayLevel(0);
        Run("down FireArea 1100 650");
        Game.Wait(1);
        Run("up FireArea");
        int spent = Constants.MaxAmmoPerGun[1] - UserPrefs.GunAmmoArray[1];
        // After a second of holding fire, the clip is between 0 and three below MaxClipSize[1], so
        // at least three rounds went out.
        Assert.InRange(UserPrefs.CurrentAvailableBullets[1], 0, Constants.MaxClipSize[1] - 3);
        // With no press, the clip returns to CurrentClipSize[1] within 3 s.
        Assert.True(WaitFor(() => UserPrefs.CurrentAvailableBullets[1] == UserPrefs.CurrentClipSize[1], 3));

        // GunAmmoArray[1] is unchanged by the reload, so the refill does not spend from it.
        Assert.Equal(Constants.MaxAmmoPerGun[1] - spent, UserPrefs.GunAmmoArray[1]);
        Game.Wait(0.1f);
        Assert.True(Refs.Player.GetComponent<Animator>().GetBool("Idle"));
        Assert.False(Refs.Player.GetComponent<Animator>().GetBool("Reload"));
        Assert.True(Played("SMGReload"));
    }

    [Fact]
    public void EmptyingTheClipWhileFiringReloadsAndFiresAgain()
    {
        Launch();
        PlayLevel(0);
        // This is set after PlayLevel because level start refills the clip.
        UserPrefs.CurrentAvailableBullets[0] = 1;
        Run("down FireArea 1100 650");
        Assert.True(WaitFor(() => UserPrefs.CurrentAvailableBullets[0] == 0, 1));
        var animator = Refs.Player.GetComponent<Animator>();
        Assert.True(WaitFor(() => animator.GetBool("Reload"), 1));
        // While the pointer is still held, the gun reloads and then shoots again with rounds in
        // the clip.
        Assert.True(WaitFor(() => animator.GetBool("Shoot") && UserPrefs.CurrentAvailableBullets[0] > 0, 1));
        Run("up FireArea");
    }

    [Fact]
    public void HudGunButtonsSwitchGunsAndAnEmptyGunOffersAmmo()
    {
        Launch(() =>
        {
            UserPrefs.GunUnlockArray[1] = true;
            // Gun 1 is both the current and the second gun, with an empty GunAmmoArray entry and
            // 10 coins.
            UserPrefs.currentGun = UserPrefs.secondGun = 1;
            UserPrefs.GunAmmoArray[1] = 0;
            UserPrefs.totalCoins = 10;
        });
        PlayLevel(0);
        Assert.True(Named("Gun1").activeSelf);
        Run("press Gun0");
        Assert.Equal(0, Constants.selectedGun);
        // Selecting the pistol sets CurrentGunDamage to 0.5.
        Assert.Equal(0.5f, Constants.CurrentGunDamage);

        // Short of coins, Buy opens OutOfCoins and play goes on.
        Run("press SelectedGun", "press Buy");
        Assert.NotNull(Tagged(Tags.OutOfCoins));
        Assert.Equal(1, Time.timeScale);
        Run("press Close");
        UserPrefs.totalCoins = 100;
        Run("press SelectedGun");
        // With 100 coins, SelectedGun on the empty gun opens BuyAmmo and sets timeScale to 0.
        Assert.NotNull(Tagged(Tags.BuyAmmo));
        Assert.Equal(0, Time.timeScale);
        Run("press Buy");
        Assert.Equal(1, Time.timeScale);
        // Buy restores timeScale, costs 50 coins (100 to 50), sets GunAmmoArray[1] to 13 and
        // equips gun 1.
        Assert.Equal(50, UserPrefs.totalCoins);
        Assert.Equal(13, UserPrefs.GunAmmoArray[1]);
        Assert.Equal(1, Constants.selectedGun);
        var animator = Refs.Player.GetComponent<Animator>();
        // Gun index 1 sets the animator's Gun2 bool, and its GreenGunSpeed comes from
        // GreenGun[0].AnimSpeed.
        Assert.True(animator.GetBool("Gun2"));
        Assert.Equal(Refs.Player.GetComponent<GunUpgradeController>().GreenGun[0].AnimSpeed, animator.GetFloat("GreenGunSpeed"));

        Run("press ChangeGun");
        // ChangeGun puts UserPrefs.SelectedGun back to the default gun.
        Assert.Equal(Constants.DefaultGun, UserPrefs.SelectedGun);
        Run("press Gun1");
        Assert.Equal(1, Constants.selectedGun);
        UserPrefs.GunAmmoArray[1] = 0;
        Run("down FireArea 1100 650");
        // Firing with gun 1 emptied again switches to the default gun at once.
        Assert.Equal(Constants.DefaultGun, Constants.selectedGun);
        Run("up FireArea");
    }

    [Fact]
    public void QuickReloadFillsTheClipOrOpensTheShopWhenNoneLeft()
    {
        Launch(() =>
        {
            UserPrefs.QuickReloadBoosters = 1;
            UserPrefs.CurrentAvailableBullets[0] = 3;
        });
        PlayLevel(0);
        Run("press QuickReload");
        // One booster fills the clip to CurrentClipSize[0], and both the count and its label drop
        // to 0.
        Assert.Equal(UserPrefs.CurrentClipSize[0], UserPrefs.CurrentAvailableBullets[0]);
        Assert.Equal(0, UserPrefs.QuickReloadBoosters);
        Assert.Equal("0", TextOf("QuickReloads"));
        Run("press QuickReload");
        Assert.Equal(0, Time.timeScale);
        // With no boosters left, the press pauses time and opens GunSelectionMenu's explosive
        // panel.
        Assert.True(Find<GunSelectionMenu>().ExplosivePanel.activeSelf);
    }

    [Fact]
    public void ZombiesWalkToThePlayerBiteAndDieAtZeroHealth()
    {
        Launch();
        PlayLevel(0);
        Assert.True(WaitFor(() => Enemies().Count == 1, 2));
        var zombie = Enemies()[0].GetComponent<EnemyAttackManager>();
        float start = zombie.transform.position.x;
        Game.Wait(1);
        // The zombie walks toward lower x.
        Assert.True(zombie.transform.position.x < start);
        Assert.True(WaitFor(() => zombie.hasReachedTarget, 8));
        float health = Refs._PlayerHealth.health;
        Assert.True(WaitFor(() => Refs._PlayerHealth.health < health, 2));
        // A single bite removes exactly the zombie's DamagePower.
        Assert.Equal(health - zombie.DamagePower, Refs._PlayerHealth.health);
        // The bar's fill is health / 100, so 100 health shows as 1.
        Assert.Equal(Refs._PlayerHealth.health / 100, Named("HealthBar").GetComponent<Image>().fillAmount, 3);

        zombie.GetComponent<HealthBar>().ReduceHealth(20);
        Assert.Equal("Untagged", zombie.tag);
        Assert.False(zombie.shouldMove);
        // Twenty damage untags and stops the zombie and takes level 0's counter from 2/2 to 1/2.
        Assert.Equal("1/2", TextOf("RemainingEnemies"));
        Assert.True(WaitFor(() => zombie == null, 3));
        // The dead zombie is destroyed within 3 s, and a DeathEffect clone is live.
        Assert.Contains(Host.Live(), g => g.name == "DeathEffect(Clone)");
    }

    [Fact]
    public void AShooterWalksToASideTriggerAndFiresAtThePlayer()
    {
        Launch();
        PlayLevel(2);
        Refs._PlayerHealth.health = 1000;
        Assert.True(WaitFor(() => Enemies().Any(e => e.GetComponent<EnemyFire>()), 4));
        var shooter = Enemies().First(e => e.GetComponent<EnemyFire>()).GetComponent<EnemyFire>();
        Assert.True(WaitFor(() => shooter.canShoot, 6));
        // Once canShoot is set the shooter is kinematic, and the physics step then leaves its
        // position alone, which the unchanged x below confirms.
        Assert.True(shooter.GetComponent<Rigidbody>().isKinematic);
        float x = shooter.transform.position.x;
        Assert.True(WaitFor(() => Refs._PlayerHealth.health < 1000, 3));
        Assert.Equal(x, shooter.transform.position.x);
        // The player's current gun aims at the shooter's bulletPosition object.
        Assert.Equal(shooter.bulletPosition.gameObject, Refs._playerController._currentGun.GunTarget);

        shooter.GetComponent<HealthBar>().ReduceHealth(20);
        var fired = Host.Live().Where(g => g.GetComponent<HitEffect>()).ToList();
        // HitEffect objects present at the kill are snapshotted first, and no new one may appear
        // in the 3 s after it.
        Assert.False(WaitFor(() => Host.Live().Any(g => g.GetComponent<HitEffect>() && !fired.Contains(g)), 3));
    }

    [Fact]
    public void ABikeRiderTurnsItsWheelsUntilItStopsThenFiresInBursts()
    {
        Launch();
        PlayLevel(3);
        Refs._PlayerHealth.health = 1000;
        Assert.True(WaitFor(() => Enemies().Any(e => e.GetComponent<BikeFire>()), 3));
        var bike = Enemies().First(e => e.GetComponent<BikeFire>());
        var wheel = bike.GetComponentInChildren<WheelRotation>();
        Game.Wait(0.2f);
        Assert.True(wheel.ShouldRotate);
        Assert.True(WaitFor(() => bike.GetComponent<EnemyFire>().canShoot, 6));
        Game.Wait(0.1f);
        // The wheel stops turning once the bike can shoot, and the Shoot bool is set.
        Assert.False(wheel.ShouldRotate);
        Assert.True(bike.GetComponent<Animator>().GetBool("Shoot"));
        Assert.True(WaitFor(() => Refs._PlayerHealth.health < 1000, 3));
    }

    [Fact]
    public void AWolfRunsAtThePlayerAndItsBiteHurtsAndShakesTheCamera()
    {
        Launch();
        PlayLevel(4);
        Refs._PlayerHealth.health = 1000;
        Assert.True(WaitFor(() => Enemies().Any(e => e.GetComponent<AnimalController>()), 3));
        var wolf = Enemies().First(e => e.GetComponent<AnimalController>()).GetComponent<AnimalController>();
        Game.Wait(0.1f);
        Assert.True(wolf.GetComponent<Animator>().GetBool("Run"));
        Assert.True(WaitFor(() => !wolf.isEnemyMoving, 8));
        // When isEnemyMoving goes false on arrival, the wolf switches from Run to Attack.
        Assert.True(wolf.GetComponent<Animator>().GetBool("Attack"));
        Assert.True(WaitFor(() => Refs._PlayerHealth.health < 1000, 2));
        Assert.True(Camera.main.GetComponent<CameraShaker>().shaketrue);
        Assert.Equal(0.5f, BleedBehavior.BloodAmount);
        // A bite shakes the camera, sets BloodAmount to 0.5 and plays the WolfBite clip.
        Assert.Contains(wolf.GetComponent<AudioSource>().played, c => c.name == "WolfBite");

        // A second wolf, killed as it runs, reaches the player and never attacks.
        var dead = Object.Instantiate(Refs._EnemyWaveSys._EnemiesPerLevel[4].EnemyWavesPerLevel[0].Enemies[0]._Enemy, new Vector3(-3, 0, 0), Quaternion.identity);
        Game.Wait(0.1f);
        dead.GetComponent<HealthBar>().ReduceHealth(20);
        // The null check is needed because the dead wolf is destroyed, and the assertion requires
        // that Attack is never set within 2 s.
        Assert.False(WaitFor(() => dead != null && dead.GetComponent<Animator>().GetBool("Attack"), 2));

        // A wolf still running when the player dies stops where it is.
        var running = Object.Instantiate(Refs._EnemyWaveSys._EnemiesPerLevel[4].EnemyWavesPerLevel[0].Enemies[0]._Enemy, new Vector3(6, 0, 0), Quaternion.identity);
        Game.Wait(0.1f);
        // A thousand damage kills the player while this wolf is still running.
        Refs._PlayerHealth.ReduceHealth(1000);
        var at = running.transform.position;
        Game.Wait(1);
        Assert.Equal(at, running.transform.position);
        Assert.False(running.GetComponent<Animator>().GetBool("Attack"));
    }

    [Fact]
    public void TheDroneBossDriftsAndItsShotsHurtThePlayer()
    {
        Launch();
        PlayLevel(5);
        Refs._PlayerHealth.health = 1000;
        var drone = Find<FlyEnemy>();
        Assert.NotNull(drone);
        // The drone is live right after PlayLevel(5), and level 5 counts five enemies.
        Assert.Equal("5/5", TextOf("RemainingEnemies"));
        var start = drone.transform.position;
        Assert.True(WaitFor(() => Find<EnemyMoveBullet>() != null, 3));
        // Within 3 s the drone has fired an EnemyMoveBullet and has moved from where it started.
        Assert.NotEqual(start, drone.transform.position);
        Assert.True(WaitFor(() => Refs._PlayerHealth.health < 1000, 4));
        drone.GetComponent<HealthBar>().ReduceHealth(20);
        Assert.Equal("4/5", TextOf("RemainingEnemies"));
        Assert.True(WaitFor(() => drone == null, 3));
    }

    [Fact]
    public void AtZeroHealthThePlayerDiesTheEnemiesIdleAndLevelFailFollows()
    {
        Launch();
        PlayLevel(0);
        Assert.True(WaitFor(() => Enemies().Count == 1, 2));
        var zombie = Enemies()[0].GetComponent<EnemyAttackManager>();
        Game.Wait(0.1f);
        Refs._PlayerHealth.ReduceHealth(55);
        // After this first hit, currentBooster is healthBooster.
        Assert.Equal(BoosterController.AllBoosters.healthBooster, Refs._BoosterController.currentBooster);
        Refs._PlayerHealth.ReduceHealth(20);
        Assert.False(Refs.isPlayerAlive);
        Assert.False(zombie.shouldMove);
        Assert.True(zombie.GetComponent<Animator>().GetBool("Idle"));
        Assert.Equal("Untagged", Refs.Player.tag);
        Assert.True(Refs.Player.GetComponent<Animator>().GetBool("Death"));
        // Death untags the player, sets the Death bool, idles the zombie and empties the health
        // bar.
        Assert.Equal(0, Named("HealthBar").GetComponent<Image>().fillAmount);
        Game.Wait(3.5f);
        Assert.Null(Tagged(Tags.LevelFail));
        Game.Wait(1);
        // LevelFail appears between 3.5 s and 4.5 s after death, and the log line names level 0.
        Assert.NotNull(Tagged(Tags.LevelFail));
        Assert.True(Variables.isLevelFailed);
        Assert.Contains("GamePlay:LevelFail:0", Log.ToString());
    }

    [Fact]
    public void ClearingTheLastWavePaysCoinsAndTheLevelCompletePopupAdvances()
    {
        Launch();
        PlayLevel(0);
        Refs._PlayerHealth.health = 1000;
        // The stop condition holds once both of level 0's enemies are dead and the counter reads
        // 0/2, before the LevelComplete popup appears.
        ShootNearest(20, () => Refs._EnemyWaveSys.currentWave == 0 && Enemies().Count == 0 && Tagged(Tags.LevelComplete) == null && TextOf("RemainingEnemies") == "0/2");
        Assert.True(WaitFor(() => Tagged(Tags.LevelComplete) != null, 3));
        Game.Wait(0.1f);
        // Coins go from 0 to levelCompleteReward, and currentLevel and selectedLevel advance to 1.
        Assert.Equal(Constants.levelCompleteReward, UserPrefs.totalCoins);
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.Equal(1, Constants.selectedLevel);
        Assert.Contains("Leaderboard: score 2", Log.ToString());
        Assert.Contains("GamePlay:LevelComplete:1", Log.ToString());
        Assert.True(Variables.isLevelComplete);
        // The popup shows the FastZombie sprite, the enemy that the first test sees spawn in level
        // 1.
        Assert.Equal("FastZombie", Named("EnemyImage").GetComponent<Image>().sprite.name);
        Assert.Null(Named("LevelCompleteText"));
        Assert.True(Named("Next").activeSelf);

        Run("press Next");
        Game.Wait(0.5f);
        Assert.Equal(Constants.GamePlay, Host.ActiveScene);
        // Next reloads the GamePlay scene, which then counts level 1's 4/4.
        Assert.Equal("4/4", TextOf("RemainingEnemies"));
    }

    [Fact]
    public void TheNextButtonIsHiddenAfterTheEpisodesLastLevel()
    {
        Launch(() => UserPrefs.currentLevel = Constants.levelsPerEpisode - 1);
        PlayLevel(Constants.levelsPerEpisode - 1);
        // The level-complete popup is shown directly, without killing any enemies.
        Refs.ShowLevelComplete(0);
        Game.Wait(0.1f);
        Assert.Equal(Constants.levelsPerEpisode, Constants.selectedLevel);
        Assert.Null(Named("Next"));
        // selectedLevel moves one past the episode's last index, the Next button is absent, and
        // LevelCompleteText appears in its place.
        Assert.NotNull(Named("LevelCompleteText"));
    }

    [Fact]
    public void BoostersComeAfter20To44SecondsAndATappedOneFliesOffAndAdds()
    {
        Launch();
        PlayLevel(0);
        Refs._PlayerHealth.health = 1000;
        // The booster type is fixed to QuickReload, which produces ReloadBooster.
        Refs._BoosterController.currentBooster = BoosterController.AllBoosters.QuickReload;
        float start = Time.time;
        Assert.True(WaitFor(() => Tagged(Tags.Booster) != null, 45));
        // The bounds of 19.5 to 45 s leave half a second on each side of the 20 to 44 s named in
        // the test.
        Assert.InRange(Time.time - start, 19.5f, 45);
        var booster = Tagged(Tags.Booster);
        Assert.Equal("ReloadBooster(Clone)", booster.name);
        // The regex takes the rest of the show output's "ReloadBooster at" line, and those are the
        // screen coordinates passed to down.
        var at = Regex.Match(Run("show"), "ReloadBooster at (.+)\n").Groups[1].Value;
        Run($"down FireArea {at}", "up FireArea");
        // Tapping a booster does not start firing.
        Assert.False(Variables.shouldFire);
        var from = booster.transform.position;
        Game.Wait(0.5f);
        Assert.NotEqual(from, booster.transform.position);
        Game.Wait(0.6f);
        Assert.True(booster == null);
        Assert.Equal(1, UserPrefs.QuickReloadBoosters);
        // The tapped booster moves within 0.5 s, is gone 0.6 s later and adds one quick reload to
        // the count and its label.
        Assert.Equal("1", TextOf("QuickReloads"));
    }

    [Fact]
    public void AnAmmoBoosterIsCappedAndAnUntappedOneLeavesAfterSixSeconds()
    {
        Launch(() => UserPrefs.GunAmmoArray[1] = Constants.MaxAmmoPerGun[1] - 10);
        PlayLevel(0);
        var smg = Object.Instantiate(Refs._BoosterController.SMGBooster);
        Game.Wait(0.1f);
        smg.GetComponent<BoosterManager>().OnBtnClick();
        Game.Wait(1);
        // Starting 10 below the maximum, GunAmmoArray[1] ends at exactly MaxAmmoPerGun[1].
        Assert.Equal(Constants.MaxAmmoPerGun[1], UserPrefs.GunAmmoArray[1]);
        Assert.True(smg == null);

        var health = Object.Instantiate(Refs._BoosterController.HealthBooster);
        Game.Wait(5.5f);
        Assert.Equal(new Vector3(2, 3, 0), health.transform.position);
        Game.Wait(1);
        // The untapped health booster stays at (2, 3, 0) for 5.5 s, has moved by 6.5 s and is gone
        // by 7.5 s.
        Assert.NotEqual(new Vector3(2, 3, 0), health.transform.position);
        Game.Wait(1);
        Assert.True(health == null);
    }

    [Fact]
    public void ADroppedGrenadeIsThrownArcsAndKillsTheEnemiesInRange()
    {
        Launch(() => UserPrefs.grenadeBoosters = 1);
        PlayLevel(0);
        Refs._PlayerHealth.health = 1000;
        Assert.True(WaitFor(() => Enemies().Count == 1, 2));
        var zombie = Enemies()[0];
        // The throw is aimed only after the zombie has reached the player.
        Assert.True(WaitFor(() => zombie.GetComponent<EnemyAttackManager>().hasReachedTarget, 8));
        var at = Camera.main.WorldToScreenPoint(zombie.transform.position + Vector3.up);
        Run("down Grenade 100 100");
        // Pressing Grenade sets its image's alpha to 1.
        Assert.Equal(1, Named("Grenade").GetComponent<Image>().alpha);
        Run($"up Grenade {at.x} {at.y}");
        Assert.True(WaitFor(() => Find<GernadeMovement>() != null, 1));
        Assert.Equal(0, UserPrefs.grenadeBoosters);
        Assert.Equal("0", TextOf("GrenadeCount"));
        var grenade = Find<GernadeMovement>().transform;
        float y = grenade.position.y;
        Game.Wait(0.3f);
        // Releasing over the zombie spends the one grenade, and the grenade's y rises during the
        // first 0.3 s of its arc.
        Assert.True(grenade.position.y > y);
        Assert.True(WaitFor(() => zombie.GetComponent<HealthBar>()._Health == 0, 2));
        Assert.True(Played("SmallExplosion"));
        // The explosion takes the zombie's health to 0, plays SmallExplosion and leaves 1/2.
        Assert.Equal("1/2", TextOf("RemainingEnemies"));

        Run("down Grenade 100 100");
        Assert.Equal(0, Time.timeScale);
        // With no grenades left, the press pauses time and opens the explosive panel.
        Assert.True(Find<GunSelectionMenu>().ExplosivePanel.activeSelf);
    }

    [Fact]
    public void FiringFlashesTheMuzzleAndHitsLeaveAnImpact()
    {
        Launch();
        PlayLevel(0, 3);
        Refs._PlayerHealth.health = 1000;
        var at = Camera.main.WorldToScreenPoint(Enemies()[0].transform.position + Vector3.up);
        Run($"down FireArea {at.x} {at.y}");
        Assert.True(WaitFor(() => Host.Live().Any(g => g.name == "Flash(Clone)"), 1));
        Assert.Contains(Host.Live(), g => g.name == "MuzzleFlash0(Clone)");
        Assert.True(WaitFor(() => Host.Live().Any(g => g.name == "Impact(Clone)"), 1));
        Run("up FireArea");
        Game.Wait(2);
        // Two seconds after release, no Flash or MuzzleFlash0 clone is still live.
        Assert.DoesNotContain(Host.Live(), g => g.name == "Flash(Clone)" || g.name == "MuzzleFlash0(Clone)");
    }
}
