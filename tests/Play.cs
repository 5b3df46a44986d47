/*
 * This is the base for the scene tests. The constructor resets the static engine state a test can
 * change, points PlayerPrefs at a new temp file and registers the scene builders, and Dispose
 * deletes that file. The helpers step the engine frame by frame between input changes. Tests run
 * one at a time because this state is shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens a scene through the start's builders, with its own settings file, and plays it as the host does.
public abstract class Play : IDisposable
{
	protected readonly StringWriter Out = new StringWriter();
	/// <summary>
	/// A fresh file per test keeps settings saved by one test out of the next.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		Engine.Output = Out;
		Engine.Quit = false;
		PlayerPrefs.Load(prefs);
		Time.timeScale = 1;
		Screen.width = 1024;
		Screen.height = 768;
		_MouseLookJava.mouselookON = 1;
		// Releasing every key stops one held by an earlier test from carrying over.
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.Release(key);
		Scenes.Register();
	}

	// No script may throw while a test plays.
	public void Dispose()
	{
		File.Delete(prefs);
		Assert.DoesNotContain("exception ", Out.ToString());
	}

	// Opens a scene, letting the test change its objects after the builder and before they wake.
	protected static void Open(string scene, Action change = null)
	{
		var build = Engine.Scenes[scene];
		// The builder is wrapped only for this open and then put back, so later loads of the scene
		// use the plain builder.
		Engine.Scenes[scene] = () => { build(); change?.Invoke(); };
		Engine.Open(scene);
		Engine.Scenes[scene] = build;
		Frames(1);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	protected static void Hold(KeyCode key, int frames)
	{
		Input.Press(key);
		Frames(frames);
		Input.Release(key);
		Frames(1);
	}

	protected static void Key(KeyCode key) => Hold(key, 1);

	protected static void Look(float x, float y, int settle = 30)
	{
		Input.Move("Mouse X", x);
		Input.Move("Mouse Y", y);
		Frames(settle);
	}

	protected static void Click(string text, int n = 1, int frames = 1)
	{
		// n counts matches from 1. The mouse goes to the control's centre, with y flipped from GUI
		// to screen.
		var r = GUI.Controls.Where(c => c.text == text).ElementAt(n - 1).rect;
		Input.mousePosition = new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0);
		Hold(KeyCode.Mouse0, frames);
	}

	protected static bool Drawn(string text) => GUI.Controls.Any(c => c.text == text);
	protected static GameObject Find(string name) => Engine.Find(name);
	protected static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();
	protected static FX_Character_Controller Player => Get<FX_Character_Controller>("Player");
	protected static FX_Weapon_Linecast Gun => Get<FX_Weapon_Linecast>("Weapon");

	protected static T Field<T>(object o, string name) =>
		(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

	/// <summary>
	/// Whole lines are compared, with a trailing carriage return dropped.
	/// </summary>
	protected int Count(string line) => Out.ToString().Split('\n').Count(l => l.TrimEnd('\r') == line);
}
