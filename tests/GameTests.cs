// GameRunner's jobs, through the example's levels.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests share Engine's static state; Engine.load clears the scene, due Destroys, coroutines
/// and contacts but leaves Time.time running on.
/// </summary>
public class GameTests
{
	[Fact]
	public void the_splash_loads_the_game_whose_runner_spawns_the_session()
	{
		Levels.register();
		Engine.load("0");
		// The splash switches between 2.9 and 3.1 seconds; the extra frame gives the new level's
		// behaviours their Start.
		Play.seconds(2.9f);
		Assert.Null(GameObject.Find("GameRunner"));
		Play.seconds(0.2f);
		Engine.frame();

		Assert.Null(GameObject.Find("splash"));
		Assert.Equal(new Vector3(-10, 10, 0), Play.player().transform.position);
		Assert.Equal(241, Play.all<Obstacle>().Length);
		Assert.Equal(25, Play.all<Coin>().Length);
		Assert.Equal(5, Play.all<background>().Length);
		Assert.Equal(2, Engine.scene.Count(g => g.name == "lifebar(Clone)"));
		Assert.Equal(new Vector3(0, 14, 0), GameObject.Find("TitleHeader(Clone)").transform.position);
	}

	[Fact]
	public void a_click_starts_a_run_whose_steps_follow_the_player()
	{
		GameRunner runner = Play.game();
		WalrusDonkey player = Play.player();
		Play.click();
		Engine.frame();
		Assert.Equal(2, runner.start);
		// The stub's Resources.Load names the clip after its path and returns null unless such a
		// file sits in Resources beside the tests.
		Assert.Equal("Music/CPU", player.audio.clip.name);
		Assert.True(player.audio.isPlaying);
		Engine.frame();
		Assert.Equal(18, player.rigidbody2D.velocity.x, 3);

		// At a high frame rate the step advances on several frames before one physics step.
		int first = runner.step;
		// frame(false) skips FixedUpdate and physics and adds no time, so Range(first, 6) covers
		// steps first to first+5, one per frame.
		for (int i = 0; i < 5; i++) Engine.frame(false);
		Engine.frame();
		Assert.All(Enumerable.Range(first, 6), c => Assert.Contains(Play.all<Obstacle>(), o => o.transform.position.x == Play.cave().get_x(c, 0) * 1.5f));

		Play.seconds(8.5f);
		float x = player.transform.position.x;
		// The newest step's column sits about 33 units ahead of the player, within -0.4 to 1.5,
		// one column width.
		Assert.InRange(Play.cave().get_x(runner.step, 0) * 1.5f - (x + 33), -0.4f, 1.5f);
		Assert.Contains(Play.all<Obstacle>(), o => o.transform.position.x == Play.cave().get_x(runner.step - 1, 0) * 1.5f);
		Assert.Contains(Play.all<background>(), b => b.transform.position.y != -99);
		// The life bar is 0.8 units wide per point of life and sits 5.5 units left of the player.
		Assert.Equal(player.life * 0.8f, runner.lifebarlist[0].transform.localScale.x);
		Assert.Equal(x - 5.5f, runner.lifebarlist[0].transform.position.x, 3);
	}

	[Fact]
	public void coins_are_placed_from_step_96_to_723_and_past_835()
	{
		GameRunner runner = Play.game();
		WalrusDonkey player = Play.player();
		Play.click();
		Play.seconds(5);
		// Coins parked at x -99 have not been placed yet.
		Assert.All(Play.all<Coin>(), c => Assert.Equal(-99, c.transform.position.x));

		Play.reach(runner, 724);
		Play.seconds(4);
		Assert.All(Play.all<Coin>(), c => Assert.Equal(-99, c.transform.position.x));

		Play.reach(runner, 836);
		Play.seconds(2);
		Assert.Contains(Play.all<Coin>(), c => c.transform.position.x > player.transform.position.x);
	}

	[Fact]
	public void the_camera_follows_the_player_and_zooms_by_step()
	{
		GameRunner runner = Play.game();
		Camera camera = GameObject.Find("Main Camera").camera;
		Play.click();
		Play.frames(10);
		Vector3 p = Play.player().transform.position;
		// The camera sits 11 units ahead of the player and 5 behind it in z.
		Assert.Equal(p.x + 11, camera.transform.position.x, 1);
		Assert.Equal(p.z - 5, camera.transform.position.z);

		runner.set_state(0);
		runner.step = 60;
		Play.frames(50);
		// Around step 60 the camera is zoomed out; at step 91 it snaps to 11 in one frame.
		Assert.InRange(camera.orthographicSize, 12, 30);
		runner.step = 91;
		Engine.frame();
		Assert.Equal(11, camera.orthographicSize);
	}

	[Fact]
	public void step_events_set_up_and_lock_the_player_and_place_the_set_pieces()
	{
		GameRunner runner = Play.game();
		WalrusDonkey player = Play.player();
		Play.click();
		Engine.frame();
		Play.reach(runner, 90);
		Assert.Equal(3.5f, player.rigidbody2D.gravityScale);
		Assert.Equal(100, player.jump_force);

		Play.reach(runner, 600);
		Vector3 snakebutt = GameObject.Find("snakebutt(Clone)").transform.position;
		Assert.Equal(Play.cave().get_x(714, 4) * 1.5f, snakebutt.x);
		Assert.Equal(Play.cave().get_y(706, 4) - 6.5f, snakebutt.y);
		Assert.NotNull(GameObject.Find("crystal_entrance(Clone)"));
		Assert.NotNull(GameObject.Find("cloud_portal(Clone)"));

		Play.click();
		// In steps 690 to 790 a click does nothing: the player is locked level at speed 17 with no
		// gravity or jump force.
		Play.reach(runner, 690);
		Play.click();
		Assert.False(player.mouse_down);
		Assert.Equal(0, player.transform.rotation.eulerAngles.z);
		Assert.Equal(17, player.rigidbody2D.velocity.x);
		Assert.Equal(0, player.rigidbody2D.gravityScale);
		Assert.Equal(0, player.jump_force);

		Play.reach(runner, 790);
		Play.click();
		Assert.True(player.mouse_down);
		Assert.Equal(3.5f, player.rigidbody2D.gravityScale);
		Assert.Equal(100, player.jump_force);

		Play.reach(runner, 1439);
		// At step 1439 the run ends with life -1; the player is destroyed within 3.6 seconds and
		// the end menu (state 3) follows.
		Assert.Equal(-1, player.life);
		Assert.Equal(0, runner.start);
		Play.seconds(3.6f);
		Assert.False(player);
		Assert.Equal(3, runner.start);
	}

	[Fact]
	public void the_hud_follows_the_player_from_step_96_but_not_in_steps_714_to_790()
	{
		GameRunner runner = Play.game();
		WalrusDonkey player = Play.player();
		Play.click();
		Play.frames(2);
		custom_score first = Play.all<custom_score>()[0];
		Assert.Equal(-99, first.transform.position.y);

		Play.reach(runner, 96);
		Assert.Equal(player.transform.position.x - 7, first.transform.position.x, 2);

		Play.reach(runner, 720);
		Engine.frame();
		Assert.NotEqual(player.transform.position.x - 7, first.transform.position.x, 2);
	}

	[Fact]
	public void hits_cost_life_and_bump_the_player_off_the_piece_until_it_dies()
	{
		GameRunner runner = Play.game();
		WalrusDonkey player = Play.player();
		Obstacle[] pieces = Play.all<Obstacle>();
		pieces[0].set_top(false);
		// The player starts at (-10, 10); a piece at y 9.5 overlaps it since 0.5 < (1 + 1.5) / 2,
		// costs 2.5 of the 50 life and lifts it to 11.
		pieces[0].transform.position = new Vector3(-10, 9.5f, 0);
		Engine.frame();
		Assert.Equal(47.5f, player.life);
		Assert.Equal(11, player.transform.position.y);
		Assert.Equal(0, player.rigidbody2D.velocity.y);

		// Moved away first because physics only reports contacts that are new since the last
		// frame; a top piece pushes the player down to 10 instead.
		pieces[0].transform.position = new Vector3(-50, 0, 0);
		pieces[1].set_top(true);
		pieces[1].transform.position = new Vector3(-10, 11.5f, 0);
		Engine.frame();
		Assert.Equal(45, player.life);
		Assert.Equal(10, player.transform.position.y);

		pieces[1].transform.position = new Vector3(-50, 0, 0);
		player.life = 0.5f;
		player.set_gravity(3.5f);
		// With life 0.5 one frame makes three explosions; the player then stays still until it
		// goes between 3 and 3.6 seconds.
		Engine.frame();
		Assert.Equal(3, Play.all<Explosion>().Length);
		float y = player.transform.position.y;
		Play.seconds(3);
		Assert.Equal(y, player.transform.position.y);
		Assert.True(player);
		Play.seconds(0.6f);
		Assert.False(player);
		Assert.Empty(Play.all<Explosion>());
		Assert.Equal(3, runner.start);
	}

	[Fact]
	public void touching_a_respawn_object_ends_the_run_at_once()
	{
		GameRunner runner = Play.game();
		GameObject respawn = Engine.spawn(new GameObject("respawn"));
		respawn.tag = "Respawn";
		// The respawn object needs no Rigidbody2D, since the player's body makes the pair checked.
		respawn.AddComponent<Collider2D>();
		respawn.transform.position = Play.player().transform.position;
		Engine.frame();
		Assert.Empty(Play.all<WalrusDonkey>());
		Assert.Equal(3, runner.start);
	}

	static GameRunner ended_run()
	{
		GameRunner runner = Play.game();
		Play.click();
		Play.frames(3);
		// One coin makes the posted score "1".
		Play.player().inc_coins();
		Play.frames(3);
		Play.player().kill();
		Engine.frame();
		return runner;
	}

	[Fact]
	public void submit_and_retry_starts_over_and_posts_the_name_of_25_characters()
	{
		HighscoreSaver.url = Play.server();
		GameRunner runner = ended_run();
		// The backspaces clear the name field and the 30 n are cut to its maxLength of 25.
		GUI.typed = new string('\b', 15) + new string('n', 30);
		// GUI coordinates run y down; this click lands on the name field and changes no state.
		Play.click(Screen.width / 2, Screen.height * 0.6f);
		Assert.Equal(3, runner.start);
		Assert.False(Engine.quit);

		Play.click(Screen.width / 4, Screen.height * 0.9f);
		Assert.Equal(0, runner.start);
		Assert.Equal(new Vector3(-10, 10, 0), Play.player().transform.position);
		Assert.Equal(25, Play.all<Coin>().Length);
		Assert.All(Play.all<custom_score>(), d => Assert.Equal("empty", Play.shown(d)));
		// Polled, because WWW posts on another thread and the coroutine waits across frames for
		// isDone.
		Assert.True(Play.until(() => HighscoreServer.scores.Contains(new string('n', 25) + ": 1")));
	}

	[Fact]
	public void try_again_reloads_level_0_and_exit_quits()
	{
		ended_run();
		Play.click(Screen.width * 0.9f, Screen.height * 0.9f);
		Assert.True(Engine.quit);

		ended_run();
		// LoadLevel takes effect at the end of the frame, so level 0's splash is back at once.
		Play.click(Screen.width / 2, Screen.height * 0.1f);
		Assert.NotNull(GameObject.Find("splash"));
		Assert.Null(GameObject.Find("GameRunner"));
	}

	[Fact]
	public void the_start_menu_starts_a_coin_run_or_quits()
	{
		GameRunner runner = Play.game();
		runner.setStart(99);
		Play.click(Screen.width * 0.6f + 10, Screen.height / 2 + 130);
		// Engine.quit is only a flag that Program.Main reads, so the test can keep clicking.
		Assert.True(Engine.quit);
		Play.click(Screen.width * 0.6f + 10, Screen.height / 2 + 10);
		Assert.Equal(1, runner.start);
		Engine.frame();
		Assert.Equal(2, runner.start);
	}
}
