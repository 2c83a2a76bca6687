/*
 * Reveals the main menu four seconds after start, or earlier on click, by disabling this collider
 * and playing the HOTween tweens with id ShowMenu.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MainMenuGUI : MonoBehaviour {
	
	private bool _menuVisible = false;
	
	void Start () 
	{
        StartCoroutine(ShowMenuCoroutine());
	}
	
	void OnClick () 
	{
        ShowMenu();
	}
    
    private IEnumerator ShowMenuCoroutine()
    {
        yield return new WaitForSeconds(4);
        ShowMenu();
    }
    
    private void ShowMenu()
    {
        collider.enabled = false;
        HOTween.Play ("ShowMenu");
	}
}
