using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state (events, GameConstants, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game as example/ does, with nothing saved, and plays it by commands.</summary>
public abstract class SceneTest
{
	static readonly FieldInfo[] constants = typeof (GameConstants).GetFields ();
	static readonly object[] initialValues = constants.Select (field => field.GetValue (null)).ToArray ();
	readonly StringWriter output = new StringWriter ();

	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		for (int i = 0; i < constants.Length; i++)
			constants [i].SetValue (null, initialValues [i]);
		Console.SetOut (output);
		Program.Start ();
	}

	protected string Log {
		get { return output.ToString (); }
	}

	protected static void Do (params string[] lines)
	{
		foreach (var line in lines)
			Program.Execute (line);
	}

	protected static bool Active (string name)
	{
		return Program.Find (name) != null;
	}

	protected static T Get<T> (string name)
	{
		return Program.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name)
	{
		return Get<Text> (name).text;
	}

	protected static int Pref (string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	protected static GameManager Game {
		get { return Get<GameManager> ("GameManager"); }
	}

	protected static void OpenLevels (int mode)
	{
		Do ("click MainMenu PlayButtonClicked", "click ModeSelection ModeCardClicked " + mode);
	}

	/// <summary>From the main menu to the level's objective dialogue, with the rifle.</summary>
	protected static void Play (int level, int mode = 0, bool tutorialSeen = true)
	{
		if (tutorialSeen)
			PlayerPrefs.SetInt (MyPlayerPrefs.startTutorial, 1);
		OpenLevels (mode);
		Do ("click LevelSelection LevelCardClicked " + level, "click WeaponSelection PlayClicked", "wait 9.5");
	}

	protected static void PlayAndOk (int level, int mode = 0, bool tutorialSeen = true)
	{
		Play (level, mode, tutorialSeen);
		Do ("click ObjectiveDialogue OkButtonClicked", "wait 0.2");
	}

	/// <summary>Kills every enemy of the level and waits out the slow motion of the win.</summary>
	protected static void Win (int enemies)
	{
		for (int i = 1; i <= enemies; i++)
			Do ("click Enemy" + i + " ApplyDamage 100");
		Do ("wait 80.1");
	}
}
