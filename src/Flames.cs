/*
 * Attaches a Flames resource instance at a fixed offset from this object and calls FireZip once,
 * on the first frame the level's carrot count is exactly 30.
 */
using UnityEngine;

public class Flames : MonoBehaviour 
{
	private GameObject flames_prefab;
	bool flamed = false;
	void Start () {
		
		flames_prefab = Instantiate(Resources.Load ("Flames"), transform.position + new Vector3(-0.1224414f, 0.231194f, 0), Quaternion.identity) as GameObject;
		flames_prefab.transform.parent = transform;
	}
	
	void Update () {
		
		if (LevelManager.Instance.Carrots == 30 && flamed == false)
		{
			FireZip();
			flamed = true;
		}
	}
	void FireZip()
	{
	}
}
