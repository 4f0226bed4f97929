/*
 * The engine's frame loop and a user's input: loads level 0 and plays both runs as a user would,
 * printing about one line a second of game time, until EXIT quits. An optional argument sets the
 * highscore server's URL.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>In the end menu: first the name is typed, then SUBMIT SCORE & RETRY, then EXIT.</summary>
	static int end_menu_moves;

	static void Main(string[] args)
	{
		if (args.Length > 0) HighscoreSaver.url = args[0];
		Levels.register();
		Engine.load("0");
		for (int frame = 0; !Engine.quit; frame++)
		{
			GameRunner runner = GameObject.Find("GameRunner")?.GetComponent<GameRunner>();
			WalrusDonkey donkey = Engine.scene.Select(g => g.GetComponent<WalrusDonkey>()).FirstOrDefault(d => d != null);
			if (runner != null) play(runner, donkey, frame);
			if (frame % 50 == 0) Console.WriteLine(report(runner, donkey));
			Engine.frame();
		}
	}

	static void play(GameRunner runner, WalrusDonkey donkey, int frame)
	{
		if (runner.start == 0 && donkey != null && donkey.life >= 1) Input.pressed = true;
		else if (runner.start == 2 && donkey != null) fly(donkey);
		else if (runner.start == 3 && frame % 25 == 0)
		{
			end_menu_moves++;
			if (end_menu_moves == 1) GUI.typed = new string('\b', 25) + "walrus";
			else if (end_menu_moves == 2) GUI.click = new Vector2(Screen.width / 4, Screen.height * 7 / 8);
			else GUI.click = new Vector2(Screen.width * 3 / 4, Screen.height * 7 / 8);
		}
	}

	/// <summary>
	/// Holds the button while the player is below the middle of the cave a little ahead of it.
	/// </summary>
	static void fly(WalrusDonkey donkey)
	{
		CaveManager cave = GameObject.Find("cave_manager(Clone)").GetComponent<CaveManager>();
		int column = (int)(donkey.transform.position.x / 1.5f) + 9;
		int ceiling = Enumerable.Range(3, 2).First(slot => cave.get_type(column, slot) == cave.get_type(column, 0));
		float middle = (cave.get_y(column, 0) + cave.get_y(column, ceiling)) / 2;
		bool hold = donkey.transform.position.y + 0.3f * donkey.rigidbody2D.velocity.y < middle;
		if (hold != donkey.mouse_down) (hold ? ref Input.pressed : ref Input.released) = true;
	}

	static string report(GameRunner runner, WalrusDonkey donkey)
	{
		if (runner == null) return "splash";
		string digits = string.Join(" ", Engine.scene.Select(g => g.GetComponent<custom_score>()).Where(d => d != null)
			.Select(d => d.GetComponent<SpriteRenderer>().sprite?.name ?? "-"));
		string player = donkey == null ? "none" : string.Format("({0:0.0}, {1:0.0}) life {2} coins {3}",
			donkey.transform.position.x, donkey.transform.position.y, donkey.life, donkey.coins);
		return string.Format("t {0:0}s state {1} step {2} player {3} camera {4:0.0} score [{5}]", Time.time, runner.start,
			runner.step, player, GameObject.Find("Main Camera").camera.orthographicSize, digits);
	}
}
