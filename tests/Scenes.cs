/*
 * Builds in code the scenes, prefabs and widgets the tests need, and hands them to FirstScene and
 * the engine host. Game objects stay inactive while their fields are wired and are activated last.
 * GameManagerPrefab extends FirstScene's prefab with fighters, an enemy and weapons. LevelScene
 * registers a level scene that boots with that same prefab, along with the resources a level
 * loads, and StartLevel picks a fighter and a level before loading it.
 */
using System.Collections.Generic;
using RG.CGUI;
using UnityEngine;

// Scenes and prefabs as the game's Unity scene files would hold them, built for the tests.
public static class Scenes {
    public static Texture2D Tex(int width, int height) => new Texture2D(width, height);

    public static void Boot() => FirstScene.Boot(FirstScene.GameManagerPrefab(), GameTest.Key);

    // A widget on an object of its own, with a width by height texture at x, y from the top left.
    public static T Widget<T>(string name, int width = 100, int height = 50, float x = 0, float y = 0, bool manualDraw = true, GameObject parent = null) where T : BaseWidget {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        T widget = g.AddComponent<T>();
        widget.manualDraw = manualDraw;
        // Only Widget subclasses get the texture, left alignment and offset; other BaseWidget
        // types keep their defaults.
        if (widget is Widget textured) {
            textured.texture = Tex(width, height);
            textured.horizontalAlignment = WidgetHorizontalAlignment.LEFT;
            textured.offset = new Vector2(x, y);
        }
        return widget;
    }

    public static ButtonWidget Button(GameObject target, string method, float x, float y) {
        // The button's object is named after its method, and its 100 by 50 texture sits at x, y.
        ButtonWidget button = Widget<ButtonWidget>(method, 100, 50, x, y);
        button.target = target;
        button.method = method;
        return button;
    }

    public static MainMenuGUI MainMenu(MainMenuGUI.MainMenuState state) {
        // The GameManager is booted and a WidgetManager added before any of the menu's widgets are
        // built.
        Boot();
        new GameObject("WidgetManager").AddComponent<WidgetManager>();
        GameObject root = new GameObject("MainMenu");
        root.active = false;
        MainMenuGUI menu = root.AddComponent<MainMenuGUI>();
        menu.state = state;
        menu.skin = new GUISkin();
        // Each listed style gets a 267 by 60 background texture.
        foreach (string style in new[] { "campaign button", "options button", "leaderboard button", "credits button", "male", "female", "delete" })
            menu.skin.GetStyle(style).normal.background = Tex(267, 60);
        menu.background = root.AddComponent<GUITexture>();
        menu.logo = Tex(400, 100);
        menu.profilesMenu = Widget<ProfilesMenu>("profiles");
        menu.profilesMenu.skin = menu.skin;
        menu.profilesMenu.header = Tex(1024, 100);
        menu.enterNameMenu = Widget<EnterNameMenu>("name");
        menu.enterNameMenu.mainMenu = menu;
        menu.choosePilotMenu = Widget<ChoosePilotMenu>("pilot");
        menu.choosePilotMenu.mainMenu = menu;
        menu.choosePilotMenu.enterNameMenu = menu.enterNameMenu;
        menu.levelSelect = root.AddComponent<LevelSelect>();
        // The options widget gets its own object from Options rather than living on the menu root.
        menu.optionsMenu = Options();
        menu.leaderboard = Widget<Leaderboard>("leaderboard", manualDraw: false);
        menu.gameCenter = Button(root, "activateGameCenter", 900, 700);
        menu.closeProfileBackground = Widget<Widget>("close background", 100, 50, 0, 700);
        menu.closeProfileButton = Button(root, "closeProfile", 0, 700);
        root.active = true;
        return menu;
    }

    // The options widget with its two sliders (bars at 100, 100 and 100, 200) and control choices.
    public static OptionsMenu Options() {
        GameObject g = new GameObject("options");
        g.active = false;
        // Both sliders and the two choice widgets are children of the options object and exist
        // before OptionsMenu is added.
        SliderWidget music = Slider(g, 100), sound = Slider(g, 200);
        Widget joystick = Widget<Widget>("joystick", parent: g), drag = Widget<Widget>("drag", parent: g);
        OptionsMenu options = g.AddComponent<OptionsMenu>();
        options.texture = Tex(600, 400);
        options.musicSlider = music;
        options.soundSlider = sound;
        options.joystick = joystick;
        options.drag = drag;
        g.active = true;
        return options;
    }

    static SliderWidget Slider(GameObject parent, float y) {
        // The bar is 200 by 20 at x 100, so a point 50 pixels into it is a quarter of its length.
        SliderWidget slider = Widget<SliderWidget>("slider", 200, 20, 100, y, parent: parent);
        slider.sliderBar = Tex(200, 20);
        // The thumb and both end textures share one 20 by 20 texture.
        slider.sliderThumb = slider.zeroPercent = slider.maxPercent = Tex(20, 20);
        return slider;
    }

    // The GameManager prefab with five fighters (shield hit points 1 to 5), an enemy, and the
    // weapons: 0 the enemies' gun, then laser and beam at levels 0, 1 and 2.
    public static GameObject GameManagerPrefab() {
        GameObject prefab = FirstScene.GameManagerPrefab();
        GameManager manager = prefab.GetComponent<GameManager>();
        // Five fighters replace the base prefab's array; fighter i + 1 has i + 1 shield hit
        // points.
        manager.Fighters = new Fighter[5];
        for (int i = 0; i < 5; i++) manager.Fighters[i] = FighterPrefab(i + 1);
        GameObject enemy = EngineHost.Prefab("enemy");
        enemy.AddComponent<Collider>().size = new Vector3(10, 10, 10);
        enemy.AddComponent<Enemy>();
        manager.enemies = new[] { enemy };
        // Index 0 is the enemy gun. The loop then adds laser levels 0 to 2 at indices 1 to 3 and
        // beam levels 0 to 2 at indices 4 to 6, each with fire rate 0.2.
        List<WeaponMetadata> weapons = new List<WeaponMetadata> { new WeaponMetadata { className = "enemy gun", shot = Shot() } };
        // Only the enemy gun's shot gets layer 11; the other shots keep the prefab's layer.
        weapons[0].shot.layer = 11;
        foreach (string weapon in new[] { "laser", "beam" })
            for (int level = 0; level < 3; level++) weapons.Add(new WeaponMetadata { className = weapon, weaponLevel = level, shot = Shot(), fireRate = 0.2f });
        manager.weapons = weapons.ToArray();
        return prefab;
    }

    static GameObject Shot() {
        // Each weapon gets its own shot with a 2 by 2 by 2 collider, damage 1 and a three-second
        // timed destroy.
        GameObject shot = EngineHost.Prefab("shot");
        shot.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        shot.AddComponent<Weapon>().Damage = 1;
        shot.AddComponent<TimedDestroy>().time = 3;
        return shot;
    }

    static Fighter FighterPrefab(float shieldHitPoints) {
        GameObject ship = EngineHost.Prefab("fighter" + shieldHitPoints);
        ship.AddComponent<Collider>().size = new Vector3(10, 10, 10);
        Fighter fighter = ship.AddComponent<Fighter>();
        fighter.shieldHitPoints = shieldHitPoints;
        // The parameter is a float, so the division keeps its fraction: 1 gives 0.1 and 5 gives
        // 0.5.
        fighter.shipRegeneration = shieldHitPoints / 10;
        fighter.model = new GameObject("model");
        fighter.model.transform.parent = ship.transform;
        return fighter;
    }

    // Scene "level" with the camera, the map and the HUD, and the resources that a level uses; xml,
    // when given, stands in for the file of the level of that index.
    public static void LevelScene(int index, string xml = null) {
        GameObject prefab = GameManagerPrefab();
        // The builder boots with the prefab built here, so a loaded level sees the same fighters
        // and weapons.
        EngineHost.RegisterScene("level", () => {
            FirstScene.Boot(prefab, GameTest.Key);
            GameObject camera = new GameObject("camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<PlayerCamera>();
            new GameObject("map").AddComponent<MapManager>();
            GameObject hud = new GameObject("hud");
            InGameHUD bars = hud.AddComponent<InGameHUD>();
            bars.shields = hud.AddComponent<ShieldsProgressBar>();
            bars.special = hud.AddComponent<SpecialWeaponProgressBar>();
            bars.shields.textureFull = bars.shields.textureEmpty = bars.special.textureFull = bars.special.textureEmpty = Tex(200, 20);
        });
        // Without xml, nothing is registered as the level resource for that index.
        if (xml != null) EngineHost.RegisterResource(GameManager.LevelResource(index), new TextAsset(xml));
        GameObject summary = EngineHost.Prefab("MissionFailed");
        MissionFailed mission = summary.AddComponent<MissionFailed>();
        mission.kills = FirstScene.Control<GUIProgressBar>(summary, "kills", 0, 0);
        mission.score = FirstScene.Control<GUILabel>(summary, "score", 0, 0);
        mission.bonus = FirstScene.Control<GUILabel>(summary, "time", 0, 0);
        mission.difficulty = FirstScene.Control<GUILabel>(summary, "difficulty", 0, 0);
        // The done button sits at 0, 700 and calls OnLevelCompleteButton.
        FirstScene.Control<GUIButton>(summary, "done", 0, 700, "OnLevelCompleteButton");
        EngineHost.RegisterResource("MissionFailed", summary);
        GameObject powerup = EngineHost.Prefab("EnemyPowerup");
        powerup.AddComponent<PowerUp>();
        powerup.AddComponent<Rigidbody>();
        EngineHost.RegisterResource("EnemyPowerup", powerup);
        foreach (string text in new[] { "HealthPickupText", "SpecialPickupText", "turret" }) EngineHost.RegisterResource(text, EngineHost.Prefab(text));

        // The current scene is booted too, so GameManager.Instance exists before any level loads.
        FirstScene.Boot(prefab, GameTest.Key);
    }

    // The hangar and the level select have chosen the first fighter and the level of that index.
    public static GameManager StartLevel(int index, string xml = null) {
        LevelScene(index, xml);
        GameManager manager = GameManager.Instance;
        // The first fighter, with 1 shield hit point, and a Level of the given index are chosen
        // before the level scene loads; one frame then runs it.
        manager.SelectFighter(manager.Fighters[0]);
        manager.SelectedLevel = new Level(index);
        Application.LoadLevel("level");
        EngineHost.Frame();
        return manager;
    }
}
