/*
 * Builds the scene and prefab contents in code and registers each scene builder with Host under
 * its build index. Small helpers create and place objects, add components with an initialiser, and
 * wire buttons and pointer triggers to a named method of a target. Splash() builds the managers
 * and puts every menu into a MenusDatabase that GameManager receives. Each menu is a root canvas
 * whose buttons call into its own component; popups send every button through PopUp.OnButtonPress
 * with an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What the scene and prefab assets hold, built in code: build index 0 (splash, the managers and
/// every menu prefab), 1 (home) and 2 (gameplay). Art is blank: sprites and clips are named
/// placeholders, and buttons hold the calls the inspector would bind.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // The splash is index 0, the one Game.Start loads; home and gameplay use their Constants
        // indices.
        Host.AddScene(0, Splash);
        Host.AddScene(Constants.MainMenu, Home);
        Host.AddScene(Constants.GamePlay, Gameplay);
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        return Place(new GameObject(name), parent, x, y, z, tag, active);
    }

    static GameObject Ui(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        return Place(new GameObject(name, typeof(RectTransform)), parent, x, y, 0, tag, active);
    }

    static GameObject Place(GameObject go, Transform parent, float x, float y, float z, string tag, bool active)
    {
        // The parent is set first so the position below is local to it; a null parent makes a root
        // object.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // A null tag keeps the default; the active state is applied last, after placement.
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        // set runs once, right after the component is added and before Add returns, so lambdas
        // that read a loop variable see that iteration's value.
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Labels default to empty text, which Show leaves out.
    /// </summary>
    static Text Label(Transform parent, string name, string text = "") => Add<Text>(Ui(name, parent), t => t.text = text);

    /// <summary>
    /// The image's sprite is named after its object.
    /// </summary>
    static Image Picture(Transform parent, string name, bool active = true) =>
        Add<Image>(Ui(name, parent, active: active), i => i.sprite = new Sprite(name));

    /// <summary>
    /// Each button gets an Image and an onClick call to method on target with the optional
    /// argument; active false builds it hidden.
    /// </summary>
    static Button Btn(Transform parent, string name, Object target, string method, object argument = null, bool active = true)
    {
        var go = Ui(name, parent, active: active);
        Add<Image>(go);
        var b = Add<Button>(go);
        b.onClick.AddCall(target, method, argument);
        return b;
    }

    /// <summary>
    /// Wires pointer down and up to two methods of target; Game.Run's down and up commands invoke
    /// these calls.
    /// </summary>
    static void Pointer(GameObject go, Object target, string down, string up)
    {
        var e = Add<EventTrigger>(go);
        e.pointerDown.AddCall(target, down);
        e.pointerUp.AddCall(target, up);
    }

    /// <summary>
    /// A canvas has no parent, so it is a root object, which is what Show lists.
    /// </summary>
    static GameObject Canvas(string name, string tag = null)
    {
        var go = Ui(name, tag: tag);
        Add<Canvas>(go);
        return go;
    }

    static GameObject Prefab(GameObject go) => Host.Prefab(go);

    /// <summary>
    /// A prefab that removes itself after life seconds.
    /// </summary>
    static GameObject Effect(string name, float life)
    {
        var go = Obj(name);
        Add<destroyAfter>(go, d => d.secondsToDestroy = life);
        return Prefab(go);
    }

    /// <summary>
    /// Events are (second, function name) pairs fired during the clip.
    /// </summary>
    static AnimationClip Clip(string name, float length, params (float, string)[] events) => new AnimationClip(name, length, events);

    /// <summary>
    /// Searches root itself and every descendant, inactive ones too; First throws
    /// InvalidOperationException when nothing matches, so the child must be built before the
    /// lookup.
    /// </summary>
    static GameObject Child(GameObject root, string name) =>
        root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

    /// <summary>
    /// Tint of the selected shop tab, given to the weapon tab at start.
    /// </summary>
    static readonly Color Highlight = new Color(180f / 255f, 253 / 255f, 49 / 255f);

    // ---- build index 0: splash, managers, menus ----

    static void Splash()
    {
        var splash = Obj("Splash");
        Add<Quality>(splash);
        Add<playMovie>(splash);

        // Reflection gives every public AudioClip field of the sound database a clip named after
        // the field, so a new sound field needs no change here.
        var sounds = ScriptableObject.CreateInstance<SoundDatabase>();
        foreach (var f in typeof(SoundDatabase).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(sounds, new AudioClip(f.Name));
        var soundManager = Obj("SoundManager");
        Add<SoundManager>(soundManager, s =>
        {
            s._soundDatabase = sounds;
            // Music and effects play through two AudioSources on the same object.
            s.MusicSource = Add<AudioSource>(soundManager, a => a.clip = new AudioClip("Music"));
            s.EffectsSource = Add<AudioSource>(soundManager);
        });
        // GameManager receives all menu prefabs through the database that Menus() builds.
        Add<GameManager>(Obj("GameManager"), g => g._menusDatabase = Menus());
        Add<AdsManager>(Obj("AdsManager"));
        Add<GAManager>(Obj("GAManager"));
    }

    static MenusDatabase Menus()
    {
        var m = ScriptableObject.CreateInstance<MenusDatabase>();
        m.MainMenu = MainMenu();
        m.PlayerSelectionMenu = PlayerSelectionMenu();
        m.GunSelectionMenu = GunSelectionMenu();
        m.Store = Store();
        m.UnlockPopup = UnlockPopup();
        // Each tuple is a button name and the id its press passes to OnButtonPress; OutOfCoins and
        // RateUs use the Settings popup type.
        m.OutOfCoins = Popup("OutOfCoins", Tags.OutOfCoins, PopUp.PopupTypes.Settings, ("WatchVideo", "WatchVideo"), ("Close", "Close"));
        Label(m.OutOfCoins.transform, "Message", "Not enough coins");
        m.RateUs = Popup("RateUs", Tags.RateUs, PopUp.PopupTypes.Settings, ("Rate", "UnlockOnRateUs"), ("NotNow", "EnjoyingClose"));
        m.PauseMenu = PauseMenu();
        m.LevelComplete = LevelComplete();
        m.LevelFail = Popup("LevelFail", Tags.LevelFail, PopUp.PopupTypes.LevelFail, ("Restart", "Restart"), ("Home", "Home"), ("Upgrade", "Upgrade"));
        m.BuyAmmo = Popup("BuyAmmo", Tags.BuyAmmo, PopUp.PopupTypes.BuyAmmo, ("Buy", "BuyAmmo"), ("Close", "Resume"));
        // The price label shows Constants.AmmoUpgradePrice as text.
        Label(m.BuyAmmo.transform, "Price", Constants.AmmoUpgradePrice.ToString());
        // The level selection script is not among the scripts: a placeholder that plays the saved level.
        m.LevelSelection = Popup("LevelSelection", Tags.levelSelectionMenu, PopUp.PopupTypes.Settings, ("PlayLevel", "Restart"), ("Home", "Home"));
        // The loading screen is its own canvas, with a LoadingController holding its LoadingBar
        // picture.
        var loading = Canvas("LoadingScreen");
        Add<LoadingController>(loading, l => l.loadingBar = Picture(loading.transform, "LoadingBar"));
        m.LoadingScreen = Prefab(loading);
        // Reflection passes every public GameObject field of the database to Prefab, so a newly
        // added menu field is covered too.
        foreach (var f in typeof(MenusDatabase).GetFields().Where(f => f.FieldType == typeof(GameObject))) Prefab((GameObject)f.GetValue(m));
        return m;
    }

    /// <summary>
    /// Makes a tagged root canvas and hands it to the overload below.
    /// </summary>
    static GameObject Popup(string name, string tag, PopUp.PopupTypes type, params (string button, string id)[] buttons) =>
        Popup(Canvas(name, tag), type, buttons);

    /// <summary>PopUp goes on after the components that the prefab holds above it.</summary>
    static GameObject Popup(GameObject go, PopUp.PopupTypes type, params (string button, string id)[] buttons)
    {
        var popup = Add<PopUp>(go, p => p.currentPopupType = type);
        // One button per (button, id) pair, each calling OnButtonPress on the PopUp with its id.
        foreach (var (button, id) in buttons) Btn(go.transform, button, popup, "OnButtonPress", id);
        return go;
    }

    static GameObject MainMenu()
    {
        var go = Canvas("MainMenu", Tags.MainMenu);
        var menu = Add<MainMenu>(go);
        Add<AssignCameraTarget>(go);
        // Menu buttons call onBtnClick with the name of the menu to open.
        Btn(go.transform, "Characters", menu, "onBtnClick", "PlayerSelectionMenu");
        Btn(go.transform, "Shop", menu, "onBtnClick", "GunSelectionMenu");
        return go;
    }

    static GameObject PlayerSelectionMenu()
    {
        var go = Canvas("PlayerSelectionMenu", Tags.PlayerSelectionMenu);
        var m = Add<PlayerSelectionMenu>(go);
        Add<AssignCameraTarget>(go);
        var t = go.transform;
        m._PlayerName = Label(t, "PlayerName");
        m.PlayerHealth = Picture(t, "HealthBar");
        m.nextBtn = Btn(t, "Next", m, "OnNextBtn");
        m.PreviousBtn = Btn(t, "Previous", m, "OnPreviousBtn");
        m.PlayBtn = Btn(t, "Play", m, "onBtnClick", "play").gameObject;
        m.BuyPanel = Ui("BuyPanel", t);
        m.PlayerPrice = Label(m.BuyPanel.transform, "Price");
        Btn(m.BuyPanel.transform, "Unlock", m, "UnlockPlayerOnCoins");
        Btn(m.BuyPanel.transform, "UnlockOptions", m, "onBtnClick", "UnlockPopup");
        Btn(t, "WatchVideo", m, "onBtnClick", "WatchVideo");
        Btn(t, "Store", m, "onBtnClick", "Store");
        Btn(t, "Back", m, "onBtnClick", "back");
        // One empty child per player name, with spaces removed, in Constants.PlayerNames order.
        m.PlayerSelectionParent = Obj("PlayerSelectionParent", t, tag: Tags.PlayerSelectionParent);
        foreach (var player in Constants.PlayerNames) Obj(player.Replace(" ", ""), m.PlayerSelectionParent.transform);
        return go;
    }

    static GameObject GunSelectionMenu()
    {
        var go = Canvas("GunSelectionMenu", Tags.GunSelectionMenu);
        var m = Add<GunSelectionMenu>(go);
        Add<AssignCameraTarget>(go);
        var t = go.transform;
        // The weapon tab starts tinted with Highlight and its panel shown, while the explosive and
        // specials panels start hidden.
        m.weaponBtn = Btn(t, "WeaponTab", m, "OnShopBtnClick", "weapon").GetComponent<Image>();
        m.weaponBtn.color = Highlight;
        m.ExplosiveBtn = Btn(t, "ExplosiveTab", m, "OnShopBtnClick", "explosive").GetComponent<Image>();
        m.SpecialsBtn = Btn(t, "SpecialsTab", m, "OnShopBtnClick", "specials").GetComponent<Image>();
        m.WeaponPanel = WeaponPanel(t);
        m.ExplosivePanel = Ui("ExplosivePanel", t, active: false);
        var e = m.ExplosivePanel.transform;
        m.grenadeText = Label(e, "Grenades");
        m.quickReloadText = Label(e, "QuickReloads");
        // Buying grenades or quick reloads with coins passes 200 to the handler.
        Btn(e, "BuyGrenades", m, "BuyGrenadesThroughCoins", 200);
        Btn(e, "GrenadesVideo", m, "BuyGrenadesThroughVideoAd");
        Btn(e, "BuyQuickReloads", m, "BuyQuickReloadsThroughCoins", 200);
        Btn(e, "QuickReloadsVideo", m, "BuyQuickReloadsThroughVideoAd");
        m.SpecialsPanel = Ui("SpecialsPanel", t, active: false);
        Label(m.SpecialsPanel.transform, "Specials", "Specials coming soon");
        foreach (var (button, command) in new[] { ("Back", "back"), ("PlayGame", "play"), ("Levels", "LevelSelection"),
                     ("WatchVideo", "WatchVideo"), ("Store", "Store"), ("UnlockOptions", "UnlockPopup") })
            Btn(t, button, m, "onBtnClick", command);
        // The store panel is the first child of the object tagged Store, and opens hidden.
        Shop(Ui("StoreHolder", t, tag: Tags.Store).transform, false);
        return go;
    }

    static GameObject WeaponPanel(Transform parent)
    {
        var panel = Ui("WeaponPanel", parent);
        var p = panel.transform;
        // Upgrade k of gun i costs (i + 1) × (100 + 50k): gun 0 starts at 100, and gun 1 at k = 3
        // costs 2 × 250 = 500.
        Add<WeaponManager>(panel, w => w._AllWeaponStats = Constants.GunNames.Select((gun, i) => new WeaponManager.WeaponPrice
        {
            WeaponStats = Enumerable.Range(0, Constants.MaxGunUpgrade)
                .Select(k => new WeaponManager.WeaponDamage { WeaponUpgradePrice = (i + 1) * (100 + 50 * k) }).ToList()
        }).ToList());
        var slots = Add<SelectedWeaponsManager>(panel);
        slots.AllWeaponSprites = Constants.GunNames.Select(gun => new Sprite(gun)).ToList();
        slots.UnSelectSprite = new Sprite("EmptySlot");
        slots._SecondWeaponContainer = Picture(p, "SecondSlot");
        slots._ThirdWeaponContainer = Picture(p, "ThirdSlot");
        // Both extra slots start on the empty-slot sprite, and their close buttons start hidden.
        slots._SecondWeaponContainer.sprite = slots._ThirdWeaponContainer.sprite = slots.UnSelectSprite;
        slots.SecondCloseButton = Btn(p, "SecondClose", slots, "UnEquipSecondGun", active: false).gameObject;
        slots.ThirdCloseButton = Btn(p, "ThirdClose", slots, "UnEquipThirdGun", active: false).gameObject;
        slots.WeaponsParent = Ui("Weapons", p);
        for (int i = 0; i < Constants.TOTAL_GUNS; i++)
        {
            var entry = Ui("Weapon" + i, slots.WeaponsParent.transform);
            // i is read inside the lambda while Add is still running, so each entry keeps its own
            // gun number.
            var c = Add<PerWeaponController>(entry, w => w.ThisGunNum = i);
            Label(entry.transform, "GunName" + i, Constants.GunNames[i]);
            // Locked and unlocked panels are both built active; the locked one shows the price
            // from Constants.GunPrice.
            c.LockedPanel = Ui("Locked" + i, entry.transform);
            Label(c.LockedPanel.transform, "GunPrice" + i, Constants.GunPrice[i].ToString());
            Btn(c.LockedPanel.transform, "Unlock" + i, c, "UnlockGun");
            c.UnLockedPanel = Ui("Unlocked" + i, entry.transform);
            var u = c.UnLockedPanel.transform;
            c.UpgradeFillbar = Picture(u, "UpgradeBar" + i);
            c.UpgradePrice = Label(u, "UpgradePrice" + i);
            c.AmmoPrice = Label(u, "AmmoPrice" + i);
            Btn(u, "Upgrade" + i, c, "UpgradeGun");
            Btn(u, "BuyAmmo" + i, c, "BuyAmmo");
            // The default gun always holds the first slot, so it has no equip buttons to press.
            c.EquipBtn = Btn(u, "Equip" + i, c, "OnEquipBtnClick", active: i != Constants.DefaultGun).gameObject;
            // The Equipped button starts hidden for every gun.
            c.EquipedBtn = Btn(u, "Equipped" + i, c, "UnEquipBtnClick", active: false).gameObject;
        }
        GunStats(p);
        return panel;
    }

    static void GunStats(Transform parent)
    {
        var go = Ui("GunStats", parent);
        var t = go.transform;
        var s = Add<GunStats>(go);
        // Prices are "100", "200" and so on up to 100 × totalUpgrades, read from the component as
        // created; a totalUpgrades of 0 leaves the array empty.
        s.Prices = Enumerable.Range(1, s.totalUpgrades).Select(k => (100 * k).ToString()).ToArray();
        s.maxAllPrices = new[] { 1500, 2500, 3500, 4500 };
        s.RateOfFireText = Label(t, "RateOfFire");
        s.BulletDamageText = Label(t, "Damage");
        s.AmmoText = Label(t, "Ammo");
        s.RateOfFirePrice = Label(t, "RateOfFirePrice");
        s.BulletDamagePrice = Label(t, "DamagePrice");
        s.AmmoPrice = Label(t, "AmmoUpgradePrice");
        s.maxAllPrice = Label(t, "MaxAllPrice");
        s.RateOfFireProgress = Picture(t, "RateOfFireBar");
        s.BulletDamageProgress = Picture(t, "DamageBar");
        // Each upgrade button also gets ITweenMagic.
        GameObject Upgrade(string button, string method)
        {
            var b = Btn(t, button, s, method).gameObject;
            Add<ITweenMagic>(b);
            return b;
        }
        s.RateOfFireButton = Upgrade("UpgradeRateOfFire", "UpgradeRateOfFire");
        s.BulletDamageButton = Upgrade("UpgradeDamage", "UpgradeBulletDamage");
        s.AmmoButton = Upgrade("UpgradeAmmo", "UpgradeAmmo");
        s.maxAllButton = Upgrade("MaxAll", "MaxAll");
    }

    /// <summary>
    /// The shop opens on its weapons panel with the explosive and special panels hidden; it is
    /// built hidden inside the gun menu and shown inside the Store popup.
    /// </summary>
    static GameObject Shop(Transform parent, bool active)
    {
        var go = Ui("StorePanel", parent, active: active);
        var t = go.transform;
        var shop = Add<Shop>(go);
        Btn(t, "WeaponsTab", shop, "OnWeaponBtnPress");
        Btn(t, "ExplosivesTab", shop, "OnExplosivesBtnPress");
        Btn(t, "SpecialsTab", shop, "OnSpecialsBtnPress");
        shop.WeaponPanel = Ui("StoreWeapons", t);
        Label(shop.WeaponPanel.transform, "WeaponOffers", "Weapon packs");
        shop.ExplosivesPanel = Ui("StoreExplosives", t, active: false);
        Label(shop.ExplosivesPanel.transform, "ExplosiveOffers", "Explosive packs");
        shop.SpecialsPanel = Ui("StoreSpecials", t, active: false);
        Label(shop.SpecialsPanel.transform, "SpecialOffers", "Special packs");
        return go;
    }

    static GameObject Store()
    {
        var go = Popup("Store", Tags.Store, PopUp.PopupTypes.Settings, ("Close", "Close"));
        Shop(go.transform, true);
        return go;
    }

    static GameObject UnlockPopup()
    {
        // A null tag leaves this popup canvas untagged.
        var go = Popup("UnlockPopup", null, PopUp.PopupTypes.Settings,
            ("UnlockOnAd", "WatchVideo"), ("UnlockByFb", "UnlockOnFbSharing"), ("UnlockByRateUs", "UnlockOnRateUs"), ("Close", "Close"));
        var u = Add<UnlockPopup>(go);
        // These lookups find the buttons Popup has just made, by name.
        u._UnlockOnAd = Child(go, "UnlockOnAd");
        u._UnlockByFb = Child(go, "UnlockByFb");
        u._UnlockByRateUs = Child(go, "UnlockByRateUs");
        // Unlock by coins is a plain button on UnlockPopup, not a PopUp id.
        u._UnlockByCoins = Btn(go.transform, "UnlockByCoins", u, "UnlockPlayerOnCoins").gameObject;
        u._Text = Label(go.transform, "AllUsed", "Thanks for sharing and rating!");
        u._price = Label(go.transform, "Price");
        return go;
    }

    static GameObject PauseMenu()
    {
        // The pause menu is tagged LevelExit and uses the Pause popup type; each of its seven
        // buttons passes its own name as id.
        var go = Popup("PauseMenu", Tags.LevelExit, PopUp.PopupTypes.Pause, ("Resume", "Resume"), ("Restart", "Restart"),
            ("Home", "Home"), ("Skip", "Skip"), ("Sound", "Sound"), ("Music", "Music"), ("Policy", "Policy"));
        var p = go.GetComponent<PopUp>();
        // Sound and Music are found among the popup's buttons and given on and off sprites.
        p.isSettingPanel = true;
        p.Sound = Child(go, "Sound");
        p.Music = Child(go, "Music");
        p.SoundEnable = new Sprite("SoundOn");
        p.SoundDisable = new Sprite("SoundOff");
        p.MusicEnable = new Sprite("MusicOn");
        p.MusicDisable = new Sprite("MusicOff");
        return go;
    }

    static GameObject LevelComplete()
    {
        // EnemyUnlockedUI is placed above PopUp, so it starts first and reads the level just completed.
        var go = Canvas("LevelComplete", Tags.LevelComplete);
        var unlocked = Ui("EnemyUnlocked", go.transform);
        Label(unlocked.transform, "NewEnemy", "New enemy ahead!");
        Add<EnemyUnlockedUI>(go, e =>
        {
            e.ImageContainer = Picture(unlocked.transform, "EnemyImage");
            // One sprite per level: the unlocked enemy's name, or Level i where Unlocks has null,
            // e.g. Level5.
            e.ImageArray = Unlocks.Select((enemy, i) => new Sprite(enemy ?? "Level" + i)).ToArray();
            // The reward in the text comes from Constants.levelCompleteReward.
            e.LevelCompleteText = Label(go.transform, "LevelCompleteText", "Level complete! +" + Constants.levelCompleteReward).gameObject;
        });
        Popup(go, PopUp.PopupTypes.LevelComplete, ("Next", "Next"), ("Reload", "Restart"),
            ("Home", "Home"), ("DoubleCoins", "DoubleCoins"), ("Upgrade", "Upgrade"), ("RateGame", "Enjoying"));
        // LevelCompleteBtns is added after Popup, so the Next, Reload and Home buttons it looks up
        // already exist.
        Add<LevelCompleteBtns>(go, b =>
        {
            b._NextBtn = Child(go, "Next");
            b._ReloadBtn = Child(go, "Reload");
            b._HomeBtn = Child(go, "Home");
        });
        return go;
    }
}
