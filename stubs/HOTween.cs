// Stand-in for HOTween (outside code): the game's tweens live in scene data that isn't written
// here, so Play records the ids it is asked to play, for the host to show.
using System.Collections.Generic;

namespace Holoville.HOTween;

public static class HOTween
{
    // Host side: the ids given to Play, in order.
    public static readonly List<object> played = new List<object>();

    public static void Play(object id)
    {
        played.Add(id);
    }
}
