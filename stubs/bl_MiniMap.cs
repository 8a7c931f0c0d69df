// Stand-in for the minimap control (bl_MiniMap), a bought UI package: it only keeps the level name,
// the height of its view and whether it is in its enlarged size.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public string LevelName;
	public float height;
	public bool enlarged;

	public void ToggleSize () {
		enlarged = !enlarged;
	}
}
