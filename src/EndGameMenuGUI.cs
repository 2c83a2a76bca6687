/*
 * Drives the end-of-game menu: Awake doubles the attached animation's speed, hides the win, lose
 * and shared menus and subscribes to LevelManager's game-end event; on that event the listed
 * objects are deactivated and the animation plays. ShowContent moves the shared menu under the win
 * or lose menu, chosen by LevelManager.Instance.Won, and activates that menu.
 */
using UnityEngine;

public class EndGameMenuGUI : MonoBehaviour
{
	public GameObject winMenu;
    public GameObject loseMenu;
    public GameObject generalMenu;
    public GameObject[] disableOnEndGame;
	
    private Animation _animation;
    
    void Awake() 
	{
		if (_animation == null)
        {
            _animation = animation;
        }
        
        _animation[_animation.clip.name].speed = 2f;
        
        LevelManager.Instance.OnGameEnded += OnGameEnded;
        
        winMenu.SetActiveRecursively(false);
        loseMenu.SetActiveRecursively(false);
        generalMenu.SetActiveRecursively(false);
	}
    
    private void ShowContent()
    {
        if (LevelManager.Instance.Won) {
            generalMenu.transform.parent = winMenu.transform;
            winMenu.SetActiveRecursively(true);
        }
        else {
            generalMenu.transform.parent = loseMenu.transform;
            loseMenu.SetActiveRecursively(true);
        }
    }
    
    private void OnGameEnded()
    {
        foreach (GameObject g in disableOnEndGame)
        {
            g.SetActiveRecursively(false);
        }
        _animation.Play();
    }
}
