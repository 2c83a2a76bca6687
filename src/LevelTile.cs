/*
 * Represents one level button. Start fills in the label and carrot price and styles the tile from
 * LevelAvailable; OnClick either buys a carrot-priced level with saved carrots or loads the tile's
 * scene through the shared LoadSceneOnClick and records it as the current level.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
public class LevelTile : MonoBehaviour {
	
	public string labelText;
    public string levelText;
	public string sceneName;
	public int carrotPrice;
    public bool hiddenLevel;
	
	public UILabel label;
    public UISprite background;
    public UILabel carrotsLabel;
    public UISprite padlock;
	public LoadSceneOnClick sceneLoader;
	
    private float _width;
	
    void Start () 
    {
        label.text = labelText;
        if (carrotPrice > 0)
        {
            carrotsLabel.enabled = true;
            carrotsLabel.text = carrotPrice.ToString();
        }
        UpdateAvailability();
	}
    
    private void UpdateAvailability()
    {
        if (!LevelAvailable())
        {
            // Unavailable hidden levels are deactivated entirely; others stay visible but greyed.
            if (hiddenLevel)
            {
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                label.color = new Color(0.6f, 0.6f, 0.6f);
                background.color = Color.gray;
            }
        }
        else
        {
            if (carrotPrice > 0 && Prefs.IsCarrotLevelUnlocked(sceneName))
            {
                padlock.gameObject.SetActiveRecursively(false);
                carrotsLabel.gameObject.SetActiveRecursively(false);
            }
            label.color = Color.white;
        }
    }
    
    void OnClick()
    {
        if (!LevelAvailable()) return;
        // A locked carrot level is bought on one click and loaded only on a later one: price 20
        // with 25 carrots leaves 5 and unlocks it.
        if (carrotPrice > 0 && !Prefs.IsCarrotLevelUnlocked(sceneName))
        {
            if (Prefs.Carrots >= carrotPrice)
            {
                Prefs.Carrots -= carrotPrice;
                Prefs.UnlockCarrotLevel(sceneName);
                padlock.gameObject.SetActiveRecursively(false);
                carrotsLabel.gameObject.SetActiveRecursively(false);
            }
            return;
        }
        sceneLoader.scene = sceneName;
        sceneLoader.OnClick();
        Prefs.CurrentLevel = sceneName;
        Prefs.CurrentLevelText = levelText;
    }

    private bool LevelAvailable()
    {
        // Carrot levels count as available once bought or while affordable; other levels follow
        // the saved unlock state.
        if (carrotPrice > 0)
        {
            if (Prefs.IsCarrotLevelUnlocked(sceneName))
            {
                return true;
            }
            return Prefs.Carrots >= carrotPrice;
        }
        return Prefs.IsLevelUnlocked(sceneName);
    }
}
