using System;
using UnityEngine;

/// <summary>
/// One world of the carousel: its tile, where the tile stands, and the level that opens it.
/// </summary>
[Serializable]
public class World
{
    public WorldSwitcher tile;
    public Transform spawnPoint;
    public string requiredLevel;
    public string levelPickerScene;
    public bool enabled;
}
