// Stand-in for the Unity engine (UnityEngine), which can't run here: its objects, components and
// transforms, only with the members the game's scripts call, plus a few for the host (example/).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>A copy of a component on a new GameObject under the same parent.</summary>
		public static T Instantiate<T> (T original) where T : Object {
			// Unity copies the whole GameObject with all its components and children and, given no
			// parent, puts the copy at the scene root. This stub copies only this one component,
			// shallowly, onto a new object under the original's parent.
			var component = (Component)(Object)original;
			var copy = (Component)component.MemberwiseClone ();
			copy.gameObject = new GameObject (component.gameObject.name + "(Clone)");
			copy.gameObject.transform.SetParent (component.transform.parent);
			copy.gameObject.components.Add (copy);
			return (T)(Object)copy;
		}

		/// <summary>Removes a GameObject from the scene.</summary>
		public static void Destroy (Object obj) {
			// Unity also destroys a component passed on its own, and does so only after the
			// current frame's update. Here only a GameObject is accepted, and it leaves the scene
			// at once.
			var g = (GameObject)obj;
			g.SetActive (false);
			g.transform.SetParent (null);
			Engine.objects.Remove (g);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		/// <summary>host</summary>
		public List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>host: a new active object in the current scene.</summary>
		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.Activate (this, !was);
		}

		public T GetComponent<T> () {
			foreach (var component in components)
				if (component is T found)
					return found;
			return default (T);
		}

		/// <summary>host: adds a component; a RectTransform takes the place of the Transform.</summary>
		public T AddComponent<T> () where T : Component, new() {
			var component = new T ();
			component.gameObject = this;
			var old = transform;
			if (component is Transform replacement) {
				transform = replacement;
				if (old != null) {
					components.Remove (old);
					replacement.TakePlaceOf (old);
				}
			}
			components.Add (component);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started, enabledNow;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
		}

		public void Invoke (string methodName, float time) {
			StartCoroutine (InvokeLater (methodName, time));
		}

		IEnumerator InvokeLater (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Quaternion localRotation;

		public Transform parent { get; private set; }

		public Vector3 position {
			// Unity also applies the parents' rotation and scale. This stub only adds the parent's
			// position.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		internal void TakePlaceOf (Transform old) {
			parent = old.parent;
			localPosition = old.localPosition;
			if (parent != null)
				parent.children [parent.children.IndexOf (old)] = this;
		}

		/// <summary>Keeps the world position.</summary>
		public void SetParent (Transform newParent) {
			var world = position;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (parent != null)
				parent.children.Add (this);
			position = world;
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin, anchorMax, pivot;
		public Rect rect;

		/// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
		public void GetWorldCorners (Vector3[] corners) {
			float left = position.x - pivot.x * rect.width, bottom = position.y - pivot.y * rect.height;
			corners [0] = new Vector3 (left, bottom, 0);
			corners [1] = new Vector3 (left, bottom + rect.height, 0);
			corners [2] = new Vector3 (left + rect.width, bottom + rect.height, 0);
			corners [3] = new Vector3 (left + rect.width, bottom, 0);
		}
	}

	/// <summary>An orthographic camera looking at the x-y plane.</summary>
	public class Camera : Component {
		public float orthographicSize = 5, aspect = 1;

		public Vector3 WorldToViewportPoint (Vector3 point) {
			var center = transform.position;
			return new Vector3 ((point.x - center.x) / (2 * orthographicSize * aspect) + 0.5f,
				(point.y - center.y) / (2 * orthographicSize) + 0.5f, point.z - center.z);
		}
	}
}
