using UnityEngine;

/// <summary>
/// The game's saves, kept in PlayerPrefs.
/// </summary>
public static class Prefs
{
    /// <summary>
    /// Scene name of the level last started, e.g. "Level4".
    /// </summary>
    public static string CurrentLevel
    {
        get { return PlayerPrefs.GetString("CurrentLevel", ""); }
        set { PlayerPrefs.SetString("CurrentLevel", value); }
    }

    /// <summary>
    /// Scene name prefix of the level last started, e.g. "Level".
    /// </summary>
    public static string CurrentLevelText
    {
        get { return PlayerPrefs.GetString("CurrentLevelText", ""); }
        set { PlayerPrefs.SetString("CurrentLevelText", value); }
    }

    public static string LastAdvertisedLevel
    {
        get { return PlayerPrefs.GetString("LastAdvertisedLevel", ""); }
        set { PlayerPrefs.SetString("LastAdvertisedLevel", value); }
    }

    /// <summary>
    /// Level picker scene of the world last entered.
    /// </summary>
    public static string LevelPicker
    {
        get { return PlayerPrefs.GetString("LevelPicker", ""); }
        set { PlayerPrefs.SetString("LevelPicker", value); }
    }

    public static int Carrots
    {
        get { return PlayerPrefs.GetInt("Carrots", 0); }
        set { PlayerPrefs.SetInt("Carrots", value); }
    }

    /// <summary>
    /// Highest level ID that may be played; level 1 is open from the start.
    /// </summary>
    public static int LastUnlockedLevel
    {
        get { return PlayerPrefs.GetInt("LastUnlockedLevel", 1); }
        set { PlayerPrefs.SetInt("LastUnlockedLevel", value); }
    }

    /// <summary>
    /// Highest level ID of the world last shown in a level picker.
    /// </summary>
    public static int LastLevel
    {
        get { return PlayerPrefs.GetInt("LastLevel", 0); }
        set { PlayerPrefs.SetInt("LastLevel", value); }
    }

    /// <summary>
    /// The number at the end of a scene name: "Level12" gives 12, a name without one gives 0.
    /// </summary>
    public static int GetLevelID(string scene)
    {
        int start = scene.Length;
        while (start > 0 && char.IsDigit(scene[start - 1]))
            start--;
        return start < scene.Length ? int.Parse(scene.Substring(start)) : 0;
    }

    public static bool IsLevelUnlocked(string scene)
    {
        return GetLevelID(scene) <= LastUnlockedLevel;
    }

    public static bool IsCarrotLevelUnlocked(string scene)
    {
        return PlayerPrefs.GetInt("CarrotLevel" + scene, 0) == 1;
    }

    public static void UnlockCarrotLevel(string scene)
    {
        PlayerPrefs.SetInt("CarrotLevel" + scene, 1);
    }
}
