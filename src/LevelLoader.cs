/*
 * Builds the level-select grid and keeps it centred on screen. Start either uses a hand-placed
 * list of tiles or instantiates one LevelTile per index from firstLevelIndex to lastLevelIndex,
 * naming each scene levelsText plus the index and tinting the current level's tile. Update watches
 * the screen size and re-runs the layout whenever it changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	
    public List<LevelTile> manualLevels;
	public string levelsText;
    public int firstLevelIndex;
    public int lastLevelIndex;
    public Vector2 padding;
	public LevelTile levelTile;
	
    private List<LevelTile> _levels;
    private Vector2 _screenSize;
    private float _alpha;
	
    void Start () {
		
        _alpha = 0;
		LoadSceneOnClick loader = GetComponent<LoadSceneOnClick>();
		
        if (manualLevels != null && manualLevels.Count > 0)
        {
            _levels = manualLevels;
        }
        else
        {
            _levels = new List<LevelTile>();
            for (int i = firstLevelIndex; i <= lastLevelIndex; i++)
            {
                LevelTile level = Instantiate(levelTile) as LevelTile;
                level.transform.parent = transform;
                level.levelText = levelsText;
                level.transform.localScale = Vector3.one;
                level.labelText = i.ToString();
                level.sceneName = levelsText + i;
                if (level.sceneName == Prefs.CurrentLevel){
					
					level.background.color = new Color (255/255F, 169/255F, 169/255F, 1.0f);
					level.background.UpdateUVs(true);
				}	
                level.sceneLoader = loader;
                _levels.Add(level);
            }
        }
		
        // Set even when manual tiles are used; NextLevelButton compares level IDs against it.
        Prefs.LastLevel = lastLevelIndex;
        _screenSize = new Vector2(Screen.width, Screen.height);
        OnResolutionChanged();
    }
	
    void Update () {
		
        if (_screenSize.x != Screen.width || _screenSize.y != Screen.height)
        {
            _screenSize = new Vector2(Screen.width, Screen.height);
            OnResolutionChanged();
        }
    }
	
    void OnResolutionChanged()
    {
		
        int levelsPerRow = (int)(_screenSize.x / padding.x);
        int levels = _levels.Count;
		
        if (levelsPerRow > levels)
        {
            levelsPerRow = levels;
        }
        
        // Offsets centre the grid: width 800, height 600, padding (150, 150) and 12 levels give 5
        // per row and 3 rows, so move is (25, -75), and tile 7 lands in column 2, row 1 at (325,
        // -225).
        Vector2 move = new Vector2(_screenSize.x - padding.x * levelsPerRow, -(_screenSize.y - padding.y * Mathf.CeilToInt((float)levels/levelsPerRow))) / 2;
		
        for (int i = 0; i < levels; i++)
        {
            _levels[i].transform.localPosition = new Vector3(move.x + padding.x * (i % levelsPerRow), move.y - padding.y * (i / levelsPerRow), 0);
        }
    }
}
