/*
 * Active mirrors whether NGUI currently reports this object as pressed.
 */
using UnityEngine;


public class ClickIndicator : MonoBehaviour
{
    public bool Active { get; private set; }

    private void OnPress(bool isDown)
    {
        Active = isDown;
    }
}
