/*
 * xUnit tests that play the game's scenes through a simulated frame loop and assert on the
 * objects, tweens, Prefs and loaded level that result. The constructor resets the shared state
 * before each test, since xUnit builds a fresh instance per test. Load builds a scene and runs one
 * frame so it wakes, Run steps time at 30 frames a second, Tap clicks an object and lets a tenth
 * of a second pass, and Finish plays a level to its end menus. Tests share static state (Prefs,
 * Scenes.objects, LevelManager.Instance, HOTween.played), which is why the assembly disables
 * parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Clearing PlayerPrefs keeps carrots, unlocks and the current level from leaking between
    /// tests; 800 by 600 is the screen the grid layout positions are checked against.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Screen.width = 800;
        Screen.height = 600;
        Scenes.Register();
    }

    static GameObject Get(string name)
    {
        return Scenes.objects[name];
    }

    static T Get<T>(string name) where T : Component
    {
        return Scenes.objects[name].GetComponent<T>();
    }

    /// <summary>
    /// The frame count is seconds × 30 rounded, so Run(0.1f) is 3 frames and Run(3.9f) is 117; any
    /// delay a test asserts on is only as fine as one 1/30 s frame.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30f); i++)
            Application.RunFrame(1f / 30f);
    }

    // Builds the scene; its objects wake on the next frame.
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Application.RunFrame(1f / 30f);
    }

    static void Tap(string name)
    {
        // The tenth of a second after the click lets tweens, scene loads and destroys that the
        // click started take effect before the caller asserts.
        Get(name).SendMessage("OnClick");
        Run(0.1f);
    }

    // Plays the level from its picker's record and ends it; the end menus are up afterwards.
    static void Finish(string level, bool won)
    {
        // The level is set as current before the load, so the scene starts with it as the level
        // being played.
        Prefs.CurrentLevel = level;
        Load(level);
        Run(0.1f);
        LevelManager.Instance.EndGame(won);
        // 0.6 s is the point at which the end menus are up; at 0.4 s they are still hidden, as the
        // ending test checks.
        Run(0.6f);
    }

    static LevelTile[] Tiles()
    {
        // The tiles are the Levels object's children in transform order, so index 0 is the first
        // level.
        return Get("Levels").transform.Cast<Transform>().Select(t => t.GetComponent<LevelTile>()).ToArray();
    }

    [Fact]
    public void MainMenuShowsOnATapOrByItselfAfterFourSeconds()
    {
        Load("MainMenu");
        Run(0.1f);
        Tap("TapArea");
        Assert.False(Get<Collider>("TapArea").enabled);
        Assert.Equal("ShowMenu", HOTween.played.Last());
        // Reloading restarts the idle timer; the tap area is still enabled at 3.9 s and off by 4.1
        // s, bracketing the four-second automatic show.
        Load("MainMenu");
        Run(3.9f);
        Assert.True(Get<Collider>("TapArea").enabled);
        Run(0.2f);
        Assert.False(Get<Collider>("TapArea").enabled);
    }

    [Fact]
    public void MuteTogglesTheSoundVolume()
    {
        Load("MainMenu");
        Tap("Mute");
        Assert.Equal(0f, NGUITools.soundVolume);
        Tap("Mute");
        Assert.Equal(1f, NGUITools.soundVolume);
    }

    [Fact]
    public void LinkOpensItsLocation()
    {
        Load("MainMenu");
        Tap("Link");
        Assert.Equal(Get<Link>("Link").linkLocation, Application.openedURL);
    }

    [Fact]
    public void CarouselTurnsPastLockedWorldsAndEntersTheOpenFrontWorld()
    {
        Load("WorldPicker");
        Run(0.1f);
        // A gray tile marks a locked world, and tapping it must leave the picker in place.
        Assert.Equal(Color.gray, Get<UISprite>("WorldTile2").color);
        Tap("WorldTile2");
        Assert.Equal("WorldPicker", Application.loadedLevelName);
        Tap("LeftArrow");
        Run(1.5f);
        List<World> worlds = Get<WorldPickerGUI>("Carousel").worlds;
        // One turn to the left puts WorldTile3 in front, with each tile resting on the matching
        // SpawnN point.
        Assert.Equal(new[] { "WorldTile3", "WorldTile1", "WorldTile2" }, worlds.Select(w => w.tile.name));
        for (int i = 0; i < 3; i++)
            Assert.Equal(Get("Spawn" + i).transform.position, worlds[i].tile.transform.position);
        Tap("WorldTile3");
        Assert.Equal("World3", Application.loadedLevelName);
        Assert.Equal("World3", Prefs.LevelPicker);
    }

    [Fact]
    public void LevelGridLaysOutItsTilesForTheScreenAndTintsTheLastPlayed()
    {
        Prefs.CurrentLevel = "Level1";
        Load("World1");
        Run(0.1f);
        LevelTile[] tiles = Tiles();
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "Level" + i), tiles.Select(t => t.sceneName));
        Assert.Equal("6", tiles[5].label.text);
        // Level1 is the current level, so its tile gets the tint (1, 169/255, 169/255).
        Assert.Equal(new Color(1f, 169 / 255f, 169 / 255f, 1f), tiles[0].background.color);
        Assert.Equal(6, Prefs.LastLevel);
        Assert.Equal(new Vector3(0f, -300f, 0f), tiles[4].transform.localPosition);
        // The layout is redone on a later frame once the width changes: tile 4 moves from (0,
        // -300) at 800 wide to (800, -225) at 1200 wide.
        Screen.width = 1200;
        Run(0.1f);
        Assert.Equal(new Vector3(800f, -225f, 0f), tiles[4].transform.localPosition);
    }

    [Fact]
    public void LevelTilesOpenWhenUnlockedOrBoughtWithCarrots()
    {
        Prefs.Carrots = 3;
        Load("World1");
        Run(0.1f);
        Assert.True(Get("BonusTilePadlock").activeInHierarchy);
        Assert.False(Get("SecretTile").activeInHierarchy);
        LevelTile locked = Tiles()[1];
        Assert.Equal(Color.gray, locked.background.color);
        // Clicking a locked tile must not load anything; the scene is still World1 at the check
        // after the bonus tap.
        locked.gameObject.SendMessage("OnClick");
        Prefs.Carrots = 1;
        // With one carrot the bonus tile can't be bought, so the count stays at 1.
        Tap("BonusTile");
        Assert.Equal("World1", Application.loadedLevelName);
        Assert.Equal(1, Prefs.Carrots);
        Prefs.Carrots = 3;
        // With three carrots the first tap spends two (3 to 1) and removes the padlock without
        // loading; only the next tap enters Bonus1.
        Tap("BonusTile");
        Assert.Equal(1, Prefs.Carrots);
        Assert.False(Get("BonusTilePadlock").activeInHierarchy);
        Tap("BonusTile");
        Assert.Equal("Bonus1", Application.loadedLevelName);
        Load("World1");
        Run(0.1f);
        Tiles()[0].gameObject.SendMessage("OnClick");
        Run(0.1f);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal("Level1", Prefs.CurrentLevel);
        Assert.Equal("Level", Prefs.CurrentLevelText);
    }

    [Fact]
    public void CarrotCounterShowsTheCarrotsBanked()
    {
        Prefs.Carrots = 5;
        Load("World1");
        Run(0.1f);
        Assert.Equal("5", Get<UILabel>("CarrotCount").text);
    }

    [Fact]
    public void TheHareTouchingACarrotCountsItAndTakesItAwayAfterItsClip()
    {
        Load("Level1");
        Run(0.1f);
        GameObject carrot = Get("Carrot1");
        tk2dAnimatedSprite sprite = carrot.GetComponent<tk2dAnimatedSprite>();
        // Only the hare counts: another carrot's collider starts no clip and adds nothing.
        carrot.SendMessage("OnTriggerEnter", Get<Collider>("Carrot2"));
        Assert.False(sprite.IsPlaying("carrot_dis"));
        carrot.SendMessage("OnTriggerEnter", Get<Collider>("Zaek"));
        Assert.True(sprite.IsPlaying("carrot_dis"));
        Assert.Equal(1, LevelManager.Instance.Carrots);
        Assert.Equal(1, Prefs.Carrots);
        // The carrot stays visible at 0.4 s and compares as null, with its renderer off, by 0.6 s,
        // once its clip is over.
        Run(0.4f);
        Assert.True(carrot != null && sprite.renderer.enabled);
        Run(0.2f);
        Assert.True(carrot == null && !sprite.renderer.enabled);
    }

    [Fact]
    public void TheClownPlaysOnlyForTheHare()
    {
        Load("Level1");
        Run(0.1f);
        GameObject clown = Get("Cloun");
        clown.SendMessage("OnTriggerEnter", Get<Collider>("Carrot1"));
        Assert.False(clown.GetComponent<tk2dAnimatedSprite>().IsPlaying("Cloun"));
        clown.SendMessage("OnTriggerEnter", Get<Collider>("Zaek"));
        Assert.True(clown.GetComponent<tk2dAnimatedSprite>().IsPlaying("Cloun"));
    }

    [Fact]
    public void FlamesFollowTheirObjectAtAnOffset()
    {
        Load("Level1");
        Run(0.1f);
        Transform torch = Get("Torch").transform;
        Transform flames = torch.Cast<Transform>().Single();
        Assert.Equal("Flames", flames.name);
        torch.position = new Vector3(1f, 1f, 0f);
        // No frame runs after the move, so the flames, a child of the torch, take the new position
        // at once: x is 1 − 0.1224414 = 0.8775586, to four decimals.
        Assert.Equal(1f - 0.1224414f, flames.position.x, 4);
        Assert.Equal(1f + 0.231194f, flames.position.y, 4);
    }

    [Fact]
    public void CloudsMoveFromAPoolOfTwiceTheMostAtOnceAndEnterOppositeTheirTravel()
    {
        Load("Level1");
        Run(0.1f);
        Assert.Equal(Get("Camera").transform, Get("Clouds").transform.parent);
        GameObject[] pool = GameObject.FindGameObjectsWithTag("Cloud");
        // Six pooled clouds, twice the three allowed on screen at once.
        Assert.Equal(6, pool.Length);
        Func<GameObject, bool> moving = c => c.GetComponent<Renderer>().enabled;
        Dictionary<GameObject, float> entered = new Dictionary<GameObject, float>();
        int spawns = 0;
        // 1800 frames are 60 simulated seconds; each cloud is checked every frame.
        for (int frame = 0; frame < 1800; frame++)
        {
            GameObject[] before = pool.Where(moving).ToArray();
            Application.RunFrame(1f / 30f);
            Assert.True(pool.Count(moving) <= 3);
            foreach (GameObject cloud in pool.Where(moving))
            {
                float x = cloud.transform.position.x, from;
                Assert.True(Math.Abs(x) <= 12f);
                // A cloud seen entering on the last frame must move toward the far side: one that
                // entered at x = +12 must have a smaller x now.
                if (entered.Remove(cloud, out from))
                    Assert.Equal(-Math.Sign(from), Math.Sign(x - from));
                if (before.Contains(cloud)) continue;
                spawns++;
                // Every new cloud appears exactly at the edge, |x| = 12.
                Assert.Equal(12f, Math.Abs(x), 4);
                entered[cloud] = x;
            }
        }
        // More spawns than pooled clouds shows clouds are reused after leaving.
        Assert.True(spawns > pool.Length);
        Load("Level1");
        // With no initial clouds the mover switches itself off when the scene wakes.
        Get<CloudMover>("Clouds").initialClouds = new GameObject[0];
        Run(0.1f);
        Assert.False(Get<CloudMover>("Clouds").enabled);
    }

    [Fact]
    public void HudButtonsAreActiveWhilePressed()
    {
        Load("Level1");
        Run(0.1f);
        Get("JumpButton").SendMessage("OnPress", true);
        Assert.True(Get<ClickIndicator>("JumpButton").Active);
        Get("JumpButton").SendMessage("OnPress", false);
        Assert.False(Get<ClickIndicator>("JumpButton").Active);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EndingALevelHidesTheHudAndShowsItsMenuAfterTheClipAtDoubleSpeed(bool won)
    {
        Prefs.CurrentLevel = "Level1";
        Load("Level1");
        Run(0.1f);
        LevelManager.Instance.EndGame(won);
        // At 0.4 s the HUD and general menu are both hidden and the end menu isn't up yet; by 0.6
        // s only the menu matching the result shows.
        Run(0.4f);
        Assert.False(Get("HUD").activeInHierarchy);
        Assert.False(Get("GeneralMenu").activeInHierarchy);
        Run(0.2f);
        Assert.True(Get(won ? "WinMenu" : "LoseMenu").activeInHierarchy);
        Assert.False(Get(won ? "LoseMenu" : "WinMenu").activeInHierarchy);
        Assert.True(Get("GeneralMenu").activeInHierarchy);
        // A win on Level1 unlocks level 2; a loss leaves level 1 as the last unlocked.
        Assert.Equal(won ? 2 : 1, Prefs.LastUnlockedLevel);
    }

    [Fact]
    public void WinScreenCountsUpToTheScoreAndCarrotsAndCountsTheEnemies()
    {
        Load("Level1");
        Run(0.1f);
        LevelManager.Instance.Score = 100;
        LevelManager.Instance.Carrots = 4;
        LevelManager.Instance.EndGame(true);
        Run(0.6f);
        // At 0.6 s the score is still counting, somewhere between 1 and 99; by 1.1 s it has
        // reached 100.
        Assert.InRange(int.Parse(Get<UILabel>("Score").text), 1, 99);
        Assert.Equal("2", Get<UILabel>("Enemies").text);
        Assert.Equal("1", Get<UILabel>("MinorEnemies").text);
        Run(0.5f);
        Assert.Equal("100", Get<UILabel>("Score").text);
        Assert.Equal("4", Get<UILabel>("CarrotsPicked").text);
    }

    [Fact]
    public void AdvertFadesInAtTheEndOfEveryThirdLevelOnce()
    {
        // Prefs are cleared per test, so this is the first Level3 ending; the advert shows on it
        // and not on Level2 or the repeat of Level3.
        bool[] shown = new[] { "Level2", "Level3", "Level3" }.Select(level =>
        {
            Finish(level, true);
            Run(0.5f);
            return Get("AdvertImage").activeInHierarchy && Get<UISprite>("AdvertImage").color.a > 0.9f;
        }).ToArray();
        Assert.Equal(new[] { false, true, false }, shown);
    }

    [Fact]
    public void ReplayNextAndBackLeadWhereTheyShould()
    {
        Prefs.LastLevel = 6;
        Prefs.CurrentLevelText = "Level";
        Prefs.LevelPicker = "World1";
        Finish("Level2", false);
        // After a loss Next is gray and tapping it stays in the scene, so the same LevelManager
        // object is still alive.
        Assert.Equal(Color.gray, Get<UISprite>("Next").color);
        GameObject manager = Get("LevelManager");
        Tap("Next");
        Assert.True(manager != null);
        Tap("Replay");
        // Replay reloads the level, destroying the old LevelManager object.
        Assert.True(manager == null);
        Assert.Equal("Level2", Application.loadedLevelName);
        LevelManager.Instance.EndGame(true);
        Run(0.6f);
        Tap("Next");
        Assert.Equal("Level3", Application.loadedLevelName);
        // Level6 equals LastLevel, so Next after winning it leads back to the world picker.
        Finish("Level6", true);
        Tap("Next");
        Assert.Equal("WorldPicker", Application.loadedLevelName);
        Finish("Level6", false);
        // Back returns to the picker stored in Prefs.LevelPicker.
        Tap("Back");
        Assert.Equal("World1", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    [InlineData(10)]
    public void TutorialOverlaysHideFadeScaleAndGoOnTheFirstTapOnly(int level)
    {
        Load("Level" + level);
        Run(0.1f);
        GameObject overlay = Get("Tutorial");
        UISprite screen = Get<UISprite>("TutorialScreen");
        // Levels differ in which arrows they have, so only the arrows present in the scene are
        // checked.
        string[] scaled = new[] { "Arrow", "Arrow2" }.Where(Scenes.objects.ContainsKey).ToArray();
        Vector3[] scales = scaled.Select(n => Get(n).transform.localScale).ToArray();
        Tap("TutorialScreen");
        Assert.False(Get("TutorialHint").activeInHierarchy);
        Run(0.4f);
        // The first tap hides the hint and starts the fade; by 0.5 s after it the screen is partly
        // transparent.
        Assert.InRange(screen.color.a, 0.01f, 0.99f);
        Tap("TutorialScreen");
        // A second tap must not restart or finish the fade.
        Assert.InRange(screen.color.a, 0.01f, 0.99f);
        Run(0.9f);
        for (int i = 0; i < scaled.Length; i++)
            Assert.Equal(Vector3.Scale(scales[i], new Vector3(2f, 2f, 1f)), Get(scaled[i]).transform.localScale);
        Run(0.6f);
        // By 2.1 s the whole overlay has been destroyed.
        Assert.True(overlay == null);
    }

    [Fact]
    public void LevelIdsComeFromTheSceneNameAndWinsNeverLowerTheUnlock()
    {
        // The id is the number after "Level"; a scene name without one gives 0.
        Assert.Equal(12, Prefs.GetLevelID("Level12"));
        Assert.Equal(0, Prefs.GetLevelID("WorldPicker"));
        Prefs.LastUnlockedLevel = 5;
        Finish("Level1", true);
        // Winning a lower level keeps a higher unlock at 5.
        Assert.Equal(5, Prefs.LastUnlockedLevel);
    }
}
