// Drives the example's levels and the scripts in the engine stand-in, frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static string server_url;

	/// <summary>The highscore server stand-in on this machine, started once.</summary>
	public static string server()
	{
		if (server_url == null) HighscoreServer.serve(server_url = "http://localhost:8797/");
		return server_url;
	}

	public static void frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.frame();
	}

	public static void seconds(float time) { frames((int)Math.Round(time / Engine.step)); }

	/// <summary>Runs frames until done, waiting for the network too; false if it never is.</summary>
	public static bool until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.frame();
			Thread.Sleep(5);
		}
		return done();
	}

	/// <summary>The example's game level after its first frame, in state 0.</summary>
	public static GameRunner game()
	{
		Levels.register();
		Engine.load("DonkeyWalrus_jetpack2");
		Engine.frame();
		return GameObject.Find("GameRunner").GetComponent<GameRunner>();
	}

	public static void click()
	{
		Input.pressed = true;
		Engine.frame();
	}

	public static void click(float x, float y)
	{
		GUI.click = new Vector2(x, y);
		Engine.frame();
	}

	/// <summary>Puts the run at that step with the player at its column, and runs a frame.</summary>
	public static void reach(GameRunner runner, int step)
	{
		runner.step = step;
		player().transform.position = new Vector3(cave().get_x(step, 0) * 1.5f, 10, 0);
		Engine.frame();
	}

	public static T[] all<T>() where T : Component
	{
		return Engine.scene.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	public static WalrusDonkey player() { return all<WalrusDonkey>().Single(); }

	public static CaveManager cave() { return all<CaveManager>().Single(); }

	public static string shown(Component c)
	{
		Sprite sprite = c.GetComponent<SpriteRenderer>().sprite;
		return sprite ? sprite.name : null;
	}

	/// <summary>The sprites a renderer shows over that many frames, each change once.</summary>
	public static List<string> shown_over(Component c, int count)
	{
		List<string> seen = new List<string>();
		for (int i = 0; i < count; i++)
		{
			Engine.frame();
			if (seen.Count == 0 || seen[seen.Count - 1] != shown(c)) seen.Add(shown(c));
		}
		return seen;
	}
}
