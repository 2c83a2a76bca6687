using UnityEngine;

/// <summary>
/// One pooled cloud of CloudMover; a new one starts hidden and not spawned.
/// </summary>
public class Cloud
{
    public GameObject GameObject { get; private set; }
    public Transform Transform { get; private set; }
    public Renderer Renderer { get; private set; }
    public tk2dSprite Sprite { get; private set; }
    public bool Spawned;
    public Vector3 Speed;

    public Cloud(GameObject gameObject)
    {
        GameObject = gameObject;
        Transform = gameObject.transform;
        Renderer = gameObject.GetComponent<Renderer>();
        Sprite = gameObject.GetComponent<tk2dSprite>();
        Renderer.enabled = false;
    }
}
