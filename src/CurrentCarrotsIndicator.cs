/*
 * Copies the saved carrot total into the label every frame, so purchases show at once.
 */
using UnityEngine;

public class CurrentCarrotsIndicator : MonoBehaviour
{
    public UILabel label;

    private void Update()
    {
        label.text = Prefs.Carrots.ToString();
    }
}
