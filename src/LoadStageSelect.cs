/*
 * Loads the level picker scene last chosen on the world picker when clicked.
 */
using UnityEngine;

public class LoadStageSelect : MonoBehaviour 
{
	public LoadSceneOnClick sceneLoader;
	
	void OnClick () 
	{		
        sceneLoader.scene = Prefs.LevelPicker;
        sceneLoader.OnClick();
	}
}
