using UnityEngine;

public class MuteButton : MonoBehaviour 
{
	void OnClick () 
	{
        // Toggles between 0 and 1: |0 - 1| = 1 and |1 - 1| = 0.
        NGUITools.soundVolume = Mathf.Abs(NGUITools.soundVolume - 1f);
	}
}
