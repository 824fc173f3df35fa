// The start: a console program that plays the engine player's part for the game's scripts. It
// builds each scene in code (Scenes.cs), runs frames, turns the lines read on standard input into
// touches, follows Application.LoadLevel and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game on a 480 x 320 touch screen at 50 frames a second, from the main menu on,
/// keeping the saved prefs in a file.
/// </summary>
public class Host
{
	public const int Width = 480;
	public const int Height = 320;

	public static void Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : "prefs.txt");
		string line;
		while ((line = Console.In.ReadLine()) != null)
			host.Do(line);
	}

	/// <summary>
	/// A fresh engine on the main menu; prefsFile null keeps the prefs in memory.
	/// </summary>
	public Host(string prefsFile)
	{
		Engine.Reset(prefsFile);
		Screen.width = Width;
		Screen.height = Height;
		Engine.layers["Camp"] = Scenes.CampLayer;
		Engine.LoadScene = Scenes.Build;
		Do("load mainmenu");
	}

	/// <summary>
	/// Carries out one line: wait, tap, hold, drag, pinch, hit, load or look.
	/// </summary>
	public void Do(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#"))
			return;
		float[] n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (word[0])
		{
			case "wait":
				Frames(n[0], null);
				break;
			case "tap":
				Frames(0, Finger(0, n[0], n[1], TouchPhase.Began));
				Frames(0, Finger(0, n[0], n[1], TouchPhase.Ended));
				break;
			case "hold":
				Frames(0, Finger(0, n[0], n[1], TouchPhase.Began));
				Frames(n[2], Finger(0, n[0], n[1], TouchPhase.Stationary));
				Frames(0, Finger(0, n[0], n[1], TouchPhase.Ended));
				break;
			case "drag":
				Frames(0, Finger(0, n[0], n[1], TouchPhase.Began));
				for (int i = 1; i <= 10; i++)
				{
					Touch touch = Finger(0, n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10, TouchPhase.Moved);
					touch.deltaPosition = new Vector2((n[2] - n[0]) / 10, (n[3] - n[1]) / 10);
					Frames(0, touch);
				}
				Frames(0, Finger(0, n[2], n[3], TouchPhase.Ended));
				break;
			case "pinch":
				Pinch(n[0]);
				break;
			case "hit":
				GameObject attack = new GameObject(word[2]);
				attack.tag = word[2];
				attack.transform.position = Scenes.camps[(int)n[0] - 1].transform.position;
				attack.AddComponent<BoxCollider>().isTrigger = true;
				attack.AddComponent<Rigidbody>();
				Frames(0, null);
				break;
			case "load":
				Application.LoadLevel(word[1]);
				Frames(0, null);
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("unknown line: " + line);
				break;
		}
	}

	/// <summary>
	/// Runs the frames of the given seconds, at least one, with these touches, then lifts them.
	/// </summary>
	private static void Frames(float seconds, params Touch[] touches)
	{
		Input.touches = touches ?? new Touch[0];
		int count = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 0; i < count; i++)
			Engine.Step();
		Input.touches = new Touch[0];
	}

	private static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		return touch;
	}

	/// <summary>
	/// Two fingers level about the centre of the screen move apart by spread pixels over 0.2 s,
	/// or together when it is negative, then lift.
	/// </summary>
	private static void Pinch(float spread)
	{
		float gap = 40 + Math.Max(0, -spread);
		Frames(0, Finger(0, Width / 2 - gap / 2, Height / 2, TouchPhase.Began), Finger(1, Width / 2 + gap / 2, Height / 2, TouchPhase.Began));
		for (int i = 1; i <= 10; i++)
		{
			float half = (gap + spread * i / 10) / 2;
			Touch left = Finger(0, Width / 2 - half, Height / 2, TouchPhase.Moved);
			Touch right = Finger(1, Width / 2 + half, Height / 2, TouchPhase.Moved);
			left.deltaPosition = new Vector2(-spread / 20, 0);
			right.deltaPosition = new Vector2(spread / 20, 0);
			Frames(0, left, right);
		}
		float end = (gap + spread) / 2;
		Frames(0, Finger(0, Width / 2 - end, Height / 2, TouchPhase.Ended), Finger(1, Width / 2 + end, Height / 2, TouchPhase.Ended));
	}

	/// <summary>
	/// Prints each shown image with its screen rectangle and alpha, each shown text, and each
	/// tagged object with its point on the screen.
	/// </summary>
	private static void Look()
	{
		foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled))
			Console.WriteLine("texture " + texture.gameObject.name + " " + texture.GetScreenRect() + " alpha " + texture.color.a.ToString("F2", CultureInfo.InvariantCulture));
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.enabled))
			Console.WriteLine("text " + text.gameObject.name + " \"" + text.text + "\"" + (text.material == null ? "" : " " + text.material.name));
		Camera camera = Camera.main;
		foreach (Transform tagged in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.tag != "Untagged" && t.tag != "MainCamera"))
		{
			Vector3 point = camera == null ? tagged.position : camera.WorldToScreenPoint(tagged.position);
			Console.WriteLine("object " + tagged.gameObject.name + " " + tagged.tag + " " + (Vector2)point);
		}
	}
}
