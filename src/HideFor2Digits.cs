/*
 * Plays a one-shot dismissal on click: it fades the fade object to transparent white, deactivates
 * the listed objects and runs three timed coroutines side by side. One fades the circle after a
 * delay, one scales both tween targets and then fades them, and one destroys the fade object's
 * parent after destroyDelay. _activated stops later clicks from restarting the sequence.
 */
using UnityEngine;
using System.Collections;

public class HideFor2Digits : MonoBehaviour
{
    public GameObject[] disable;
    public GameObject fade;
    public float fadeDuration;
    public GameObject tween;
    public GameObject tween2;
    public float tweenDuration;
    public Vector3 tweenScale;
    public Ease tweenMethod;
    public float tweenFadeDuration;
    public GameObject circle;
    public float circleFadeDelay;
    public float circleFadeDuration;
    public float destroyDelay;
    
    private bool _activated;

    private void OnClick()
    {
        if (_activated) return;
        TweenColor.Begin(fade.gameObject, fadeDuration, new Color(1f, 1f, 1f, 0f));
        foreach (GameObject g in disable)
        {
            g.SetActive(false);
        }
        StartCoroutine(HideCircleCoroutine());
        StartCoroutine(TweenCoroutine());
        StartCoroutine(DestroyCoroutine());
        _activated = true;
    }

    public IEnumerator HideCircleCoroutine()
    {
        yield return new WaitForSeconds(circleFadeDelay);
        TweenColor.Begin(circle, circleFadeDuration, new Color(1f, 1f, 1f, 0f));
    }

    public IEnumerator TweenCoroutine()
    {
        // Each target scales to its own scale times tweenScale.
        TweenScale tweener = TweenScale.Begin(tween, tweenDuration, Vector3.Scale(tween.transform.localScale, tweenScale));
        // tween2 gets 0.4 seconds less, so it finishes first; a local scale of (2, 2, 1) with
        // tweenScale (1.5, 1.5, 1) ends at (3, 3, 1).
        TweenScale tweener2 = TweenScale.Begin(tween2, tweenDuration - 0.4f, Vector3.Scale(tween2.transform.localScale, tweenScale));
        // The enum cast goes by underlying value, so Ease members must line up with
        // UITweener.Method.
        tweener.method = (UITweener.Method)tweenMethod;
        tweener2.method = (UITweener.Method) tweenMethod;
        yield return new WaitForSeconds(tweenDuration);
        TweenColor.Begin(tween, tweenFadeDuration, new Color(1f, 1f, 1f, 0f));
        TweenColor.Begin(tween2, tweenFadeDuration, new Color(1f, 1f, 1f, 0f));
    }

    public IEnumerator DestroyCoroutine()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(fade.gameObject.transform.parent.gameObject);
    }
}
