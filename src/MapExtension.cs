/*
 * Switches a mini map between two preset layouts and labels it with the current mode and level.
 * ToggleMap applies the preset opposite to isZoomed, meaning height, camera position, render
 * position, anchors and pivot. It then flips the flag so the flag describes the layout now shown.
 * While zoomed, FixedUpdate keeps recentering the map camera on the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapExtension : MonoBehaviour
{
	public Transform mapCamera;
	public RectTransform mapCanvasObject;
	public bl_MiniMap mapHandlerScript;
	public Transform playerPosition;
	public Vector2 minAnchorPointsForUnZoomedMap;
	public Vector2 maxAnchorPointsForUnZoomedMap;
	public Vector2 pivotPointsForUnZoomedMap;
	public Vector3 mapCamPositionForUnZoomedMap;
	public Vector3 renderPositionForUnZoomedMap;
	public float heightOfUnzoomedMap;
	public Vector2 minAnchorPointsForZoomedMap;
	public Vector2 maxAnchorPointsForZoomedMap;
	public Vector2 pivotPointsForZoomedMap;
	public Vector3 mapCamPositionForZoomedMap;
	public Vector3 renderPositionForZoomedMap;
	public float heightOfzoomedMap;
	public bool isZoomed;

	void Start ()
	{
		if (GameConstants.modeType == 0) {
			// Levels are zero-based, so currentLevel 0 is shown as Level 1.
			mapHandlerScript.LevelName = "Facile Mode - Level " + (GameConstants.currentLevel + 1).ToString ();
		} else {
			mapHandlerScript.LevelName = "Hell Mode - Level " + (GameConstants.currentLevel + 1).ToString ();
		}
	}

	public void ToggleMap ()
	{
		mapHandlerScript.ToggleSize ();
		// A true flag means the zoomed layout is showing, so this branch restores the unzoomed
		// preset.
		if (isZoomed) {
			mapHandlerScript.height = heightOfUnzoomedMap;
			mapCamera.localPosition = mapCamPositionForUnZoomedMap;
			mapCanvasObject.transform.position = renderPositionForUnZoomedMap;
			mapCanvasObject.anchorMin = minAnchorPointsForUnZoomedMap;
			mapCanvasObject.anchorMax = maxAnchorPointsForUnZoomedMap;
			mapCanvasObject.pivot = pivotPointsForUnZoomedMap;
		} else {
			mapHandlerScript.height = heightOfzoomedMap;
			mapCamera.localPosition = mapCamPositionForZoomedMap;
			mapCanvasObject.transform.position = renderPositionForZoomedMap;
			mapCanvasObject.anchorMin = minAnchorPointsForZoomedMap;
			mapCanvasObject.anchorMax = maxAnchorPointsForZoomedMap;
			mapCanvasObject.pivot = pivotPointsForZoomedMap;
		}
		isZoomed = !isZoomed;
	}

	void FixedUpdate ()
	{
		if (isZoomed) {
			// Maps world X and Z onto the camera's local X and Y, negated. For example, a player
			// at (10, 0, -4) puts the camera at (-10, 4, 0). Runs at the physics step rate rather
			// than per frame.
			mapCamera.localPosition = new Vector3 (playerPosition.position.x * -1, playerPosition.position.z * -1, 0);
		}
	}
}
