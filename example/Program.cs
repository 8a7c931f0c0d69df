/*
 * Drives the game from standard input. Start registers GamePlayScene.Build and loads the scene,
 * then Main passes each line to Execute, which dispatches to Click, Engine.Run, a held key or a
 * print of the hierarchy. Exceptions from any command are printed and reading goes on, so one bad
 * line does not end a script; the loop stops at end of input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the game. It loads the "GamePlay" scene, then takes commands, one
/// a line: click &lt;object&gt; &lt;method&gt; [argument], wait &lt;seconds&gt;, key &lt;KeyCode&gt;, show.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Execute (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e);
			}
		}
	}

	public static void Start ()
	{
		Engine.RegisterScene ("GamePlay", GamePlayScene.Build);
		Engine.LoadScene ("GamePlay");
	}

	public static void Execute (string line)
	{
		// A null separator splits on any whitespace, and blank lines or lines whose first word
		// starts with # are skipped.
		var words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		// Words after the third are joined back with single spaces into one argument; wait 1 runs
		// 50 frames of Engine.FrameTime, 0.02 seconds each.
		if (words [0] == "click" && words.Length >= 3)
			Click (words [1], words [2], words.Length > 3 ? string.Join (" ", words, 3, words.Length - 3) : null);
		else if (words [0] == "wait" && words.Length == 2)
			Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
		else if (words [0] == "key" && words.Length == 2)
			Input.Hold (Enum.Parse<KeyCode> (words [1]));
		else if (words [0] == "show") {
			// Iterates a copy of the object list and starts only from root objects, since Show
			// walks the children.
			foreach (var g in Engine.objects.ToArray ())
				if (g.transform.parent == null)
					Show (g, "");
		} else
			Console.WriteLine ("unknown command: " + line);
	}

	/// <summary>The first active object of that name.</summary>
	public static GameObject Find (string name)
	{
		// Creation order decides which of several same-named objects wins, and inactive ones are
		// passed over.
		return Engine.objects.Find (g => g.name == name && g.activeInHierarchy);
	}

	/// <summary>Calls a public method of the object's component that has it, as a button's OnClick does.</summary>
	static void Click (string name, string method, string argument)
	{
		var target = Find (name);
		if (target == null) {
			Console.WriteLine ("no active object " + name);
			return;
		}
		// The GameObject is searched first, then its components in order. The first public
		// instance method with this name and the right parameter count, none without an argument
		// or one with it, is invoked and the search ends; for GunClicked 2 the text 2 becomes an
		// int.
		var owners = new List<object> { target };
		owners.AddRange (target.components);
		foreach (var owner in owners) {
			foreach (var candidate in owner.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)) {
				var parameters = candidate.GetParameters ();
				if (candidate.Name != method || parameters.Length != (argument == null ? 0 : 1))
					continue;
				var arguments = argument == null ? null : new[] { Convert.ChangeType (argument, parameters [0].ParameterType, CultureInfo.InvariantCulture) };
				try {
					candidate.Invoke (owner, arguments);
				} catch (TargetInvocationException e) {
					// Rethrows the method's own exception with its stack, which Main then prints.
					ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
				return;
			}
		}
		Console.WriteLine (name + " has no method " + method);
	}

	static void Show (GameObject g, string path)
	{
		// An object that is inactive on its own hides its whole subtree.
		if (!g.activeSelf)
			return;
		path += g.name;
		var line = path;
		var text = g.GetComponent<Text> ();
		if (text != null)
			line += " \"" + text.text + "\"";
		var image = g.GetComponent<Image> ();
		if (image != null)
			line += " fill=" + image.fillAmount.ToString ("0.###", CultureInfo.InvariantCulture);
		var button = g.GetComponent<Button> ();
		if (button != null)
			line += " interactable=" + (button.interactable ? "true" : "false");
		var audio = g.GetComponent<AudioSource> ();
		if (audio != null && audio.isPlaying)
			line += " playing";
		Console.WriteLine (line);
		for (int i = 0; i < g.transform.childCount; i++)
			Show (g.transform.GetChild (i).gameObject, path + "/");
	}
}
