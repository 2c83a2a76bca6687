/*
 * On OnClick, queues the named scene, which loads at the frame's end.
 */
using UnityEngine;

public class LoadSceneOnClick : MonoBehaviour
{
    public string scene;

    public void OnClick()
    {
        Application.LoadLevel(scene);
    }
}
