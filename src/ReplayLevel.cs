/*
 * Reloads the current level's scene through the shared scene loader when clicked.
 */
using UnityEngine;

public class ReplayLevel : MonoBehaviour {


	
	public LoadSceneOnClick sceneLoader;
    
    void OnClick () 
	{
        sceneLoader.scene = Prefs.CurrentLevel;
        sceneLoader.OnClick();
	}
}
