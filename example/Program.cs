// The start: does Unity's part for the game's scripts (loads the scenes of Scenes.cs, runs frames of
// 1/30 s, delivers taps and triggers) and plays through the game as a player would, printing what
// the player sees. Where the gameplay, which is not in these files, would score and end a level,
// it sets the score and calls LevelManager.EndGame.
using System;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Plays one scripted run in order. LoadLevel only queues a scene, and the scene is built at
    /// the end of the next frame. So each step that loads a scene is followed by a Run or Tap
    /// before the new scene's names are looked up.
    /// </summary>
    static void Main()
    {
        // Set before the first scene is built, so scripts that read Screen when they wake or start
        // see 800x600.
        Screen.width = 800;
        Screen.height = 600;
        // Must come first: LoadLevel accepts only names already in Application.scenes, and for any
        // other name it just prints a message.
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        // 0.1 s is 3 frames: the first ends by building MainMenu, the second wakes, starts and
        // updates its scripts, and the third updates again.
        Run(0.1f);
        Say("Scene " + Application.loadedLevelName);
        Tap("TapArea");
        Say("  HOTween played " + string.Join(", ", HOTween.played) + ", tap area on: " + Get<Collider>("TapArea").enabled);
        // A second load gives fresh menu objects, so the untouched time below counts from a new
        // scene; 3.9 s is 117 frames and 0.2 s adds 6 more.
        Application.LoadLevel("MainMenu");
        Run(3.9f);
        Say("  main menu again, untouched 3.8 s: menu shown " + !Get<Collider>("TapArea").enabled);
        Run(0.2f);
        Say("  untouched 4 s: menu shown " + !Get<Collider>("TapArea").enabled);
        Tap("Mute");
        Say("  sound volume " + NGUITools.soundVolume);
        Tap("Mute");
        Say("  sound volume " + NGUITools.soundVolume);
        Tap("Link");
        Say("  opened " + Application.openedURL);
        Tap("Play");

        // Valid only while WorldPicker is loaded; once another scene replaces it, these objects
        // are destroyed.
        WorldPickerGUI picker = Get<WorldPickerGUI>("Carousel");
        Say("  worlds " + Worlds(picker));
        foreach (string arrow in new[] { "LeftArrow", "RightArrow" })
        {
            Tap(arrow);
            // Gives 60 frames after each arrow tap before the front tile's position is read.
            Run(2f);
            Say("  worlds " + Worlds(picker) + ", front tile at " + picker.worlds[0].tile.transform.position);
        }
        Tap(picker.worlds[0].tile.gameObject, "front world");
        Say("  level picker recorded: " + Prefs.LevelPicker + ", carrots banked " + Get<UILabel>("CarrotCount").text + ", tiles " + Tiles());
        Screen.width = 1200;
        Run(0.1f);
        Say("  resized to 1200x600: tiles " + Tiles());
        Say("  hidden locked tile shown: " + Shown("SecretTile"));
        TapTile("Level2");
        Tap("BonusTile");
        Say("  carrot-priced tile (2) with " + Prefs.Carrots + " carrots: padlock shown " + Shown("BonusTilePadlock"));
        TapTile("Level1");

        // Triggers are delivered by hand: SendMessage passes the hare's collider to any
        // OnTriggerEnter that takes a parameter.
        Collider hare = Get<Collider>("Zaek");
        Get("Carrot1").SendMessage("OnTriggerEnter", hare);
        Get("Carrot2").SendMessage("OnTriggerEnter", hare);
        Get("Cloun").SendMessage("OnTriggerEnter", hare);
        Say("  hare picks up two carrots: carrot_dis playing " + Get<tk2dAnimatedSprite>("Carrot1").IsPlaying("carrot_dis") + ", counted " +
            LevelManager.Instance.Carrots + ", banked " + Prefs.Carrots + "; touches the clown: Cloun playing " + Get<tk2dAnimatedSprite>("Cloun").IsPlaying("Cloun"));
        // 18 frames outlast the carrots' 0.5 s clip. A destroyed object stays in Scenes.objects
        // but compares equal to null, which this check relies on.
        Run(0.6f);
        Say("  after the clip: carrots gone " + (Get("Carrot1") == null && Get("Carrot2") == null));
        Transform torch = Get("Torch").transform;
        // Scenes gives the torch no child, so this one appears only once the scene runs; First
        // throws if there is none.
        Transform flames = torch.Cast<Transform>().First();
        Say("  torch at " + torch.position + " has child " + flames.name + " at " + flames.position);
        // A child's position is its parent's position plus its local offset, so unless a script
        // moves them, the flames shift by the same (3, 0, 0).
        torch.position = new Vector3(8f, 2f, 0f);
        Say("  torch moved to " + torch.position + ": flames at " + flames.position);
        Say("  clouds under " + Get("Clouds").transform.parent.name + ": " + Clouds());
        Run(1f);
        Say("  a second later: " + Clouds());
        Get("JumpButton").SendMessage("OnPress", true);
        Say("  HUD jump pressed: active " + Get<ClickIndicator>("JumpButton").Active);
        Get("JumpButton").SendMessage("OnPress", false);
        Say("  released: active " + Get<ClickIndicator>("JumpButton").Active);
        GameObject tutorial = Get("Tutorial");
        Tap("TutorialScreen");
        Run(0.4f);
        Say("  hint shown " + Shown("TutorialHint") + ", overlay opacity " + Get<UISprite>("TutorialScreen").color.a.ToString("F2"));
        Run(1f);
        Say("  overlay gone: " + (tutorial == null));
        End(true);
        Run(0.5f);
        // EndGame unlocks GetLevelID(CurrentLevel) + 1; a win with CurrentLevel "Level1" gives 2
        // if that is higher than the saved value.
        Say("  counted: " + WinScreen() + "; unlocked up to level " + Prefs.LastUnlockedLevel);
        Tap("Next");
        End(false);
        Tap("Replay");
        End(true);
        Tap("Next");
        End(true);
        Say("  advert shown " + Shown("AdvertImage") + ", opacity " + Get<UISprite>("AdvertImage").color.a.ToString("F2"));
        Tap("Replay");
        End(true);
        Say("  advert shown again: " + Shown("AdvertImage"));
        for (int level = 4; level <= 6; level++)
        {
            Tap("Next");
            End(true);
        }
        Tap("Next");
        // Looked up afresh because the earlier picker belonged to a scene that has since been
        // replaced.
        Tap(Get<WorldPickerGUI>("Carousel").worlds[0].tile.gameObject, "front world");
        Say("  tiles " + Tiles());
        TapTile("Level6");
        End(false);
        Tap("Back");
        Tap("BonusTile");
        Say("  carrot-priced tile bought: carrots banked " + Prefs.Carrots + ", padlock shown " + Shown("BonusTilePadlock"));
        Tap("BonusTile");
    }

    /// <summary>
    /// Reads the last built scene by name; throws KeyNotFoundException for a name it doesn't hold.
    /// </summary>
    static GameObject Get(string name)
    {
        return Scenes.objects[name];
    }

    static T Get<T>(string name) where T : Component
    {
        return Scenes.objects[name].GetComponent<T>();
    }

    static bool Shown(string name)
    {
        // False when the object or any parent is inactive, or once it is destroyed.
        return Get(name).activeInHierarchy;
    }

    static void Say(string line)
    {
        Console.WriteLine(line);
    }

    static void Run(float seconds)
    {
        // The frame count is seconds * 30 rounded: 0.1 gives 3, 0.5 gives 15, 2 gives 60.
        for (int i = 0; i < Math.Round(seconds * 30f); i++)
            Application.RunFrame(1f / 30f);
    }

    static void Tap(string name)
    {
        Tap(Get(name), name);
    }

    // A tap, then three frames; says where it led when a scene was loaded.
    static void Tap(GameObject target, string name)
    {
        target.SendMessage("OnClick");
        Run(0.1f);
        // A load during the first frame marks every old object destroyed, so target == null means
        // the tap led to a new scene.
        Say(target == null ? name + " leads to " + Application.loadedLevelName : name + " tapped, scene stays");
    }

    static void TapTile(string scene)
    {
        // Level tiles are found by sceneName among the children of Levels; First throws when no
        // child matches.
        Tap(Get("Levels").transform.Cast<Transform>().First(t => t.GetComponent<LevelTile>().sceneName == scene).gameObject, scene + " tile");
    }

    static void End(bool won)
    {
        // Set before EndGame, which raises OnGameEnded, so anything handling that event can read
        // it.
        LevelManager.Instance.Score = won ? 1200 : 300;
        LevelManager.Instance.EndGame(won);
        Run(0.1f);
        Say("  level " + (won ? "won" : "lost") + ": HUD shown " + Shown("HUD"));
        Run(0.5f);
        Say("  win menu " + Shown("WinMenu") + ", lose menu " + Shown("LoseMenu") + ", general menu under " + Get("GeneralMenu").transform.parent.name +
            ", next button " + Get<UISprite>("Next").color + (won ? ", counting " + WinScreen() : ""));
    }

    static string Worlds(WorldPickerGUI picker)
    {
        return string.Join(", ", picker.worlds.Select(w => w.tile.name + (w.enabled ? " open" : " locked " + w.tile.GetComponent<UISprite>().color)));
    }

    static string Tiles()
    {
        // Only children of Levels are listed, so BonusTile and SecretTile, built at the scene
        // root, never appear.
        return string.Join(", ", Get("Levels").transform.Cast<Transform>().Select(t => t.GetComponent<LevelTile>()).Select(tile =>
            tile.sceneName + " '" + tile.label.text + "' at " + tile.transform.localPosition + " " + tile.background.color));
    }

    static string Clouds()
    {
        // FindGameObjectsWithTag returns only active objects in the scene. A cloud counts as
        // moving while its Renderer is enabled, which Cloud's constructor turns off.
        GameObject[] pool = GameObject.FindGameObjectsWithTag("Cloud");
        GameObject[] moving = pool.Where(c => c.GetComponent<Renderer>().enabled).ToArray();
        return moving.Length + " of " + pool.Length + " moving, at " + string.Join(", ", moving.Select(c => c.transform.position));
    }

    static string WinScreen()
    {
        // The four labels live under WinMenu; a label whose text is still null prints as just its
        // name.
        return string.Join(", ", new[] { "Score", "CarrotsPicked", "Enemies", "MinorEnemies" }.Select(n => n + " " + Get<UILabel>(n).text));
    }
}
