/// <summary>
/// Same names and values as UITweener.Method, which it is cast to.
/// </summary>
public enum Ease
{
    Linear,
    EaseIn,
    EaseOut,
    EaseInOut,
    BounceIn,
    BounceOut
}
