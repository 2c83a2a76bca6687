/*
 * Keeps a pool of cloud objects and drifts the visible ones horizontally across this object's
 * collider bounds. Start builds the pool from the initial clouds, shows up to maxClouds of them
 * and pads the pool with random clones to twice maxClouds. Update moves each spawned cloud,
 * returns any that leave the bounds, and sometimes respawns a pooled one at the edge it will cross
 * from. _visibleClouds counts spawned clouds and caps spawning at maxClouds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Renders clouds using pooling, and makes them move.
/// </summary>
public class CloudMover : MonoBehaviour
{
    public GameObject[] initialClouds;
    public int maxClouds;
    public float minSpeed;
    public float maxSpeed;
    public bool parallax;
    
    private List<Cloud> _cachedClouds;
    private int _visibleClouds;
    private Transform _transform;
    private Collider _collider;
    private float _height;

    void Start()
    {
        if (initialClouds.Length == 0)
        {
            enabled = false;
            return;
        }
        
        _cachedClouds = new List<Cloud>();
        
        foreach (GameObject cloud in initialClouds)
        {
            Cloud c = new Cloud(cloud);
            
            _cachedClouds.Add(c);
            cloud.transform.parent = transform;
            
            if (_visibleClouds >= maxClouds)
            {
                continue;
            }
            
            c.Renderer.enabled = true;
            c.Spawned = true;
            
            // Integer Random.Range excludes its max, so this yields -1 or 0; turning 0 into 1
            // gives left or right with roughly equal odds.
            int direction = Random.Range(-1, 1);
            
            if (direction == 0)
            {
                direction++;
            }
            
            float speed = Random.Range(minSpeed, maxSpeed);
            
            c.Speed = Vector3.right * speed * direction;
            
            _visibleClouds++;
        }
        
        // Spare clones give SpawnCloud pool entries to pick from; they are parented and placed
        // only when spawned.
        while (_cachedClouds.Count < 2 * maxClouds)
        {
            Cloud c = new Cloud(Instantiate(_cachedClouds[Random.Range(0, _cachedClouds.Count)].GameObject) as GameObject);
            
            _cachedClouds.Add(c);
        }
        
        _transform = transform;
        _collider = collider;
        _height = _collider.bounds.size.y;

        // With parallax on, parenting to the main camera makes the whole cloud layer follow the
        // camera.
        if (!parallax) return;
        
        _transform.parent = Camera.mainCamera.transform;
    }
    
    void Update()
    {
        UpdateClouds();
        
        if (_visibleClouds >= maxClouds)
        {
            return;
        }
        
        // About a 10% chance per frame of spawning while below the cap.
        if (Random.Range(0f, 10f) > 1f)
        {
            return;
        }
        
        SpawnCloud();
    }
    
    private void UpdateClouds()
    {
        foreach (Cloud cloud in _cachedClouds)
        {
            if (!cloud.Spawned) continue;
            
            cloud.Transform.position += cloud.Speed * Time.deltaTime;
            
            float extent = cloud.Sprite.GetBounds().extents.x;
            
            // A cloud stays while its horizontal span overlaps the collider's; once wholly past
            // either side it goes back to the pool.
            if (_collider.bounds.min.x < cloud.Transform.position.x + extent &&
                _collider.bounds.max.x > cloud.Transform.position.x - extent)
            {
                continue;
            }
            
            RemoveCloud(cloud);
        }
    }
    
    private void SpawnCloud()
    {
        Cloud cloud = null;
        
        // Retries random indices until an unspawned cloud turns up; Update calls this only while
        // fewer than maxClouds are visible and the pool holds at least 2 * maxClouds, so one
        // exists.
        while (cloud == null)
        {
            int cloudIndex = Random.Range(0, _cachedClouds.Count);
            
            if (!_cachedClouds[cloudIndex].Spawned)
            {
                cloud = _cachedClouds[cloudIndex];
            }
        }
        
        cloud.Renderer.enabled = true;
        cloud.Spawned = true;
        cloud.GameObject.transform.parent = _transform;
        
        int direction = Random.Range(-1, 1);
        
        if (direction == 0)
        {
            direction++;
        }
        
        float speed = Random.Range(minSpeed, maxSpeed);
        
        cloud.Speed = Vector3.right * speed * direction;
        
        // Height is measured around world y 0, not around the collider's centre.
        float posY = Random.Range(-_height / 2f, _height / 2f);
        
        // The cloud starts just outside the edge it moves away from: with bounds min.x -10 and
        // extent 2, a right-moving cloud sits at -12, its right edge touching -10.
        float posX = direction > 0 ? _collider.bounds.min.x : _collider.bounds.max.x;
        posX += direction > 0 ? -cloud.Sprite.GetBounds().extents.x : cloud.Sprite.GetBounds().extents.x;
        
        cloud.Transform.position = new Vector3(posX, posY, _transform.position.z + Random.Range(-1f, 1f));
        
        _visibleClouds++;
    }
    
    private void RemoveCloud(Cloud c)
    {
        c.Renderer.enabled = false;
        c.Spawned = false;
        
        _visibleClouds--;
    }
}
