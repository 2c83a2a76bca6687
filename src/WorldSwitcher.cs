/*
 * Index 0 opens the front world, -1 rotates the carousel in this switcher's direction, other
 * values do nothing.
 */
using UnityEngine;

public class WorldSwitcher : MonoBehaviour
{
	public Direction direction;
	public WorldPickerGUI guiController;
	public int worldId;
    
	private void OnClick()
	{
		if (worldId == 0)
		{
			guiController.Go();
			return;
		}
		if (worldId == -1)
		{
			guiController.RotateWorlds(direction);
			return;
		}
	}
}
