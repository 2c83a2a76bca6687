// Stand-in for NGUI (outside code): widgets keep their colour and text, and the two tweens the
// game uses really move a widget's colour and a transform's scale over the frames. Nothing is drawn;
// taps come from the host as OnClick and OnPress messages.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UISprite : UIWidget
{
    // Nothing is drawn here, so there are no UVs to refresh.
    public void UpdateUVs(bool force) { }
}

public class UILabel : UIWidget
{
    public string text;
}

public static class NGUITools
{
    public static float soundVolume = 1f;
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public Method method;
    float _duration;
    float _time;

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween._duration = duration;
        tween._time = 0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        _time += Time.deltaTime;
        float t = _duration > 0f ? Math.Min(_time / _duration, 1f) : 1f;
        Sample(Ease(t));
        if (t >= 1f) enabled = false;
    }

    float Ease(float t)
    {
        switch (method)
        {
            case Method.EaseIn: return t * t;
            case Method.EaseOut: return t * (2f - t);
            case Method.EaseInOut: return t * t * (3f - 2f * t);
            case Method.BounceIn: return 1f - Bounce(1f - t);
            case Method.BounceOut: return Bounce(t);
            default: return t;
        }
    }

    // Reaches 1 in shrinking hops.
    static float Bounce(float t)
    {
        return 1f - Math.Abs((float)Math.Cos(t * Math.PI * 3)) * (1f - t) * (1f - t);
    }

    protected abstract void Sample(float factor);
}

public class TweenColor : UITweener
{
    Color _from, _to;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        tween._from = go.GetComponent<UIWidget>().color;
        tween._to = color;
        return tween;
    }

    protected override void Sample(float f)
    {
        GetComponent<UIWidget>().color = new Color(Mathf.Lerp(_from.r, _to.r, f), Mathf.Lerp(_from.g, _to.g, f),
                                                   Mathf.Lerp(_from.b, _to.b, f), Mathf.Lerp(_from.a, _to.a, f));
    }
}

public class TweenScale : UITweener
{
    Vector3 _from, _to;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween._from = go.transform.localScale;
        tween._to = scale;
        return tween;
    }

    protected override void Sample(float f)
    {
        transform.localScale = _from + (_to - _from) * f;
    }
}
