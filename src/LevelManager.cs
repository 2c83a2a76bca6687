using UnityEngine;

/// <summary>
/// One in each level: holds the level's results and ends it.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public delegate void Action();

    public static LevelManager Instance;

    public event Action OnGameEnded;
    public bool Won;
    public int Score;
    public int Carrots;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A win unlocks the next level; the end-of-game screens are told either way.
    /// </summary>
    public void EndGame(bool won)
    {
        Won = won;
        int next = Prefs.GetLevelID(Prefs.CurrentLevel) + 1;
        if (won && next > Prefs.LastUnlockedLevel)
            Prefs.LastUnlockedLevel = next;
        if (OnGameEnded != null)
            OnGameEnded();
    }
}
