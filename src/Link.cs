/*
 * Opens the configured URL with Application.OpenURL when clicked.
 */
using UnityEngine;

public class Link : MonoBehaviour 
{
    public string linkLocation;

    void OnClick()
    {
        Application.OpenURL(linkLocation);
    }
}
