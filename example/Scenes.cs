// The game's scenes as the Unity editor would hold them: built in code from the game's own classes,
// with their inspector fields set, and art left as blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The objects of the scene last built, by name, for the host to tap and read.
    /// </summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Maps every scene name to its builder. Level1 to Level18 each get a level. World1 to World3
    /// get pickers starting at levels 1, 7 and 13 (id * 6 - 5). Bonus1 reuses Level(1).
    /// </summary>
    public static void Register()
    {
        Add("MainMenu", MainMenu);
        Add("WorldPicker", WorldPicker);
        for (int n = 1; n <= 18; n++)
        {
            // Needs a copy per pass: the lambdas would otherwise all share n and see 19 once the
            // loop ends.
            int id = n;
            Add("Level" + id, () => Level(id));
            if (id <= 3) Add("World" + id, () => LevelPicker(id * 6 - 5));
        }
        Add("Bonus1", () => Level(1));
    }

    static void Add(string scene, Action build)
    {
        // Clearing first leaves objects holding only the scene being built.
        Application.scenes[scene] = () => { objects.Clear(); build(); };
    }

    /// <summary>
    /// Registers the object by name; a second object of the same name replaces the first in objects
    /// but stays in the scene.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        objects[name] = go;
        return go;
    }

    /// <summary>
    /// The component lands on a new object made and registered by Make.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static void MainMenu()
    {
        // Program reads this Collider's enabled flag after taps and after idle time.
        Make<MainMenuGUI>("TapArea").gameObject.AddComponent<Collider>();
        Make<LoadSceneOnClick>("Play").scene = "WorldPicker";
        Make<MuteButton>("Mute");
        Make<Link>("Link").linkLocation = "http://localhost/more-games";
    }

    static void WorldPicker()
    {
        WorldPickerGUI picker = Make<WorldPickerGUI>("Carousel");
        picker.sceneLoader = picker.gameObject.AddComponent<LoadSceneOnClick>();
        picker.speed = 2f;
        picker.worlds = new List<World>();
        // By Prefs.IsLevelUnlocked, Level1 counts as unlocked from the start because
        // LastUnlockedLevel defaults to 1; Level7 counts only once that value reaches 7.
        string[] required = { "Level1", "Level7", "Level1" };
        float[] x = { 0f, 300f, -300f };
        for (int i = 0; i < 3; i++)
        {
            Transform spawn = Make("Spawn" + i).transform;
            // The front spawn is at x 0, z 0; the two others sit 300 to either side at z 10.
            spawn.position = new Vector3(x[i], 0f, i == 0 ? 0f : 10f);
            WorldSwitcher tile = Make<WorldSwitcher>("WorldTile" + (i + 1));
            tile.gameObject.AddComponent<UISprite>();
            tile.guiController = picker;
            tile.transform.position = spawn.position;
            picker.worlds.Add(new World { tile = tile, spawnPoint = spawn, requiredLevel = required[i], levelPickerScene = "World" + (i + 1) });
        }
        foreach (Direction direction in new[] { Direction.Left, Direction.Right })
        {
            // The names come from the enum, "LeftArrow" and "RightArrow", which Program taps by
            // name.
            WorldSwitcher arrow = Make<WorldSwitcher>(direction + "Arrow");
            arrow.direction = direction;
            arrow.guiController = picker;
            arrow.worldId = -1;
        }
    }

    /// <summary>
    /// Each world shows six levels, first to first + 5, so World2 covers Level7 to Level12.
    /// </summary>
    static void LevelPicker(int first)
    {
        LevelLoader loader = Make<LevelLoader>("Levels");
        LoadSceneOnClick sceneLoader = loader.gameObject.AddComponent<LoadSceneOnClick>();
        loader.levelsText = "Level";
        loader.firstLevelIndex = first;
        loader.lastLevelIndex = first + 5;
        loader.padding = new Vector2(200f, 150f);
        // Resources.Load gives an asset root, so this tile's behaviours never wake; a copy made
        // with Instantiate is woken at once.
        loader.levelTile = Tile((GameObject)Resources.Load("LevelTile"));
        // The bonus tile costs 2 carrots and loads Bonus1 through the same LoadSceneOnClick as the
        // Levels object.
        LevelTile bonus = Tile(Make("BonusTile"));
        bonus.labelText = "B";
        bonus.levelText = "Bonus";
        bonus.sceneName = "Bonus1";
        bonus.carrotPrice = 2;
        bonus.sceneLoader = sceneLoader;
        LevelTile secret = Tile(Make("SecretTile"));
        secret.labelText = "?";
        secret.sceneName = "Secret9";
        secret.hiddenLevel = true;
        // The counter and its label are separate objects, both reachable by name.
        Make<CurrentCarrotsIndicator>("CarrotCounter").label = Make<UILabel>("CarrotCount");
    }

    static LevelTile Tile(GameObject go)
    {
        // The four parts are named after the object: BonusTile gives BonusTileLabel,
        // BonusTileBackground, BonusTilePrice and BonusTilePadlock, and Program reads the last.
        go.AddComponent<Collider>();
        LevelTile tile = go.AddComponent<LevelTile>();
        tile.label = Make<UILabel>(go.name + "Label", go.transform);
        tile.background = Make<UISprite>(go.name + "Background", go.transform);
        tile.carrotsLabel = Make<UILabel>(go.name + "Price", go.transform);
        tile.carrotsLabel.enabled = false;
        tile.padlock = Make<UISprite>(go.name + "Padlock", go.transform);
        return tile;
    }

    static void Level(int n)
    {
        // Only n reaches Tutorial; every level otherwise gets the same objects.
        Make<LevelManager>("LevelManager");
        // The tag lets Camera.mainCamera find it.
        Make<Camera>("Camera").gameObject.tag = "MainCamera";
        GameObject player = Make("Zaek");
        player.tag = "Player";
        player.AddComponent<PlayerControl>();
        player.AddComponent<Collider>();
        for (int i = 1; i <= 2; i++)
        {
            Carrot_sensor carrot = Make<Carrot_sensor>("Carrot" + i);
            // A carrot's clips play 0.5 s and the clown's 1 s, after which tk2dAnimatedSprite
            // calls its completion delegate.
            carrot.gameObject.AddComponent<tk2dAnimatedSprite>().clipTime = 0.5f;
            carrot.gameObject.AddComponent<Renderer>();
            carrot.gameObject.AddComponent<Collider>();
        }
        Make<Cloun_sensor>("Cloun").gameObject.AddComponent<tk2dAnimatedSprite>().clipTime = 1f;
        Make<Flames>("Torch").transform.position = new Vector3(5f, 2f, 0f);

        CloudMover clouds = Make<CloudMover>("Clouds");
        // The collider gives the cloud area: centred on the origin, 20 by 6, so x runs -10 to 10
        // and y -3 to 3.
        clouds.gameObject.AddComponent<Collider>().size = new Vector3(20f, 6f, 0f);
        clouds.maxClouds = 3;
        clouds.minSpeed = 2f;
        clouds.maxSpeed = 4f;
        clouds.parallax = true;
        clouds.initialClouds = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject cloud = Make("Cloud" + i);
            cloud.tag = "Cloud";
            // i * 8 - 4 puts the two starting clouds at x -4 and 4, each 4 by 2 by its sprite
            // size.
            cloud.transform.position = new Vector3(i * 8f - 4f, 1f, 0f);
            cloud.AddComponent<tk2dSprite>().size = new Vector3(4f, 2f, 0f);
            cloud.AddComponent<Renderer>();
            clouds.initialClouds[i] = cloud;
        }

        GameObject hud = Make("HUD");
        Make<ClickIndicator>("JumpButton", hud.transform);
        Make<ClickIndicator>("PauseButton", hud.transform);
        Tutorial(n);

        GameObject end = Make("EndGame");
        // Animation.Update sends ShowContent to every component of EndGame on the frame when the
        // played time first reaches 1; the clip stops on that same frame.
        end.AddComponent<Animation>().clip = new AnimationClip
        {
            name = "EndGame",
            length = 1f,
            events = new[] { new AnimationEvent { time = 1f, functionName = "ShowContent" } }
        };
        EndGameMenuGUI menu = end.AddComponent<EndGameMenuGUI>();
        menu.disableOnEndGame = new[] { hud };
        menu.winMenu = Menu("WinMenu", end);
        menu.loseMenu = Menu("LoseMenu", end);
        menu.generalMenu = Menu("GeneralMenu", end);
        WinScreenGUI win = menu.winMenu.AddComponent<WinScreenGUI>();
        win.speed = 2f;
        win.scoreLabels = new[] { Make<UILabel>("Score", menu.winMenu.transform) };
        win.carrotsLabels = new[] { Make<UILabel>("CarrotsPicked", menu.winMenu.transform) };
        win.minorEnemiesLabels = new[] { Make<UILabel>("MinorEnemies", menu.winMenu.transform) };
        win.majorEnemiesLabels = new[] { Make<UILabel>("Enemies", menu.winMenu.transform) };
        Transform general = menu.generalMenu.transform;
        // One loader serves Replay, Next and Back.
        LoadSceneOnClick sceneLoader = Make<LoadSceneOnClick>("SceneLoader");
        Make<ReplayLevel>("Replay", general).sceneLoader = sceneLoader;
        NextLevelButton next = Make<NextLevelButton>("Next", general);
        next.gameObject.AddComponent<UISprite>();
        next.sceneLoader = sceneLoader;
        Make<LoadStageSelect>("Back", general).sceneLoader = sceneLoader;

        AdvertScreen advert = Make<AdvertScreen>("Advert");
        advert.show = Make<UISprite>("AdvertImage", advert.transform);
        advert.enable = new[] { advert.show.gameObject };
        // Two Enemy objects and one MinorEnemy object, reachable only through their tags.
        Make("Enemy1").tag = "Enemy";
        Make("Enemy2").tag = "Enemy";
        Make("MinorEnemy1").tag = "MinorEnemy";
    }

    // Saved inactive, as the end menus are in the scene.
    static GameObject Menu(string name, GameObject parent)
    {
        GameObject menu = Make(name, parent.transform);
        // RunFrame wakes only objects active in the hierarchy, so behaviours under a menu, such as
        // WinScreenGUI, don't wake until it is shown.
        menu.SetActive(false);
        return menu;
    }

    // Level 3 and the two-digit levels have tutorials of their own; the others a plain one.
    static void Tutorial(int n)
    {
        GameObject overlay = Make("Tutorial");
        GameObject[] hint = { Make("TutorialHint", overlay.transform) };
        UISprite screen = Make<UISprite>("TutorialScreen", overlay.transform);
        screen.gameObject.AddComponent<Collider>();
        // Levels 1, 2 and 4 to 9 take the plain Hide; 3 and 10 to 18 go on to build the arrow and
        // circle.
        if (n != 3 && n < 10)
        {
            Hide hide = screen.gameObject.AddComponent<Hide>();
            hide.disable = hint;
            hide.hide = screen;
            return;
        }
        GameObject arrow = Make<UISprite>("Arrow", overlay.transform).gameObject;
        GameObject circle = Make<UISprite>("Circle", overlay.transform).gameObject;
        // The target scale given to both the level 3 and the two-digit tutorial; z stays 1.
        Vector3 twice = new Vector3(2f, 2f, 1f);
        if (n == 3)
        {
            HideForLv3 steps = screen.gameObject.AddComponent<HideForLv3>();
            steps.disable = hint;
            steps.hide = new[]
            {
                new DelayedHide { target = screen.gameObject, fadeDuration = 1f },
                new DelayedHide { delay = 0.5f, target = circle, fadeDuration = 0.5f }
            };
            steps.scale = new[] { new DelayedScale { delay = 0.2f, target = arrow, tweenDuration = 0.5f, scale = twice, tweenMethod = Ease.EaseOut } };
            steps.destroyDelay = 1.5f;
            return;
        }
        HideFor2Digits tutorial = screen.gameObject.AddComponent<HideFor2Digits>();
        tutorial.disable = hint;
        tutorial.fade = screen.gameObject;
        tutorial.fadeDuration = 1f;
        tutorial.tween = arrow;
        tutorial.tween2 = Make<UISprite>("Arrow2", overlay.transform).gameObject;
        // Arrow2 starts at half scale while Arrow keeps scale 1.
        tutorial.tween2.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        tutorial.tweenDuration = 1f;
        tutorial.tweenScale = twice;
        tutorial.tweenMethod = Ease.BounceOut;
        tutorial.tweenFadeDuration = 0.5f;
        tutorial.circle = circle;
        tutorial.circleFadeDelay = 0.5f;
        tutorial.circleFadeDuration = 0.5f;
        tutorial.destroyDelay = 2f;
    }
}
