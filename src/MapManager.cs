using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
	public GameObject mapCanvas;

	public class Map
	{
		public Image mapIcon { get; set; }

		public GameObject Owner { get; set; }
	}

	/// <summary>
	/// Static, so registrations outlive this component and persist across scene loads unless
	/// removed.
	/// </summary>
	public static List<Map> mapObjs = new List<Map> ();

	[HideInInspector]
	public GameObject[] mapObjects;

	[HideInInspector]
	public Camera mapCamera;

	[HideInInspector]
	public Transform playerPos;

	public float maxDistanceToShowTarget = 200f;

	void Awake ()
	{
		mapCamera = GameObject.FindGameObjectWithTag ("MapCamera").GetComponent<Camera> ();
		playerPos = GameObject.FindGameObjectWithTag ("PlayerIcon").GetComponent<Transform> ();
	}

	/// <summary>
	/// Add the specified object as a map target
	/// </summary>
	/// <param name="o"></param>
	public static void RegisterMapObject (GameObject o, Image i)
	{
		// Each registration makes its own copy of the icon prefab, so removing it destroys only
		// that copy.
		Image mapIcon = Instantiate (i);
		mapObjs.Add (new Map () { Owner = o, mapIcon = mapIcon });
	}

	/// <summary>
	/// Remove the specified object from being a map target
	/// </summary>
	/// <param name="o"></param>
	public static void RemoveMapObject (GameObject o)
	{
		var newList = new List<Map> ();

		for (int i = 0; i < mapObjs.Count; i++) {
			// Every entry with this owner is removed, duplicates included; an owner that was never
			// registered leaves the list unchanged.
			if (mapObjs [i].Owner == o) {
				Destroy (mapObjs [i].mapIcon.gameObject);
			} else {
				newList.Add (mapObjs [i]);
			}
		}
		// Rebuilds the list in place, so code holding a reference to mapObjs sees the new
		// contents.
		mapObjs.RemoveRange (0, mapObjs.Count);
		mapObjs.AddRange (newList);
	}

	void Update ()
	{
		foreach (Map om in mapObjs) {

			// Lets get a screen space position from our map camera
			var screenPos = mapCamera.WorldToViewportPoint (om.Owner.transform.position);

			// Set the parent of our object
			om.mapIcon.transform.SetParent (transform);

			// We need to clamp within the ortho bounds of the map camera 
			// That way our object doesn't scoot off the map
			var ct = mapCanvas.GetComponent<RectTransform> ();
			var v = new Vector3[4];
			ct.GetWorldCorners (v);

			// Turns the 0–1 viewport position into canvas world space and clamps it between the
			// bottom-left and top-right corners, so icons stay on the map edge.
			screenPos.x = Mathf.Clamp (screenPos.x * ct.rect.width + v [0].x, v [0].x, v [2].x);
			screenPos.y = Mathf.Clamp (screenPos.y * ct.rect.height + v [0].y, v [0].y, v [1].y);
			screenPos.z = 0;

			// Assign the position of our map icon to the calculated spot
			om.mapIcon.transform.position = screenPos;
		}
	}
}
