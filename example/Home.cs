/*
 * Builds the home scene (build index 1) and the gun helpers that the gameplay player shares.
 * Home() places a camera with three lerp views, a coin counter, the gun-display character, a snow
 * path and a snoring sleeper. Guns() and RatesOfFire() are also called by Player() in the gameplay
 * build. GunSpeeds names the animator speed parameters that both builds use, indexed by gun
 * number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Index i names gun i's animator speed parameter; with four entries, DisplayCharacter needs
    /// Constants.TOTAL_GUNS to be at most 4.
    /// </summary>
    static readonly string[] GunSpeeds = { "DefaultGunSpeed", "GreenGunSpeed", "ElectricGunSpeed", "RocketGunSpeed" };

    // ---- build index 1: home ----

    static void Home()
    {
        var camera = Obj("Main Camera", null, 0, 1, -10, Tags.mainCamera);
        Add<Camera>(camera);
        Add<CameraLerp>(camera);
        Add<ScreenShot>(camera);
        var points = Obj("CameraLerpPoints");
        // Views for CameraLerp: the menu at the camera's start, the character view 3 to the left
        // and the shop 3 to the right, both 3 closer.
        Obj("MainMenuView", points.transform, 0, 1, -10);
        Obj("CharacterView", points.transform, -3, 1, -7);
        Obj("ShopView", points.transform, 3, 1, -7);

        Coins(Canvas("CoinsCanvas").transform);
        DisplayCharacter();

        // Snow follows the path named SnowEffect through three nodes, starting where the Snow
        // object is placed, (-6, 6, 2).
        Add<iTweenPath>(Obj("SnowEffectPath"), p =>
        {
            p.pathName = "SnowEffect";
            p.nodes = new List<Vector3> { new Vector3(-6, 6, 2), new Vector3(0, 5, 2), new Vector3(6, 6, 2) };
        });
        Add<SnowPath>(Obj("Snow", null, -6, 6, 2));

        var sleeper = Obj("SleepingSanta", null, -2, 0, 3);
        Add<SnoringSounds>(sleeper);
        var snore = Add<Animator>(sleeper);
        // One 4 s clip that calls SantaSnoring at 1 s and LadySantaSnoring at 3 s; the Sleep bool
        // is set at build time.
        snore.AddState("Sleep", "Sleep", false, Clip("Snore", 4, (1f, "SantaSnoring"), (3f, "LadySantaSnoring")));
        snore.SetBool("Sleep", true);

        Add<ShowOnHomeOptions>(Obj("ShowOnHomeOptions"));
    }

    static void Coins(Transform canvas)
    {
        // Called for the home coin canvas and for the HUD, so each screen gets its own counter at
        // (560, 320) tagged Coins.
        var coins = Ui("Coins", canvas, 560, 320, Tags.Coins);
        var coin = Ui("Coin");
        Add<Image>(coin);
        Add<CoinsMovment>(coin);
        Add<CoinsCounter>(coins, c =>
        {
            c.CoinsText = Label(coins.transform, "CoinsText");
            c.CoinPrefab = Prefab(coin);
        });
    }

    /// <summary>The gun shop's character: its selected gun fires at a target.</summary>
    static void DisplayCharacter()
    {
        var display = Obj("DisplayCharacter", null, 2, 0, 0);
        var animator = Add<Animator>(display);
        // States are named Gun1 to GunN, one-based, while clips and GunSpeeds use the zero-based
        // gun index: gun 0 plays DisplayShoot0 in state Gun1, with speed from DefaultGunSpeed.
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
            animator.AddState("Gun" + (i + 1), "Gun" + (i + 1), false,
                Clip("DisplayShoot" + i, 1, (0.1f, "ShootThroughGun"), (0.5f, "DisableFire")), new GunIk()).speedParameters[0] = GunSpeeds[i];
        // The target stands at x -4, 6 units left of the character at x 2, and the muzzle offset
        // of -0.5 passed below points that way.
        var target = Obj("DisplayTarget", null, -4, 1.2f, 0, Tags.SelectionEnemy);
        Add<BoxCollider>(target, b => b.size = new Vector3(1, 2, 1));
        var bullet = Obj("DisplayBullet");
        Add<Rigidbody>(bullet);
        Add<BoxCollider>(bullet, b => b.size = new Vector3(0.2f, 0.2f, 0.2f));
        Add<HitEffect>(bullet, h => h.ImpactPrefab = Effect("Impact", 0.5f));
        Add<destroyAfter>(bullet, d => d.secondsToDestroy = 3);
        var projectile = Obj("DisplayBolt");
        Add<EffectSettings>(projectile);
        Add<destroyAfter>(projectile, d => d.secondsToDestroy = 0.5f);
        var guns = Obj("Guns", display.transform);
        Add<GunSelectionController>(display, g => g.GunParent = guns);
        Add<GunUpgradeController>(display, RatesOfFire);
        // firstOnly is false here, so every gun is active; display bullets fly at 500 toward the
        // target.
        Guns(guns.transform, -0.5f, Prefab(bullet), Prefab(projectile), 500, target);
    }

    static void Guns(Transform parent, float muzzle, GameObject bullet, GameObject projectile, float speed, GameObject target, bool firstOnly = false)
    {
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            // With firstOnly only gun 0 starts active, otherwise all do; each gun sits 1.2 up
            // under parent.
            var gun = Obj(Constants.GunNames[i], parent, 0, 1.2f, 0, active: !firstOnly || i == 0);
            var end = Obj("Muzzle", gun.transform, muzzle);
            Add<PlayerSelectionFire>(gun, f =>
            {
                f.bulletPrefab = bullet;
                f.bulletPosition = end.transform;
                f.bulletspeed = speed;
                f.Projectile = projectile;
                f.GunTarget = target;
            });
            Add<IKHandPositions>(gun, h =>
            {
                // Hand IK targets sit 0.3 and -0.2 along x from the gun.
                h.LeftHandPos = Obj("LeftHand", gun.transform, 0.3f).transform;
                h.RightHandPos = Obj("RightHand", gun.transform, -0.2f).transform;
            });
        }
    }

    /// <summary>A rate-of-fire entry per upgrade level: faster animation and a shorter delay.</summary>
    static void RatesOfFire(GunUpgradeController u)
    {
        // Level k runs the animation at 1 + 0.1k and divides the delay by the same factor, so
        // speed times delay stays the base delay: the default gun at k = 2 gets speed 1.2 and
        // delay 0.5 / 1.2 ≈ 0.42 s.
        List<GunUpgradeController.Gun> Levels(float delay) => Enumerable.Range(0, Constants.MaxGunUpgrade)
            .Select(k => new GunUpgradeController.Gun { AnimSpeed = 1 + 0.1f * k, BulletyDelay = delay / (1 + 0.1f * k) }).ToList();
        u.DefaultGun = Levels(0.5f);
        u.GreenGun = Levels(0.3f);
        u.ElectricGun = Levels(1f);
        u.RocketGun = Levels(1.5f);
    }
}
