using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh start of the game, from the main menu, with its prefs in memory; what the
/// game prints goes to screen.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter screen = new StringWriter();
	protected readonly Host host;

	protected Play()
	{
		Console.SetOut(screen);
		SystemLib.reset();
		SystemLib.score = 0;
		host = new Host(null);
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			host.Do(line);
	}

	/// <summary>
	/// Resumes a saved game at this level, with saved keys given as "key value", from the menu.
	/// </summary>
	protected void Resume(int level, params string[] saved)
	{
		PlayerPrefs.SetInt("Resume", 1);
		PlayerPrefs.SetInt("Level", level);
		foreach (string[] pair in saved.Select(s => s.Split(' ')))
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		Do("wait 6.1", "tap 240 125", "wait 1.5");
		Assert.Equal("gameplay" + level, Application.loadedLevelName);
	}

	protected static string Scene
	{
		get { return Application.loadedLevelName; }
	}

	protected static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
	}

	protected static bool Shown(string name)
	{
		GUITexture texture = Find<GUITexture>(name);
		return texture != null && texture.enabled;
	}

	protected static Camp CampOf(int n)
	{
		return Scenes.camps[n - 1].GetComponent<Camp>();
	}

	/// <summary>
	/// The crosshair's point on the screen, where a plain spell goes.
	/// </summary>
	protected static Vector2 Crosshair()
	{
		Rect r = Find<GUITexture>("crosshair").pixelInset;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// <summary>
	/// Drags the crosshair onto the enemy and taps: the spell retags it GetHit.
	/// </summary>
	protected void SpellAtEnemy()
	{
		Vector2 from = Crosshair();
		Vector3 to = Camera.main.WorldToScreenPoint(GameObject.FindWithTag("Orge").transform.position);
		Do(string.Format("drag 100 100 {0} {1}", 100 + to.x - from.x, 100 + to.y - from.y), "tap 100 100");
	}
}
