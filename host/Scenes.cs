// The host's part of the game, what the editor's scenes, prefabs and assets would hold: it loads the
// item data, builds the prefabs once, and builds MenuScene and GameScene each time one loads, with
// the references and the button handlers that the inspector would set.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
#pragma warning disable CS0649 // filled from Items.json
    /// <summary>
    /// System.Text.Json matches these field names to the keys of Items.json, and it fills public
    /// fields only because IncludeFields is set.
    /// </summary>
    class Items
    {
        public DroneData[] drones;
        public AttachmentData[] attachment1, attachment2, attachment3;
        public ClothingData[] clothing;
    }
#pragma warning restore CS0649

    /// <summary>
    /// These statics outlive scene loads: the item data and prefabs are made once and shared by
    /// every later build of a scene.
    /// </summary>
    static Items items;
    static GameObject[] drones;
    static GameObject rocket, hQParticle, lQParticle, hQHitParticle, lQHitParticle, airHitParticle;
    static GameObject coin, smallCoin, coinParticle, bolt, smallBolt, boltParticle, droneBullet, sideShotBullet, luckyShotBullet;

    public static void Register()
    {
        // The project's script execution order.
        Engine.ExecutionOrder = new[] { typeof(GameData), typeof(MenuManager), typeof(DroneManager), typeof(Controls), typeof(GameUIManager) };
        Engine.Scenes["MenuScene"] = MenuScene;
        Engine.Scenes["GameScene"] = GameScene;
        // Scene builders are re-registered on every call, but a second Register reuses the items
        // and prefabs already loaded.
        if (items != null) return;

        // Items.json is read from the executable's folder, so the file must be copied next to the
        // build output.
        items = JsonSerializer.Deserialize<Items>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Items.json")),
            new JsonSerializerOptions { IncludeFields = true });
        // Every item gets a sprite named after its title, which is what show prints for an image
        // holding it.
        foreach (var d in items.drones) d.droneSprite = new Sprite(d.title);
        foreach (var a in items.attachment1.Concat(items.attachment2).Concat(items.attachment3)) a.attachmentSprite = new Sprite(a.title);
        foreach (var c in items.clothing) c.clothSprite = new Sprite(c.title);
        BuildPrefabs();
    }

    static void BuildPrefabs()
    {
        var level = Prefab("level");
        Make("ground", level).With<Renderer>().transform.localPosition = new Vector3(0, -4, 0);
        Resources.Add("Prefabs/Levels/level", level);

        // The "Player" tag is the one Rocket checks to end the run.
        var player = Prefab("player", "Player").With<Controls>().With<Rigidbody>().With<BoxCollider>(c => c.size = new Vector3(2, 4, 2));
        player.transform.position = new Vector3(0, -2, 0);
        Make("max", player).With<Animator>().With<Renderer>();
        // The dead model starts inactive, beside the active live model "max".
        Make("maxDead", player, false).With<Renderer>();
        Resources.Add("Prefabs/Players/player", player);
        Resources.Add("AudioFX/pickup", new AudioClip("pickup"));

        // The "Rocket" tag is the one Bullet checks to return itself to the pool.
        rocket = Prefab("rocket", "Rocket").With<Rocket>().With<BoxCollider>(c => c.size = new Vector3(1.5f, 2, 1.5f)).With<Renderer>();
        hQParticle = Effect("explosion").With<EnableChield>();
        Make("flash", hQParticle).With<Light>().With<ExplosionsLightCurves>().With<Renderer>().With<ExplosionsDeactivateRendererByTime>()
            .With<ExplosionsShaderQueue>().With<ExplosionsParticleSystemScaler>();
        lQParticle = Effect("explosionLow");
        hQHitParticle = Effect("hit");
        lQHitParticle = Effect("hitLow");
        airHitParticle = Effect("airHit");
        coin = Prefab("coin").With<Coin>().With<Rigidbody>().With<SphereCollider>();
        Make("model", coin).With<LookAtTheCamera>().With<Renderer>();
        bolt = Prefab("bolt").With<Bolt>().With<Rigidbody>().With<SphereCollider>();
        smallCoin = Prefab("smallCoin").With<SmallPickUp>();
        // bolt = true sends this pickup to the bolt icon instead of the coin icon.
        smallBolt = Prefab("smallBolt").With<SmallPickUp>(s => s.bolt = true);
        coinParticle = Effect("coinParticle").With<EnableChield>();
        Make("reputation", coinParticle).With<Reputation>();
        boltParticle = Effect("boltParticle").With<EnableChield>();
        Make("reputation", boltParticle).With<Reputation>();
        // Bullet() tags these "Weapon", which Rocket treats as a hit in the air.
        droneBullet = Bullet("droneBullet");
        sideShotBullet = Bullet("sideShotBullet");
        luckyShotBullet = Bullet("luckyShotBullet");
        // One prefab per drone data entry, in the same order, so drones[i] goes with
        // items.drones[i].
        drones = items.drones.Select(Drone).ToArray();
    }

    static GameObject Effect(string name) => Prefab(name).With<DestroyInSeconds>().With<Renderer>();

    /// <summary>
    /// The setup lambda passed to With runs at once, so the collider size is set as the prefab is
    /// built.
    /// </summary>
    static GameObject Bullet(string name)
        => Prefab(name, "Weapon").With<Bullet>().With<BoxCollider>(c => c.size = new Vector3(0.5f, 1, 0.5f)).With<Renderer>();

    /// <summary>The child order is the one DroneManager.CallDrone reads.</summary>
    static GameObject Drone(DroneData data)
    {
        // Every drone prefab gets the whole drone data array, not only its own entry.
        var drone = Prefab("drone" + data.itemID, "Drone").With<Drone>(d => d.droneDataAssets = items.drones)
            .With<BoxCollider>(c => c.size = new Vector3(2, 1, 2));
        Make("model", drone).With<Renderer>();
        Make("Weapon", drone).With<DroneWeaponHandler>().transform.localPosition = new Vector3(0, 1, 0);
        // Attachments start inactive, and their data come from fixed positions: attachment1 needs
        // at least 3 entries, attachment2 at least 3, and attachment3 at least 2. Otherwise the
        // index fails while BuildPrefabs runs.
        Make("RapidFire", drone, false).With<RapidFireAttachment>(a => a.attachmentDataAsset = items.attachment1[0]);
        Make("DoubleShot", drone, false).With<DoubleShotAttachment>(a => a.attachmentDataAsset = items.attachment1[2]);
        // The side shot is turned -30 degrees about z. Bullets fly along their up direction, so
        // its shots leave at that angle.
        Make("SideShot", drone, false).With<SideShotAttachment>(a => a.attachmentDataAsset = items.attachment1[1])
            .transform.localRotation = Quaternion.Euler(0, 0, -30);
        // The shield's and the EMP bomb's spheres are tagged "Weapon", so a rocket entering them
        // is destroyed like one hit by a bullet.
        Make("Shield", drone, false, "Weapon").With<ShieldAttachment>(a => a.attachmentDataAsset = items.attachment3[1])
            .With<SphereCollider>(c => c.radius = 7);
        Make("SlowTime", drone, false).With<SlowTimeAttachment>(a => a.attachmentDataAsset = items.attachment2[1]);
        Make("Magnet", drone, false, "Magnet").With<MagnetAttachment>(a => a.attachmentDataAsset = items.attachment2[0])
            .With<SphereCollider>(c => c.radius = 15);
        // The EMP bomb is the one attachment given no attachmentDataAsset here.
        Make("EmpBomb", drone, false, "Weapon").With<EmpBombAttachment>().With<SphereCollider>(c => c.radius = 1);
        Make("LuckyShot", drone, false).With<LuckyShotAttachment>(a => a.attachmentDataAsset = items.attachment2[2]);
        return drone;
    }

    /// <summary>
    /// Built anew on each load. The handlers capture this build's firebase and menu, and each of
    /// them logs its analytics event before it acts.
    /// </summary>
    static void MenuScene()
    {
        var camera = Make("Menu Camera", tag: "MainCamera").With<Camera>().With<CameraSize>();
        camera.transform.position = new Vector3(0, 5, -10);
        var firebase = Make("FirebaseManager").AddComponent<FirebaseManager>();
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.menuCamera = camera;

        var canvas = Make("Canvas").With<RectTransform>().With<MenuPosition>();
        NewButton(canvas, "btn_Play", "PLAY", () => { firebase.UserIsPlaying(); menu.LoadGameSecene(); });
        NewButton(canvas, "btn_Settings", "SETTINGS", () => { firebase.UserOpenedSettingsPage(); menu.OpenSettings(); });
        NewButton(canvas, "btn_Store", "STORE", () => { firebase.UserOpenedStorePage(); menu.OpenStore(); });
        NewButton(canvas, "btn_Twitter", "TWITTER", menu.OpenTwitterPage);
        NewButton(canvas, "btn_Facebook", "FACEBOOK", menu.OpenFacebookPage);
        // The loading screen starts inactive.
        menu.loadingScene = Make("Loading Screen", canvas, false);
        NewText(menu.loadingScene, "txt_Loading", "LOADING...");

        var settings = menu.settingsScreen = Make("Settings Screen", canvas);
        // With a null label, txt_Light is the button's only Text, and it is the one MenuManager
        // receives.
        menu.txt_Light = NewText(NewButton(settings, "btn_Light", null, menu.ChangeLightSettings), "txt_Light");
        menu.txt_Quality = NewText(NewButton(settings, "btn_Quality", null, menu.ChangeQualitySettings), "txt_Quality");
        menu.musicVolume = Make("sld_Music", settings).AddComponent<Slider>();
        menu.fxVolume = Make("sld_FX", settings).AddComponent<Slider>();
        // The chained assignment starts both sliders at 1.
        menu.musicVolume.value = menu.fxVolume.value = 1;
        NewButton(settings, "btn_Close", "CLOSE", menu.CloseSettings);

        var screen = menu.storeScreen = Make("Store Screen", canvas);
        var store = screen.AddComponent<StoreManager>();
        store.storeScreen = screen;
        store.droneDataAssets = items.drones;
        store.attachment1DataAssets = items.attachment1;
        store.attachment2DataAssets = items.attachment2;
        store.attachment3DataAssets = items.attachment3;
        store.clothingDataAssets = items.clothing;
        NewButton(screen, "btn_Close", "CLOSE", menu.CloseStore);
        store.tabDescription = NewText(screen, "txt_TabDescription");
        store.totalCoinString = NewText(screen, "txt_TotalCoin");

        var tabs = Make("Tabs", screen);
        store.dronesButton = NewButton(tabs, "btn_Drones", "DRONES", store.DronesTab);
        store.a1Button = NewButton(tabs, "btn_A1", "ATTACHMENT 1", store.A1Tab);
        store.a2Button = NewButton(tabs, "btn_A2", "ATTACHMENT 2", store.A2Tab);
        store.a3Button = NewButton(tabs, "btn_A3", "ATTACHMENT 3", store.A3Tab);
        store.clothingButton = NewButton(tabs, "btn_Clothing", "CLOTHING", store.ClothingTab);
        // Each attachment tab waits for what comes before it: a drone, then attachment 1, then 2.
        store.tabButtons = new[] { store.a1Button, store.a2Button, store.a3Button };
        // There is one lock image per button, in the same order as tabButtons.
        store.tabLocks = store.tabButtons.Select(b => Make("img_Lock", b).With<Image>()).ToArray();
        var preview = Make("Preview", screen);
        // The preview slots run drone, A1, A2, A3.
        store.droneImageSlots = new[] { "img_Drone", "img_A1", "img_A2", "img_A3" }.Select(n => Make(n, preview).AddComponent<Image>()).ToArray();
        store.clothingImageSlots = new[] { Make("img_Clothing", preview).AddComponent<Image>() };

        store.dronesTab = Make("Drones", screen);
        for (int i = 0; i < items.drones.Length; i++)
        {
            var data = items.drones[i];
            // data is declared inside the loop body, so each lambda captures its own item. The
            // handlers pass the JSON itemID, while the loader's itemID is the array position i.
            var loader = Panel(store.dronesTab, data.title, () => store.BuyDrone(data.itemID), null,
                () => { store.DEquiped(data.itemID); firebase.UserEquipedAnItem(data.title); }).AddComponent<LoadDroneData>();
            loader.droneDataAssets = items.drones;
            loader.itemID = i;
        }
        // Buttons walks the panels in child order, so dBuyButtons[i] belongs to items.drones[i].
        // It must run after every panel is made.
        store.dBuyButtons = Buttons(store.dronesTab, "btn_Buy");
        store.dEquipButtons = Buttons(store.dronesTab, "btn_Equip");

        var slots = new[] { items.attachment1, items.attachment2, items.attachment3 };
        Action<int>[] buy = { store.BuyA1, store.BuyA2, store.BuyA3 }, upgrade = { store.UpgradeA1, store.UpgradeA2, store.UpgradeA3 };
        Action<int>[] equip = { store.A1Equiped, store.A2Equiped, store.A3Equiped };
        var attachmentTabs = new GameObject[3];
        for (int s = 0; s < 3; s++)
        {
            attachmentTabs[s] = Make("Attachment " + (s + 1), screen);
            for (int i = 0; i < slots[s].Length; i++)
            {
                // A C# for loop shares one s across all iterations. Capturing s directly would
                // leave every handler with s = 3 and index past the end of buy, upgrade and equip,
                // so the copy keeps each slot.
                int slot = s;
                var data = slots[s][i];
                var loader = Panel(attachmentTabs[s], data.title, () => buy[slot](data.itemID), () => upgrade[slot](data.itemID),
                    () => { equip[slot](data.itemID); firebase.UserEquipedAnItem(data.title); }).AddComponent<LoadAttachmentData>();
                loader.attachmentDataAssets = slots[s];
                loader.itemID = i;
                // For example, s = 1 and an itemID of 5 give "A2_5".
                loader.itemName = "A" + (s + 1) + "_" + data.itemID;
            }
        }
        (store.a1Tab, store.a2Tab, store.a3Tab) = (attachmentTabs[0], attachmentTabs[1], attachmentTabs[2]);
        (store.a1BuyButtons, store.a2BuyButtons, store.a3BuyButtons) = (Buttons(store.a1Tab, "btn_Buy"), Buttons(store.a2Tab, "btn_Buy"), Buttons(store.a3Tab, "btn_Buy"));
        (store.a1UpgradeButtons, store.a2UpgradeButtons, store.a3UpgradeButtons)
            = (Buttons(store.a1Tab, "btn_Upgrade"), Buttons(store.a2Tab, "btn_Upgrade"), Buttons(store.a3Tab, "btn_Upgrade"));
        (store.a1EquipButtons, store.a2EquipButtons, store.a3EquipButtons)
            = (Buttons(store.a1Tab, "btn_Equip"), Buttons(store.a2Tab, "btn_Equip"), Buttons(store.a3Tab, "btn_Equip"));
        (store.a1LevelButtons, store.a2LevelButtons, store.a3LevelButtons) = (InPanels(store.a1Tab, "Level"), InPanels(store.a2Tab, "Level"), InPanels(store.a3Tab, "Level"));

        // Clothing panels are built like drone panels: buy and equip only, with no upgrade or
        // level rows.
        store.clothingTab = Make("Clothing", screen);
        for (int i = 0; i < items.clothing.Length; i++)
        {
            var data = items.clothing[i];
            var loader = Panel(store.clothingTab, data.title, () => store.BuyC(data.itemID), null,
                () => { store.CEquiped(data.itemID); firebase.UserEquipedAnItem(data.title); }).AddComponent<LoadClothingData>();
            loader.clothingDataAssets = items.clothing;
            loader.itemID = i;
        }
        store.cBuyButtons = Buttons(store.clothingTab, "btn_Buy");
        store.cEquipButtons = Buttons(store.clothingTab, "btn_Equip");
    }

    /// <summary>
    /// A store panel as the Load...Data scripts read it by child index: the image, title, description,
    /// the buy button with its cost at child 1, and the equip button; an attachment's panel has its
    /// upgrade button (cost at child 1) before the equip button, then the level label and markers and
    /// the activate and recharge costs (value at child 2).
    /// </summary>
    static GameObject Panel(GameObject tab, string name, UnityAction buy, UnityAction upgrade, UnityAction equip)
    {
        var panel = Make(name, tab);
        Make("img_Item", panel).With<Image>();
        NewText(panel, "txt_Title");
        NewText(panel, "txt_Description");
        NewText(NewButton(panel, "btn_Buy", "BUY", buy), "txt_Cost");
        // Only attachments pass an upgrade action. Drone and clothing panels stop after the equip
        // button.
        if (upgrade != null) NewText(NewButton(panel, "btn_Upgrade", "UPGRADE", upgrade), "txt_Cost");
        NewButton(panel, "btn_Equip", "Equip", equip);
        if (upgrade == null) return panel;
        var level = Make("Level", panel);
        NewText(level, "txt_Level");
        for (int i = 1; i <= 3; i++) Make("img_Level" + i, level).With<Image>();
        // Each cost row holds the bolt image, the label and the value, in that order.
        foreach (var cost in new[] { "Activate", "Recharge" })
        {
            var row = Make(cost, panel);
            Make("img_Bolt", row).With<Image>();
            NewText(row, "txt_Label", cost.ToUpper());
            NewText(row, "txt_Value");
        }
        return panel;
    }

    /// <summary>
    /// Every direct child of the tab must hold a child with this name.
    /// </summary>
    static GameObject[] InPanels(GameObject tab, string name)
        => Enumerable.Range(0, tab.transform.childCount).Select(i => tab.transform.GetChild(i).Find(name).gameObject).ToArray();

    static Button[] Buttons(GameObject tab, string name) => InPanels(tab, name).Select(g => g.GetComponent<Button>()).ToArray();

    /// <summary>
    /// Built anew on each load. It wires this load's managers to the prefabs and data made once in
    /// Register.
    /// </summary>
    static void GameScene()
    {
        var world = Make("SCENE");
        // Blur and motion blur start off, while colour correction and antialiasing start on.
        Make("Main Camera", world, tag: "MainCamera").With<Camera>().With<CameraSize>().With<BlurOptimized>(e => e.enabled = false)
            .With<ColorCorrectionCurves>().With<Antialiasing>().With<MotionBlur>(e => e.enabled = false)
            .transform.position = new Vector3(0, 18, -10);
        Make("Embers", world).With<EmberManager>().With<Renderer>();
        Make("FPS", world).With<ExplosionsFPS>();
        // The flash is a child of Fire, which carries the reactivator.
        Make("flash", Make("Fire", world).With<ExplosionDemoReactivator>()).With<Light>().With<ExplosionsLightCurves>();

        Make("GameData").With<GameData>();
        var gm = Make("GameManager").With<AudioSource>().AddComponent<GameManager>();
        var gum = Make("GameUIManager").AddComponent<GameUIManager>();
        var pool = Make("ObjectPooling").AddComponent<ObjectPooling>();
        (pool.pooledRocket, pool.hQParticle, pool.lQParticle, pool.hQHitParticle, pool.lQHitParticle, pool.pooledAirHitParticle)
            = (rocket, hQParticle, lQParticle, hQHitParticle, lQHitParticle, airHitParticle);
        (pool.pooledCoin, pool.pooledSmallCoin, pool.pooledCoinParticle, pool.pooledBolt, pool.pooledSmallBolt, pool.pooledBoltParticle)
            = (coin, smallCoin, coinParticle, bolt, smallBolt, boltParticle);
        (pool.pooledDroneBullet, pool.pooledSideShotBullet, pool.pooledLuckyShotBullet) = (droneBullet, sideShotBullet, luckyShotBullet);
        var dm = Make("DroneManager").AddComponent<DroneManager>();
        (dm.droneDataAssets, dm.drones) = (items.drones, drones);
        (dm.attachment1DataAssets, dm.attachment2DataAssets, dm.attachment3DataAssets) = (items.attachment1, items.attachment2, items.attachment3);
        Make("AudioManager").With<AudioSource>().With<AudioManager>();
        var firebase = Make("FirebaseManager").AddComponent<FirebaseManager>();

        var ui = Make("UI");
        // Left and Right have no click handler. The down and up commands drive their EventTrigger
        // entries instead.
        NewButton(ui, "Left", "<", null).With<EventTrigger>();
        NewButton(ui, "Right", ">", null).With<EventTrigger>();
        NewButton(ui, "btn_Pause", "PAUSE", gum.Pause);
        gm.skipButton = NewButton(ui, "btn_Skip", "SKIP", gm.SkipSlowMotion);
        // The skip button starts hidden.
        gm.skipButton.SetActive(false);
        NewText(Make("Toolbar", ui), "Timer", "00 : 00");
        var panel = Make("Drone Panel", ui);
        dm.dronePanelImages = new[] { "img_Drone", "img_A1", "img_A2", "img_A3" }.Select(n => Make(n, panel).AddComponent<Image>()).ToArray();
        (dm.metalBar, dm.a1Bar, dm.a2Bar, dm.a3Bar) = (Bar(panel, "bar_Metal"), Bar(panel, "bar_A1"), Bar(panel, "bar_A2"), Bar(panel, "bar_A3"));
        // This screen, and the fail, success and pause screens below, start inactive.
        NewText(Make("Loading Screen", ui, false), "txt_Loading", "LOADING...");

        var fail = Make("Fail Screen", ui, false);
        NewText(fail, "txt_Time");
        NewText(fail, "txt_OfferTimer", "10");
        gm.failScreenTotalCoinText = NewText(fail, "txt_TotalCoin");
        gum.payForContinueButton = NewButton(fail, "btn_PayForContinue", "CONTINUE", () => { firebase.UserPayedForContinue(); gm.PayForContinue(); });
        gm.payForContinueText = NewText(gum.payForContinueButton, "txt_Price");
        // The same button fills both GameUIManager fields.
        gum.adForContinueButton = gum.failAdvertiseButton
            = NewButton(fail, "btn_AdForContinue", "WATCH AD", () => { firebase.UserWatchedAdForContinue(); gm.ShowRewardedAd(); });

        var success = Make("Success Screen", ui, false);
        var stats = Make("Stats", success);
        foreach (var name in new[] { "txt_earnedCoin", "txt_earnedScrap", "txt_surviveTime", "txt_bestScore" }) NewText(stats, name);
        var toolbar = Make("Toolbar", success);
        gm.totalCoinText = NewText(Make("img_Coin", Make("TotalCoin", toolbar)).With<Image>(), "txt_TotalCoin");
        NewText(Make("img_Bolt", Make("TotalBolt", toolbar)).With<Image>(), "txt_TotalBolt");
        NewButton(success, "btn_Retry", "RETRY", () => { firebase.UserPressedRetryButton(); gum.ShowLoadingScreen(); gm.ReloadScene(); });
        NewButton(success, "btn_Menu", "MENU", () => { firebase.UserPressedSuccessMenuButton(); gm.OpenMenuScene(); });
        gm.doubleCoinAdButton = NewButton(success, "btn_DoubleCoin", "X 2", () => { firebase.UserWatchedAdForDoubleCoin(); gm.ShowRewardedAd(); });
        gm.doubleCoinCalculatorText = NewText(success, "txt_DoubleCoin");

        var pause = Make("Pause Screen", ui, false);
        // Resume uses the same handler as btn_Pause.
        NewButton(pause, "btn_Resume", "RESUME", gum.Pause);
        NewButton(pause, "btn_Menu", "MENU", () => { firebase.UserPressedPauseMenuButton(); gm.OpenMenuScene(); });

        var icons = Make("Canvas", Make("IconToolbar"));
        NewText(icons, "txt_CoinCounter", "0");
        NewText(icons, "txt_BoltCounter", "0");
        Make("img_CoinIcon", icons).With<Image>().With<Animator>().With<CoinIconAnimation>().With<ScreenPosition>();
        Make("img_BoltIcon", icons).With<Image>().With<Animator>().With<BoltIconAnimation>().With<ScreenPositionRight>();
    }

    /// <summary>
    /// Parenting happens before SetActive, so active = false makes the object itself inactive,
    /// whatever its parent is.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// These have no parent and are registered with Engine.MakeAsset.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var go = Make(name, tag: tag);
        Engine.MakeAsset(go);
        return go;
    }

    /// <summary>
    /// Returns the GameObject so calls can chain. setup runs right after AddComponent, before the
    /// next component in the chain is added.
    /// </summary>
    static GameObject With<T>(this GameObject go, Action<T> setup = null) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        setup?.Invoke(component);
        return go;
    }

    /// <summary>A button, with its label as child 0 when it has one.</summary>
    static GameObject NewButton(GameObject parent, string name, string label, UnityAction click)
    {
        // A null click leaves onClick with no listener.
        var go = Make(name, parent).With<Image>().With<Button>(b => { if (click != null) b.onClick.AddListener(click); });
        if (label != null) NewText(go, "label", label);
        return go;
    }

    static Text NewText(GameObject parent, string name, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Scrollbar Bar(GameObject parent, string name) => Make(name, parent).AddComponent<Scrollbar>();
}
