/*
 * Runs a carousel of worlds in which the world at list index 0 sits at the first spawn point and
 * is the one Go opens. Start greys worlds whose required level is locked, records spawn points in
 * list order and numbers the tiles. RotateWorlds starts a move, Update slides every tile to a
 * neighbouring spawn point, and FinishRotation rotates the list to match and renumbers the tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldPickerGUI : MonoBehaviour
{
	public LoadSceneOnClick sceneLoader;
    public List<World> worlds;
    public float speed;
    
    private Direction _rotationDirection;
    private List<Transform> _spawnPoints;
    private float _progress;
    
    private void Start()
    {
        _progress = 0;
        _spawnPoints = new List<Transform>();
        int count = 0;
        foreach (World world in worlds)
        {
            if (!Prefs.IsLevelUnlocked(world.requiredLevel))
            {
                world.tile.GetComponent<UIWidget>().color = Color.gray;
                world.enabled = false;
            }
            else
            {
                world.enabled = true;
            }
            _spawnPoints.Add(world.spawnPoint);
            world.tile.worldId = count;
            count++;
        }
    }

    public void Go()
    {
        // Ignored while the front world is locked or a rotation runs; the chosen scene is saved in
        // Prefs.LevelPicker for LoadStageSelect.
        if (!worlds[0].enabled || _rotationDirection != Direction.None) return;
        Prefs.LevelPicker = worlds[0].levelPickerScene;
        sceneLoader.scene = worlds[0].levelPickerScene;
        sceneLoader.OnClick();
    }

    public void RotateWorlds(Direction direction)
    {
        if (_rotationDirection != Direction.None) return;
        _rotationDirection = direction;
    }

    private void Update()
    {
        if (_rotationDirection == Direction.None) return;
        bool finished = false;
        for (int i = 0, c = worlds.Count; i < c; i++)
        {
            Transform tileTransform = worlds[i].tile.gameObject.transform;
            Transform targetPosition;
            if (_rotationDirection == Direction.Right)
            {
                // Right sends each tile to the next spawn point, wrapping the last to spawn 0; any
                // other direction sends it to the previous one.
                targetPosition = _spawnPoints[(i + 1) % c];
            }
            else
            {
                targetPosition = _spawnPoints[i - 1 < 0 ? c - 1 : i - 1];
            }
            // Each frame closes the fraction _progress of the remaining distance; _progress grows
            // afterwards, so the first frame does not move.
            tileTransform.position = new Vector3(Mathf.Lerp(tileTransform.position.x, targetPosition.position.x, _progress),
                                  Mathf.Lerp(tileTransform.position.y, targetPosition.position.y, _progress),
                                  Mathf.Lerp(tileTransform.position.z, targetPosition.position.z, _progress));
            if (_progress >= 1f)
            {
                tileTransform.position = targetPosition.position;
                finished = true;
            }
        }
        _progress += Time.smoothDeltaTime * speed;
        if (finished)
        {
            FinishRotation();
        }
    }

    private void FinishRotation()
    {
        // Rotating the list keeps index i paired with spawn point i: right turns [A, B, C] into
        // [C, A, B], left into [B, C, A].
        if (_rotationDirection == Direction.Right)
        {
            World last = worlds[worlds.Count - 1];
            worlds.Remove(last);
            worlds.Insert(0, last);
        }
        else
        {
            World first = worlds[0];
            worlds.Remove(first);
            worlds.Add(first);
        }
        int count = 0;
        foreach (World world in worlds)
        {
            world.tile.worldId = count;
            count++;
        }
        // A locked front world leaves the direction set, so Update rotates again and skips past
        // it.
        if (worlds[0].enabled) _rotationDirection = Direction.None;
        _progress = 0;
    }
}
