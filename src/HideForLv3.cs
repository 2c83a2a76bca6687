/*
 * Runs a configurable dismissal on click. DelayedHide and DelayedScale are Serializable so arrays
 * of them can be set on the component, each entry naming one target with its own delay. A click
 * deactivates the listed objects, starts one coroutine per entry and destroys this object's parent
 * after destroyDelay; _activated keeps later clicks from starting it again.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DelayedHide
{
    public float delay;
    public GameObject target;
    public float fadeDuration;
}

[Serializable]
public class DelayedScale
{
    public float delay;
    public GameObject target;
    public float tweenDuration;
    public Vector3 scale;
    public Ease tweenMethod;
}

public class HideForLv3 : MonoBehaviour
{
    public GameObject[] disable;
    public DelayedHide[] hide;
    public DelayedScale[] scale;
    public float destroyDelay;

    private bool _activated;

    private void OnClick()
    {
        if (_activated) return;
        foreach (GameObject g in disable)
            g.SetActive(false);
        foreach (DelayedHide d in hide)
            StartCoroutine(HideCircleCoroutine(d));
        foreach (DelayedScale d in scale)
            StartCoroutine(TweenCoroutine(d));
        StartCoroutine(DestroyCoroutine());
        _activated = true;
    }

    /// <summary>
    /// Static, yet it runs on this component through the caller's StartCoroutine; after the entry's
    /// delay it fades the target to transparent white.
    /// </summary>
    public static IEnumerator HideCircleCoroutine(DelayedHide delayedHide)
    {
        yield return new WaitForSeconds(delayedHide.delay);
        TweenColor.Begin(delayedHide.target, delayedHide.fadeDuration, new Color(1f, 1f, 1f, 0f));
    }

    public static IEnumerator TweenCoroutine(DelayedScale delayedScale)
    {
        yield return new WaitForSeconds(delayedScale.delay);
        // The end scale is the target's local scale at that moment multiplied component-wise by
        // the entry's scale.
        TweenScale tweener = TweenScale.Begin(delayedScale.target, delayedScale.tweenDuration, Vector3.Scale(delayedScale.target.transform.localScale, delayedScale.scale));
        tweener.method = (UITweener.Method)delayedScale.tweenMethod;
    }

    public IEnumerator DestroyCoroutine()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject.transform.parent.gameObject);
    }
}
