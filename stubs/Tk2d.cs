// Stand-in for 2D Toolkit's sprites (outside code): bounds from a size the scene sets, and clips
// that play for clipTime seconds and then call the completion delegate. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    // Host side: the sprite's size.
    public Vector3 size;

    public Bounds GetBounds()
    {
        return new Bounds(new Vector3(), size);
    }
}

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    public AnimationCompleteDelegate animationCompleteDelegate;
    // Host side: how long a clip of this sprite plays.
    public float clipTime;
    string _clip;
    float _time;

    public void Play(string clipName)
    {
        _clip = clipName;
        _time = 0f;
    }

    // Host side: whether that clip is playing.
    public bool IsPlaying(string clipName)
    {
        return _clip == clipName;
    }

    void Update()
    {
        if (_clip == null) return;
        _time += Time.deltaTime;
        if (_time < clipTime) return;
        _clip = null;
        if (animationCompleteDelegate != null) animationCompleteDelegate(this, 0);
    }
}
