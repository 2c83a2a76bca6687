/*
 * On its first click, deactivates the listed objects, fades the hide sprite's alpha down frame by
 * frame, then destroys the parent of the sprite's object.
 */
using UnityEngine;
using System.Collections;

public class Hide : MonoBehaviour
{
    public GameObject[] disable;
    public UISprite hide;

    private bool _hiding;

    private void OnClick()
    {
        if (_hiding) return;
        StartCoroutine(HideCoroutine());
        _hiding = true;
    }
    
    public IEnumerator HideCoroutine()
    {
        foreach (GameObject g in disable)
            g.SetActive(false);
        // Starting at 1.2 makes the loop run for about 1.2 seconds of smoothed frame time.
        float opacity = 1.2f;
        while (opacity > 0f)
        {
            hide.color = new Color(hide.color.r, hide.color.g, hide.color.b, opacity);
            yield return null;
            opacity -= Time.smoothDeltaTime;
        }
        Destroy(hide.gameObject.transform.parent.gameObject);
    }
}
