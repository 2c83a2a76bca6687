/*
 * Shows an advert overlay after every third level: Awake hides the overlay objects and may hook
 * LevelManager's game-end event, and Show then activates them and fades the show sprite in.
 */
using System.Collections;
using UnityEngine;

public class AdvertScreen : MonoBehaviour 
{
    public UISprite show;
    public GameObject[] enable;

	void Awake () 
    {
        foreach (GameObject g in enable)
            g.SetActive(false);
        if (Prefs.CurrentLevel == Prefs.LastAdvertisedLevel)
            return;
        // Level IDs divisible by 3 qualify, so ID 6 shows the advert and ID 7 does not; recording
        // the level first means the level last advertised is skipped when played again.
        if (Prefs.GetLevelID(Prefs.CurrentLevel) % 3 != 0)
            return;
        Prefs.LastAdvertisedLevel = Prefs.CurrentLevel;
        LevelManager.Instance.OnGameEnded += () => StartCoroutine(Show());
	}
    private IEnumerator Show()
    {
        float opacity = 0f;
        foreach (GameObject g in enable)
            g.SetActive(true);
        while (opacity < 1f)
        {
            show.color = new Color(show.color.r, show.color.g, show.color.b, opacity);
            yield return null;
            // Alpha rises by the smoothed frame time after each frame, so the fade lasts about one
            // second.
            opacity += Time.smoothDeltaTime;
        }
    }
    

}
