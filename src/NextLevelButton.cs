/*
 * Advances to the next level: Awake greys the button while the next level is locked, and OnClick
 * sends the last level to WorldPicker, ignores a locked next level and otherwise loads the next
 * one.
 */
using UnityEngine;

public class NextLevelButton : MonoBehaviour 
{
    public LoadSceneOnClick sceneLoader;

    public void Awake() 
    {
        int currentLevelId = Prefs.GetLevelID(Prefs.CurrentLevel);
        if (currentLevelId >= Prefs.LastUnlockedLevel && currentLevelId < Prefs.LastLevel)
        {
            UISprite button = GetComponent<UISprite>();
            button.color = Color.gray;
            button.UpdateUVs(true);
        }
    }
    
    public void OnClick()
    {
        int currentLevelId = Prefs.GetLevelID(Prefs.CurrentLevel);
        if (currentLevelId >= Prefs.LastLevel)
        {
            Application.LoadLevel("WorldPicker");
            return;
        }
        if (currentLevelId >= Prefs.LastUnlockedLevel)
        {
            return;
        }
        // The scene name is the saved level prefix plus the next ID, so ID 4 gives the prefix plus
        // 5.
        Prefs.CurrentLevel = Prefs.CurrentLevelText + (currentLevelId + 1);
        sceneLoader.scene = Prefs.CurrentLevel;
        sceneLoader.OnClick();
    }
}
