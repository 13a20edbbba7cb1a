/*
 * Builds the gameplay scene in code: camera, HUD, wave system, boosters, players, side triggers
 * and background, then places the selected level's boss. Enemies() makes one prefab per enemy kind
 * into a dictionary keyed by object name. Gameplay() turns the Plan strings into wave data by
 * mapping each letter through Kinds into that dictionary, so every name that Kinds and Unlocks use
 * must be built there. Hud, the wave system and Boosters are stored on the References component,
 * which is created before them. The boss lookup reads the finished wave data, so it comes last.
 * The impact and death effect prefabs are made once and passed to the builders that need them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The waves of each level, by enemy letter; a level ending in * also has the drone as its boss.</summary>
    static readonly string[] Plan = { "ZZ", "ZZ|FZ", "ZS|FZ", "BZ|FS", "WZ|FB", "ZF|WS*", "ZFZ|SW|BF", "FF|SBZ|WW", "ZFS|BW|FFZ*", "FSB|WZF|FFW*" };
    /// <summary>
    /// Maps each wave letter in Plan to a key of the enemy prefab dictionary; a letter missing here
    /// makes Kinds[kind] throw KeyNotFoundException while the waves are built.
    /// </summary>
    static readonly Dictionary<char, string> Kinds = new Dictionary<char, string>
    {
        { 'Z', "Zombie" }, { 'F', "FastZombie" }, { 'S', "Shooter" }, { 'B', "BikeRider" }, { 'W', "Wolf" }
    };
    /// <summary>The enemy that the level after each brings in first, which its level-complete popup announces.</summary>
    static readonly string[] Unlocks = { "FastZombie", "Shooter", "BikeRider", "Wolf", "Drone", null, null, null, null, null };

    // ---- build index 2: gameplay ----

    static void Gameplay()
    {
        // The camera is built first and carries the lerp, shake and screenshot components; its
        // pose (0, 1, -10) is the one the view points below repeat.
        var camera = Obj("Main Camera", null, 0, 1, -10, Tags.mainCamera);
        Add<Camera>(camera);
        Add<CameraLerp>(camera);
        Add<CameraShaker>(camera, s => s.shakeDuration = 0.5f);
        Add<ScreenShot>(camera);
        // The shop opens over paused play and points the camera at its view, which stays where it is.
        var points = Obj("CameraLerpPoints");
        for (int i = 0; i < 3; i++) Obj("View" + i, points.transform, 0, 1, -10);

        // Impact lives 0.5 s and the death effect 1 s; each is made once as a prefab and handed to
        // the builders below rather than rebuilt per enemy or player.
        var impact = Effect("Impact", 0.5f);
        var death = Effect("DeathEffect", 1);
        // Enemies are built before the wave system because both the wave data and the boss lookup
        // index this dictionary by name.
        var enemies = Enemies(impact, death);
        // References collects the scene's main systems; each of its fields is filled as the
        // matching part is built below.
        var references = Add<References>(Obj("References"));
        references._hud = Hud(impact);

        var waves = Obj("EnemyWaveSystem");
        // Unlocks is read with the same level index as Plan, so it needs at least as many entries
        // as Plan; a null entry leaves that level's EnemyToBeUnlocked empty.
        references._EnemyWaveSys = Add<EnemyWaveSystem>(waves, w =>
        {
            // Three spawn points under the wave system at x 8.5, 9.5 and 10.5, each turned 90
            // degrees about y; list position i is the point named SpawnPoint i.
            w.EnemySpawningPos = new[] { 8.5f, 9.5f, 10.5f }.Select((x, i) =>
            {
                var point = Obj("SpawnPoint" + i, waves.transform, x);
                point.transform.rotation = Quaternion.Euler(0, 90, 0);
                return point.transform;
            }).ToList();
            // Each Plan entry becomes one level: a trailing * sets the drone as boss and is
            // trimmed, the rest splits on | into waves, and each letter becomes an enemy. For
            // "ZF|WS*" (level 5) that gives the drone boss and two waves, Zombie then FastZombie,
            // and Wolf then Shooter. Within a wave the first enemy has SpawnDelay 1 and later ones
            // 2; EnemySpawnPos is the letter's position as text, except that the third becomes
            // "-1", so "ZFZ" gets "0", "1", "-1".
            w._EnemiesPerLevel = Plan.Select((plan, level) => new EnemyWaveSystem.TotalEnemiesPerLevel
            {
                Boss = plan.EndsWith("*") ? enemies["Drone"] : null,
                EnemyToBeUnlocked = Unlocks[level] != null ? enemies[Unlocks[level]] : null,
                EnemyWavesPerLevel = plan.TrimEnd('*').Split('|').Select(wave => new EnemyWaveSystem.EnemyWaves
                {
                    Enemies = wave.Select((kind, j) => new EnemyWaveSystem.EnemyWithPos
                    {
                        _Enemy = enemies[Kinds[kind]], EnemySpawnPos = j == 2 ? "-1" : j.ToString(), SpawnDelay = j == 0 ? 1 : 2
                    }).ToList()
                }).ToList()
            }).ToList();
        });

        var angles = Obj("PlayerCameraAngles");
        // FarCamera is a child of the angles object, at the camera's own height and depth.
        references._CameraAngles = Add<PlayerCameraAngles>(angles, a => a.FarCamera = Obj("FarCamera", angles.transform, 0, 1, -10).transform);
        references._BoosterController = Boosters();

        references.PlayerParent = Obj("PlayerParent");
        // One player for each of Constants.TOTAL_PLAYERS, all under PlayerParent; Player() creates
        // each one inactive.
        for (int p = 0; p < Constants.TOTAL_PLAYERS; p++) Player(p, references.PlayerParent.transform, impact);

        // LeftSide at x -2 and RightSide at x 4 are trigger boxes tagged with their own names, 0.5
        // wide and 4 tall and deep.
        foreach (var (side, x) in new[] { ("LeftSide", -2f), ("RightSide", 4f) })
            Add<BoxCollider>(Obj(side, null, x, 1, 0, side), b => { b.isTrigger = true; b.size = new Vector3(0.5f, 4, 4); });
        // A solid 40 by 20 box at z 6, behind the play area, tagged Background.
        Add<BoxCollider>(Obj("Background", null, 0, 2, 6, Tags.Background), b => b.size = new Vector3(40, 20, 1));

        // The level's boss stands in the scene, as the level asset holds it; a level past the data has none.
        var boss = references._EnemyWaveSys._EnemiesPerLevel.ElementAtOrDefault(Constants.selectedLevel)?.Boss;
        // The if uses UnityEngine.Object's bool conversion, so a null from ElementAtOrDefault or a
        // level without * skips it; the copy goes to (4, 3, 1), inside the drone's flight limits
        // of x -2 to 6 and y 2 to 4.
        if (boss) Object.Instantiate(boss, new Vector3(4, 3, 1), Quaternion.identity);
    }

    /// <summary>
    /// Builds the HUD canvas, wires its buttons and touch area to the Hud component, and fills the
    /// per-gun lists so that index i of AllGuns, BulletsCounterTexts and BulletsContainerShells all
    /// belong to gun i.
    /// </summary>
    static Hud Hud(GameObject impact)
    {
        var go = Canvas("Hud", Tags.hud);
        var t = go.transform;
        var hud = Add<Hud>(go);
        var fire = Ui("FireArea", t);
        // The fire area forwards pointer down and up to the TouchDetector's onBtnDown and onBtnUp.
        Pointer(fire, Add<TouchDetector>(fire), "onBtnDown", "onBtnUp");
        hud.RemainingEnemies = Label(t, "RemainingEnemies");
        hud.PlayerHealthBar = Picture(t, "HealthBar");
        Btn(t, "Pause", hud, "OnPauseBtn");
        // The QuickReloads label sits inside the QuickReload button, which calls QuickRecharge on
        // the Hud.
        hud.QuickReloadRemainingText = Label(Btn(t, "QuickReload", hud, "QuickRecharge").transform, "QuickReloads");
        Btn(t, "SelectedGun", hud, "SelectedGunBtnClick");
        Btn(t, "ChangeGun", hud, "ChangeGun");
        // secondGunPos and thirdGunPos lie 100 and 200 below the spot (-560, -50) that every gun
        // button starts at.
        hud.secondGunPos = new Vector2(-560, -150);
        hud.thirdGunPos = new Vector2(-560, -250);
        hud.AllGuns = new GameObject[Constants.TOTAL_GUNS];
        hud.BulletsCounterTexts = new List<Text>();
        hud.BulletsContainerShells = new List<GameObject>();
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            // The default gun's button calls DefaultGunBtnClick with no argument and stays active;
            // every other gun calls SelectGun with its index as a string and starts hidden.
            var gun = i == Constants.DefaultGun ? Btn(t, "Gun" + i, hud, "DefaultGunBtnClick") : Btn(t, "Gun" + i, hud, "SelectGun", i.ToString(), false);
            gun.transform.localPosition = new Vector3(-560, -50, 1);
            var ammo = Label(gun.transform, "Ammo" + i);
            int number = i;
            // Each gun button gets its own ammo label and gun number through HudPerGunController.
            Add<HudPerGunController>(gun.gameObject, h => { h._RemainingGunAmmo = ammo; h.ThisGunNo = number; });
            hud.AllGuns[i] = gun.gameObject;
            hud.BulletsCounterTexts.Add(ammo);
            // A slot for each round of the clip after every upgrade.
            var shells = Ui("Shells" + i, t, active: i == Constants.DefaultGun);
            // With, say, a clip of 6 and 3 upgrade levels, 9 slots are made; each is a Slot j
            // object holding an Image named Bullet, which Show() reports as enabled over total.
            // Only the default gun's shells start active.
            for (int j = 0; j < Constants.MaxClipSize[i] + Constants.MaxGunUpgrade; j++)
                Picture(Ui("Slot" + j, shells.transform).transform, "Bullet");
            hud.BulletsContainerShells.Add(shells);
        }
        var grenade = Ui("Grenade", t, -500, -300);
        Add<Image>(grenade);
        // The grenade ball is built with its explosion effect and then made into the prefab that
        // DragAndDropGernade holds.
        var ball = Obj("GrenadeBall");
        Add<GernadeMovement>(ball, g => g.gernadeExplosion = Effect("GrenadeExplosion", 1));
        // Pointer down and up on the grenade icon go to the drag-and-drop component's
        // OnPointerDown and OnPointerUp.
        Pointer(grenade, Add<DragAndDropGernade>(grenade, d =>
        {
            d.gernade = Prefab(ball);
            d.gernadeInitialPosition = new Vector3(-5.5f, 1.5f, 0);
            d.grenadeText = Label(t, "GrenadeCount");
        }), "OnPointerDown", "OnPointerUp");
        // The HUD gets its own coin counter from the same Coins() the home screen uses.
        Coins(t);
        return hud;
    }

    /// <summary>
    /// Builds player p, inactive and tagged player at x -6 under parent: animator states, body
    /// collider, guns, bullet and flash prefabs, and controller components that point at each
    /// other.
    /// </summary>
    static void Player(int p, Transform parent, GameObject impact)
    {
        var go = Obj("Player" + p, parent, -6, 0, 0, Tags.player, false);
        var t = go.transform;
        var animator = Add<Animator>(go);
        // Animation events fire by name at the given second of a clip: the 0.6 s throw calls
        // ThrowGrenade at 0.3, and each 0.15 s reload clip calls ReloadGun at its very end.
        animator.AddState("Death", "Death", false, Clip("Die", 1));
        animator.AddState("Grenade", "grenade", true, Clip("Throw", 0.6f, (0.3f, "ThrowGrenade")));
        // Reload blends on ReloadVal across one clip per gun; Shoot blends on ShootVal across four
        // clips in gun order, with speed parameters from GunSpeeds.
        animator.AddState("Reload", "Reload", false, null, new Reload()).Blend("ReloadVal",
            Enumerable.Range(0, Constants.TOTAL_GUNS).Select(i => Clip("Reload" + i, 0.15f, (0.15f, "ReloadGun"))).ToArray());
        // Each shot clip fires and then calls DisableFire: pistol at 0.1 and 0.3 of 0.4 s, SMG at
        // 0.05 and 0.15 of 0.2 s, rocket at 0.2 and 0.5 of 1 s; the pump calls PumpGunShoot
        // instead of ShootThroughGun.
        animator.AddState("Shoot", "Shoot", false, null, new Shoot()).Blend("ShootVal", new[]
        {
            Clip("ShootPistol", 0.4f, (0.1f, "ShootThroughGun"), (0.3f, "DisableFire")),
            Clip("ShootSMG", 0.2f, (0.05f, "ShootThroughGun"), (0.15f, "DisableFire")),
            Clip("ShootPump", 0.8f, (0.1f, "PumpGunShoot"), (0.3f, "DisableFire")),
            Clip("ShootRocket", 1, (0.2f, "ShootThroughGun"), (0.5f, "DisableFire"))
        }, GunSpeeds);
        animator.AddState("Idle", "Idle", false, Clip("Idle", 1), new Idle(), new GunIk());
        // Body box centred 1 up, 1 by 2 by 1, the same box Enemy() gives enemies; Show() takes its
        // centre as the player's screen point.
        Add<BoxCollider>(go, b => { b.center = new Vector3(0, 1, 0); b.size = new Vector3(1, 2, 1); });

        // Guns hang 0.5 along x from the player; Guns() fills them below with only the first
        // active.
        var guns = Obj("Guns", t, 0.5f);
        var spark = Obj("Spark");
        Add<Rigidbody>(spark, r => r.isKinematic = true);
        Add<destroyAfter>(spark, d => d.secondsToDestroy = 0.1f);
        var bolt = Obj("Bolt");
        Add<EffectSettings>(bolt);
        Add<destroyAfter>(bolt, d => d.secondsToDestroy = 0.5f);
        var target = Obj("TempTarget", t, 12, 1);
        // The spark (removed after 0.1 s) and bolt (0.5 s) go to every gun as its bullet and
        // projectile prefabs, with speed 0 and no target.
        Guns(guns.transform, 0.6f, Prefab(spark), Prefab(bolt), 0, null, true);
        var controller = Add<PlayerController>(go, c =>
        {
            c.GunsParent = guns;
            c.TempTarget = target;
            // _currentGun is the DefaultGun child, so Guns() has to run before this line or
            // GetChild fails.
            c._currentGun = guns.transform.GetChild(Constants.DefaultGun).GetComponent<PlayerSelectionFire>();
        });
        var gunController = Add<GunController>(go, g =>
        {
            g.BulletObject = new List<GameObject>();
            g.MuzzleFlashes = new List<GameObject>();
            g.BulletStartPos = new List<Transform>();
            for (int i = 0; i < Constants.TOTAL_GUNS; i++)
            {
                var bullet = Obj("Bullet" + i);
                // Gun 3's bullet moves at 15, the others at 25; i is read inside the lambda, which
                // Add runs before the loop moves on.
                Add<MoveBullet>(bullet, m => m.speed = i == 3 ? 15 : 25);
                // Hits are caught by the child's 0.2 box, whose BulletHitManager spawns the shared
                // impact.
                var hit = Obj("Hit", bullet.transform);
                Add<BoxCollider>(hit, b => b.size = new Vector3(0.2f, 0.2f, 0.2f));
                Add<BulletHitManager>(hit, h => h.HitEffect = impact);
                g.BulletObject.Add(Prefab(bullet));
                var flash = Obj("MuzzleFlash" + i);
                Add<MuzzleFlash>(flash, m => m.MuzzleFlashObj = Effect("Flash", 0.05f));
                Add<destroyAfter>(flash, d => d.secondsToDestroy = 0.1f);
                g.MuzzleFlashes.Add(Prefab(flash));
                // BulletStartPos[i] is the Muzzle that Guns() made under gun i; Child also
                // searches inactive objects, so the hidden guns are found.
                g.BulletStartPos.Add(Child(guns.transform.GetChild(i).gameObject, "Muzzle").transform);
            }
        });
        Add<PlayerAnimController>(go);
        // Health is set per player from Constants.PlayerHealth, indexed by p.
        Add<PlayerHealth>(go, h => h.health = Constants.PlayerHealth[p]);
        var shooting = Add<Shooting>(go);
        // PlayerRefs is filled once the three components it points to exist.
        Add<PlayerRefs>(go, r => { r._GunController = gunController; r._PlayerController = controller; r._Shooting = shooting; });
        Add<GunSelectionController>(go, g => g.GunParent = guns);
        // RatesOfFire fills the upgrade lists, just as for the home display character.
        Add<GunUpgradeController>(go, RatesOfFire);
        Add<AssignCameraTarget>(go);
        Add<ThrowBall>(go);
        // The detection box sits 5 ahead of the player; with the player at world x -6 it spans x
        // -8 to 6, so enemies from the spawn points at 8.5 to 10.5 enter it only after walking in.
        var detection = Obj("DetectionTrigger", t, 5, 1);
        Add<BoxCollider>(detection, b => { b.isTrigger = true; b.size = new Vector3(14, 4, 4); });
        Add<DetectionTrigger>(detection);
    }

    /// <summary>
    /// Builds one booster prefab per BoosterType and the BoosterController that holds all five,
    /// starting with no current booster.
    /// </summary>
    static BoosterController Boosters()
    {
        // Each pickup is a UI object at (2, 3) tagged Booster, with image, collider, type and
        // fly-off targets: bullets to (-7, -3), health to (-7, 4), reload to (7, -3), return to
        // (12, 3).
        GameObject Pickup(string name, BoosterManager.BoosterType type)
        {
            var b = Ui(name, null, 2, 3, Tags.Booster);
            Add<Image>(b);
            Add<BoxCollider>(b);
            Add<BoosterManager>(b, m => m._CurrentBoosterType = type);
            Add<MoveBooster>(b, m =>
            {
                m.BulletstargetPos = new Vector3(-7, -3, 0);
                m.HealthstargetPos = new Vector3(-7, 4, 0);
                m.ReturntargetPos = new Vector3(12, 3, 0);
                m.ReloadTargetPos = new Vector3(7, -3, 0);
            });
            return Prefab(b);
        }
        return Add<BoosterController>(Obj("BoosterController"), c =>
        {
            c.SMGBooster = Pickup("SMGBooster", BoosterManager.BoosterType.SMGBullets);
            c.PumpBooster = Pickup("PumpBooster", BoosterManager.BoosterType.PumpBullets);
            c.RocketBooster = Pickup("RocketBooster", BoosterManager.BoosterType.RocketBullets);
            c.HealthBooster = Pickup("HealthBooster", BoosterManager.BoosterType.Health);
            c.ReloadBooster = Pickup("ReloadBooster", BoosterManager.BoosterType.QuickReload);
            c.currentBooster = BoosterController.AllBoosters.none;
        });
    }

    // ---- enemy prefabs ----

    static Dictionary<string, GameObject> Enemies(GameObject impact, GameObject death)
    {
        // One groan list is shared by both zombie kinds.
        var groan = new[] { new AudioClip("ZombieGroan") }.ToList();
        var enemies = new Dictionary<string, GameObject>();
        // Zombie and FastZombie differ only in name and in UseQuickRun and UseRandomAttack, both
        // set from fast; each has a bite and a claw attack that call ReducePlayerHealth.
        foreach (var fast in new[] { false, true })
        {
            var zombie = Enemy(fast ? "FastZombie" : "Zombie", death, "DestroyGameObject",
                ("Attack", Clip("Bite", 1, (0.5f, "ReducePlayerHealth"))), ("Attack1", Clip("Claw", 1.2f, (0.7f, "ReducePlayerHealth"))));
            Add<EnemyAttackManager>(zombie, a =>
            {
                a.WalkSpeed = 2.5f;
                a.RunSpeed = 4;
                a.AttackDistance = 1.2f;
                a.UseQuickRun = a.UseRandomAttack = fast;
                a.QuickRunStartDistance = 6;
                a.ZombieSounds = groan;
                a.ZombieDeathSound = new AudioClip("ZombieDeath");
                a.DamagePower = 5;
            });
            // Keys are object names, which Kinds values, Unlocks entries and the Drone lookup rely
            // on.
            enemies[zombie.name] = Prefab(zombie);
        }

        // The shooters' bullet: a non-kinematic body with a 0.3 box, the shared impact on hit, and
        // removal after 5 s.
        var bullet = Obj("EnemyBullet");
        Add<Rigidbody>(bullet);
        Add<BoxCollider>(bullet, b => b.size = new Vector3(0.3f, 0.3f, 0.3f));
        Add<HitEffect>(bullet, h => h.ImpactPrefab = impact);
        Add<destroyAfter>(bullet, d => d.secondsToDestroy = 5);
        Prefab(bullet);
        // Shooter first, then BikeRider; both get the same bullet, movement, health and fire
        // setup, and the bike adds BikeFire and two wheels.
        foreach (var bike in new[] { false, true })
        {
            var go = bike
                ? Enemy("BikeRider", death, "EnemyDeath", ("Shoot", Clip("RideAndShoot", 0.5f, (0.1f, "SetFireVal"), (0.12f, "StopFireVal"))))
                : Enemy("Shooter", death, "DestroyGameObject");
            var animator = go.GetComponent<Animator>();
            // Enemy() makes the body kinematic; shooters and bikers turn it back to
            // physics-driven.
            go.GetComponent<Rigidbody>().isKinematic = false;
            // Standing reads the Animator that Enemy() added, so it must come after it.
            Standing(go);
            Add<EnemyMovement>(go, m => m.speed = bike ? 3 : 1.5f);
            Add<EnemyHealth>(go);
            // GunPoint sits 1 up and 1 toward the camera; EnemyFire starts bullets there with
            // bulletspeed 400 and attackSpeed 2.
            var muzzle = Obj("GunPoint", go.transform, 0, 1, -1);
            var fire = Add<EnemyFire>(go, f =>
            {
                f.bulletPrefab = bullet;
                f.bulletPosition = muzzle.transform;
                f.bulletspeed = 400;
                f.attackSpeed = 2;
            });
            if (bike)
            {
                fire._BikeFire = Add<BikeFire>(go, b => b._Anim = animator);
                // Wheels at z -0.6 and 0.6, 0.4 up, each with RotateVal 5.
                for (int i = 0; i < 2; i++) Add<WheelRotation>(Obj("Wheel" + i, go.transform, 0, 0.4f, i == 0 ? -0.6f : 0.6f), w => w.RotateVal = 5);
            }
            enemies[go.name] = Prefab(go);
        }

        // The wolf's 1 s pounce calls PlayerDamage at 0.5; its extra PlayerDeath state plays a 2 s
        // howl.
        var wolf = Enemy("Wolf", death, "DestroyGameObject", ("Attack", Clip("Pounce", 1, (0.5f, "PlayerDamage"))));
        wolf.GetComponent<Animator>().AddState("PlayerDeath", "PlayerDeath", true, Clip("Howl", 2));
        Standing(wolf);
        Add<AudioSource>(wolf);
        Add<EnemyHealth>(wolf);
        Add<AnimalController>(wolf, a =>
        {
            a._Anim = wolf.GetComponent<Animator>();
            a.speed = 3;
            a.RequiredAttackdistance = 1.2f;
            a._runSound = new AudioClip("WolfRun");
            a._AttackSound = new AudioClip("WolfBite");
            a._WinningSound = new AudioClip("WolfHowl");
        });
        // The wolf hits for 10, twice the zombies' DamagePower of 5.
        Add<AnimalDamage>(wolf, d => d.damagePower = 10);
        enemies[wolf.name] = Prefab(wolf);

        // The drone's shot is kinematic, moved by EnemyMoveBullet at speed 6, with a trigger child
        // that spawns the impact.
        var shot = Obj("DroneBullet");
        Add<Rigidbody>(shot, r => r.isKinematic = true);
        Add<EnemyMoveBullet>(shot, m => m.speed = 6);
        var hit = Obj("Hit", shot.transform);
        Add<BoxCollider>(hit, b => { b.isTrigger = true; b.size = new Vector3(0.3f, 0.3f, 0.3f); });
        Add<EnemyBulletHitManager>(hit, h => h.HitEffect = impact);
        // With no death event Enemy() returns before adding an Animator, which is why Standing is
        // not applied to the drone.
        var drone = Enemy("Drone", death, null);
        // FlyEnemy keeps the drone within x -2 to 6 and y 2 to 4, with TranslateSpeed 0.05.
        Add<FlyEnemy>(drone, f =>
        {
            f.TranslateSpeed = 0.05f;
            f.HorizontalLeftLimit = -2;
            f.HorizontalRightLimit = 6;
            f.VerticalDownLimit = 2;
            f.VerticalUpLimit = 4;
            f.BulletObj = Prefab(shot);
        });
        enemies[drone.name] = Prefab(drone);
        return enemies;
    }

    /// <summary>An enemy body: collider, kinematic rigidbody, health bar and, with a death event,
    /// the animator with its death clip.</summary>
    static GameObject Enemy(string name, GameObject death, string deathEvent, params (string state, AnimationClip clip)[] states)
    {
        var go = Obj(name, tag: Tags.Enemy);
        Add<BoxCollider>(go, b => { b.center = new Vector3(0, 1, 0); b.size = new Vector3(1, 2, 1); });
        Add<Rigidbody>(go, r => r.isKinematic = true);
        // The health canvas floats 2.3 above the feet, and every enemy starts with _Health 20.
        var bar = Ui("HealthCanvas", go.transform, 0, 2.3f);
        Add<HealthBar>(go, h =>
        {
            h._Health = 20;
            h.FillBar = Picture(bar.transform, "HealthFill");
            h.DeathEffect = death;
        });
        // Without a death event the body is returned here, with no Animator; only the drone is
        // built this way.
        if (deathEvent == null) return go;
        var animator = Add<Animator>(go);
        // The 1 s death clip calls the given event at 0.5; the extra states follow, then Walk, Run
        // and Idle with 1 s clips named after them.
        animator.AddState("Death", "Death", true, Clip("Death", 1, (0.5f, deathEvent)));
        foreach (var (state, clip) in states) animator.AddState(state, state, false, clip);
        foreach (var state in new[] { "Walk", "Run", "Idle" }) animator.AddState(state, state, false, Clip(state, 1));
        return go;
    }

    /// <summary>Ranged and animal enemies are spawned by the waves like zombies, so they carry an
    /// EnemyAttackManager too; it stands still and only plays their death and counts it.</summary>
    static void Standing(GameObject go)
    {
        Add<EnemyAttackManager>(go, a =>
        {
            // _anim takes the Animator already on the object, so Enemy() must have added one.
            a._anim = go.GetComponent<Animator>();
            a.WalkSpeed = a.RunSpeed = 0;
            a.AttackDistance = 0;
        });
    }
}
