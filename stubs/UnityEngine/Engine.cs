// Stand-in for the Unity engine's player loop: the lifecycle calls (Awake, OnEnable, Start, Update,
// FixedUpdate, OnDisable) found by reflection, coroutines on scaled time and scene loading. The host
// (example/) registers the scene builder and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 0.02f;

		/// <summary>Every object of the current scene, in creation order.</summary>
		public static List<GameObject> objects = new List<GameObject> ();

		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool building;
		internal static string pendingScene;

		class Routine {
			public Component owner;
			public IEnumerator body;
			public float wait, waited;
		}

		public static void RegisterScene (string name, Action builder) {
			scenes [name] = builder;
		}

		/// <summary>Disables and drops the current scene, builds the named one and enables its active objects.</summary>
		public static void LoadScene (string name) {
			pendingScene = null;
			foreach (var g in objects.ToArray ())
				foreach (var component in g.components.ToArray ())
					if (component.enabledNow) {
						component.enabledNow = false;
						Call (component, "OnDisable");
					}
			objects.Clear ();
			routines.Clear ();
			building = true;
			scenes [name] ();
			building = false;
			foreach (var g in objects.ToArray ())
				if (g.transform.parent == null && g.activeSelf)
					Activate (g, true);
		}

		/// <summary>Runs the lifecycle of an object and its active children turning active or inactive.</summary>
		internal static void Activate (GameObject g, bool active) {
			if (building)
				return;
			foreach (var component in g.components.ToArray ()) {
				if (g.activeInHierarchy != active)
					return;
				if (component.enabledNow == active)
					continue;
				component.enabledNow = active;
				if (active && !component.awoken) {
					component.awoken = true;
					Call (component, "Awake");
				}
				if (!active)
					routines.RemoveAll (r => r.owner == component);
				Call (component, active ? "OnEnable" : "OnDisable");
			}
			foreach (var child in g.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Activate (child.gameObject, active);
		}

		/// <summary>Runs frames of FrameTime seconds for that long.</summary>
		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
				Frame ();
		}

		static void Frame () {
			if (pendingScene != null)
				LoadScene (pendingScene);
			Time.deltaTime = FrameTime * Time.timeScale;
			var due = routines.ToArray ();
			var live = new List<Component> ();
			foreach (var g in objects)
				live.AddRange (g.components);
			live.RemoveAll (c => !c.enabledNow);
			foreach (var component in live)
				if (component.enabledNow && !component.started) {
					component.started = true;
					Call (component, "Start");
				}
			foreach (var name in new[] { "Update", "FixedUpdate" })
				foreach (var component in live)
					if (component.enabledNow)
						Call (component, name);
			foreach (var routine in due) {
				routine.waited += Time.deltaTime;
				if (routine.waited >= routine.wait && routines.Contains (routine))
					Step (routine);
			}
			Input.held.Clear ();
			if (pendingScene != null)
				LoadScene (pendingScene);
		}

		internal static void StartCoroutine (Component owner, IEnumerator body) {
			var routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Step (routine);
		}

		/// <summary>Runs a coroutine to its next yield: a WaitForSeconds, or null for one frame.</summary>
		static void Step (Routine routine) {
			try {
				if (!routine.body.MoveNext ()) {
					routines.Remove (routine);
					return;
				}
			} catch {
				routines.Remove (routine);
				throw;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			routine.waited = 0;
		}

		/// <summary>Calls a parameterless method of the component by name, if it has one.</summary>
		internal static object Call (Component target, string name) {
			var key = (target.GetType (), name);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				return method == null ? null : method.Invoke (target, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				return null;
			}
		}
	}
}
