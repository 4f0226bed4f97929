// The jobs of the cave, the player, the pickups, the HUD, the backgrounds, the highscore post and
// the effect components.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact loads a fresh scene through Play.game or Engine.load and steps frames by hand, so the
/// checks count frames; only the highscore fact also sleeps between frames while it waits on the
/// network.
/// </summary>
public class PartsTests
{
	[Fact]
	public void the_cave_is_precomputed_by_column_and_drawn_from_the_pool()
	{
		Play.game();
		CaveManager cave = Play.cave();
		// Column 300, row 0 maps to x 293, so a column number is not its x position.
		Assert.Equal(293, cave.get_x(300, 0));
		// The three pairs of neighbouring columns pin where the block type at row 0 changes value.
		Assert.Equal(new float[] { 10, 30, 30, 10, 40, 40, 10 }, new[] { 76, 77, 699, 700, 770, 1419, 1420 }.Select(c => cave.get_type(c, 0)));
		// The gap runs from the floor to the first ceiling row: row 3 if its type matches row 0,
		// otherwise row 4.
		float gap(int c) { return cave.get_y(c, cave.get_type(c, 3) == cave.get_type(c, 0) ? 3 : 4) - cave.get_y(c, 0); }
		Assert.True(gap(5000) < gap(0));
		// Columns 100 to 665 are compared in neighbouring pairs; the floor must step both up and
		// down, but never by more than one unit per column.
		int[] moves = Enumerable.Range(100, 565).Select(c => (int)(cave.get_y(c + 1, 0) - cave.get_y(c, 0))).ToArray();
		Assert.Contains(1, moves);
		Assert.Contains(-1, moves);
		Assert.All(moves, m => Assert.InRange(m, -1, 1));

		cave.draw_blocks(300);
		Obstacle[] pieces = Play.all<Obstacle>();
		// count is the number of non-empty rows among the first 45 of column 300, which is how
		// many pooled Obstacle slots drawing that column fills, in scene order.
		int count = Enumerable.Range(0, 45).Count(i => cave.get_type(300, i) != 0);
		Assert.Equal(new Vector3(293 * 1.5f, cave.get_y(300, 0) - 8.2f, 0), pieces[0].transform.position);
		Assert.Equal("cave30", Play.shown(pieces[0]));
		Assert.False(pieces[0].top);
		// The last filled slot is a ceiling piece, turned to one of three fixed angles.
		Assert.True(pieces[count - 1].top);
		Assert.Contains(pieces[count - 1].transform.rotation.eulerAngles.z, new[] { 175f, 180f, 195f });
		// The first slot past the drawn pieces sits at x equal to its index minus 900, away from
		// the blocks.
		Assert.Equal(count - 900, pieces[count].transform.position.x);
		// Column 50 is flat: the floor takes slots 0 to 2 and the ceiling base slot 3.
		cave.draw_blocks(50);
		// The second draw goes on filling slots after column 300's pieces, so slot count+3 holds
		// column 50's ceiling base.
		Assert.True(pieces[count + 3].top);

		for (int c = 0; c < 50; c++) cave.draw_blocks(c);
		// After fifty more columns are drawn, slot 0 must still sit at a positive x.
		Assert.True(pieces[0].transform.position.x > 0);
	}

	[Fact]
	public void holding_the_button_tilts_and_lifts_the_player_with_exhaust()
	{
		Play.game();
		WalrusDonkey player = Play.player();
		Play.click();
		// A click on the first game frame does not set mouse_down.
		Assert.False(player.mouse_down);
		Play.frames(2);
		player.set_jump_force(100);
		Play.click();
		Engine.frame();
		// With jump force 100, one held frame gives a 20 degree tilt and an upward speed of 2.
		Assert.Equal(20, player.transform.rotation.eulerAngles.z);
		Assert.Equal(2, player.rigidbody2D.velocity.y, 3);
		// The first IncreaseScale object is the exhaust puff, 0.9 to 1.5 units behind the player,
		// starting at scale 0.25.
		IncreaseScale puff = Play.all<IncreaseScale>()[0];
		Assert.InRange(player.transform.position.x - puff.transform.position.x, 0.9f, 1.5f);
		Assert.Equal(0.25f, puff.transform.localScale.x, 3);

		Input.released = true;
		Engine.frame();
		Assert.Equal(0, player.transform.rotation.eulerAngles.z);
		// Over the next eight frames the sprite cycles through all three Donkey frames.
		Assert.Equal(new[] { "Donkey1", "Donkey2", "Donkey3" }, Play.shown_over(player, 8).OrderBy(s => s).Distinct());
	}

	[Fact]
	public void each_pickup_does_what_its_sprite_shows_and_parks()
	{
		// The fixed seed makes the drawn pickup kinds repeatable, so a fast and a slow pickup are
		// both there.
		Random.seed = 2;
		Play.game();
		WalrusDonkey player = Play.player();
		CoinManager manager = Play.all<CoinManager>().Single();
		Coin[] coins = Play.all<Coin>();
		Assert.Contains(coins, c => Play.shown(c) == "fast");

		Coin slow = coins.First(c => Play.shown(c) == "slow");
		slow.transform.position = player.transform.position;
		Play.frames(2);
		// Touching the slow pickup before the first click leaves horizontal speed at zero.
		Assert.Equal(0, player.rigidbody2D.velocity.x);

		Play.click();
		Play.frames(2);
		// Each pickup moved onto the player is parked at x -99; fast adds 1 to horizontal speed,
		// slow takes 0.4 off, and only coin sprites raise the coin count.
		foreach (Coin coin in coins.Where(c => c != slow))
		{
			float speed = player.rigidbody2D.velocity.x;
			int count = player.coins;
			coin.transform.position = player.transform.position;
			Play.frames(2);
			Assert.Equal(-99, coin.transform.position.x);
			Assert.Equal(Play.shown(coin) == "fast" ? 1 : Play.shown(coin) == "slow" ? -0.4f : 0, player.rigidbody2D.velocity.x - speed, 3);
			Assert.Equal(Play.shown(coin) == "coin" ? count + 1 : count, player.coins);
		}

		for (int i = 0; i <= 25; i++)
		{
			manager.place(new Vector3(1000 + i, 50, 0));
			Engine.frame();
		}
		// After 26 placements at x 1000 to 1025, coins[0] holds the last x placed.
		Assert.Equal(1025, coins[0].transform.position.x);
	}

	[Fact]
	public void the_score_shows_one_character_a_digit_where_it_is_drawn()
	{
		Play.game();
		ScoreManager score = Play.all<ScoreManager>().Single();
		custom_score[] digits = Play.all<custom_score>();
		score.setnumbertext("42");
		// Characters past the end of the string, and characters that are not digits, show empty.
		Assert.Equal(new[] { "four", "two", "empty" }, digits.Select(Play.shown));
		score.setnumbertext("FFF");
		Assert.Equal(new[] { "empty", "empty", "empty" }, digits.Select(Play.shown));
		score.draw_text(new Vector3(5, 6, -4));
		// draw_text lays the digits one unit apart in x, starting from the given point.
		Assert.Equal(new[] { 5f, 6f, 7f }, digits.Select(d => d.transform.position.x));
	}

	[Fact]
	public void a_background_shows_its_kind_where_it_is_set()
	{
		Play.game();
		background back = Play.all<background>()[0];
		Assert.Equal(new[] { "teeth", "crystal", "basic" }, new[] { 3, 4, 1 }.Select(code =>
		{
			back.setbackground(code);
			return Play.shown(back);
		}));
		back.set_position(new Vector3(1, 2, 10));
		Assert.Equal(new Vector3(1, 2, 10), back.transform.position);
	}

	[Fact]
	public void a_posted_score_reaches_the_server_or_its_error_is_logged()
	{
		GameRunner runner = Play.game();
		HighscoreSaver.url = Play.server();
		// Play.until runs frames and sleeps until the success line appears in the log.
		HighscoreSaver.postScore("ann", "7", runner);
		Assert.True(Play.until(() => Debug.lines.Contains("Post successful, updating scores!")));
		Assert.Contains("ann: 7", HighscoreServer.scores);

		Debug.lines.Clear();
		HighscoreSaver.url = "http://localhost:1/";
		HighscoreSaver.postScore("bob", "8", runner);
		// Here the post must log a line starting "Posting the highscore failed" and never the
		// success line.
		Assert.True(Play.until(() => Debug.lines.Any(l => l.StartsWith("Posting the highscore failed"))));
		Assert.DoesNotContain("Post successful, updating scores!", Debug.lines);
	}

	/// <summary>
	/// Builds an object with a sprite and text named start and a body without gravity, adds T, then
	/// fills T's public Sprite fields, in the order GetFields returns them, with sprites named from
	/// the arguments; Zip drops any extra names or fields.
	/// </summary>
	static T put<T>(params string[] sprites) where T : MonoBehaviour, new()
	{
		GameObject thing = Engine.spawn(new GameObject("thing"));
		thing.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "start" };
		thing.AddComponent<Rigidbody2D>().gravityScale = 0;
		thing.AddComponent<GUIText>().text = "start";
		T component = thing.AddComponent<T>();
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Sprite)).Zip(sprites))
			field.First.SetValue(component, new Sprite { name = field.Second });
		return component;
	}

	[Fact]
	public void animations_cycle_their_frames()
	{
		Engine.load(() => { });
		Explosion explosion = put<Explosion>("e1", "e2", "e3", "e4", "e5");
		// The explosion runs up to e5 and back down to e1.
		Assert.Equal(new[] { "start", "e1", "e2", "e3", "e4", "e5", "e4", "e3", "e2", "e1" }, Play.shown_over(explosion, 100).Take(10));
		threespriteswap swap = put<threespriteswap>("s1", "s2", "s3");
		Assert.Equal(new[] { "start", "s1", "s2", "s3", "s1" }, Play.shown_over(swap, 70).Take(5));
		hideshow blink = put<hideshow>();
		// hideshow swaps between the start sprite and none.
		Assert.Equal(new[] { "start", null, "start", null }, Play.shown_over(blink, 110));
	}

	[Fact]
	public void effects_move_and_go_on_time()
	{
		Engine.load(() => { });
		GameObject[] timed = { put<destroy_in1>().gameObject, put<destroy30>().gameObject, put<power_bar>().gameObject };
		rand_color colour = put<rand_color>();
		random_backward push = put<random_backward>();
		Clouds cloud = put<Clouds>();
		wabble wobble = put<wabble>();
		text label = put<text>();
		Engine.frame();
		// One frame in, random_backward has a leftward speed of 40.02 to 80, and the cloud 1.02 to
		// 2.
		Assert.InRange(push.rigidbody2D.velocity.x, -80, -40.02f);
		Assert.InRange(cloud.rigidbody2D.velocity.x, -2, -1.02f);
		Assert.Equal(1, colour.GetComponent<SpriteRenderer>().color.a);
		Assert.True(colour.transform.position.y < 0);
		Assert.Equal("", label.guiText.text);
		label.set_text("hi");
		Assert.Equal("hi", label.guiText.text);

		Play.frames(2);
		Assert.False(colour);
		Assert.NotEqual(1, wobble.transform.localScale.x);
		Assert.Equal(1, wobble.transform.localScale.y);
		Play.frames(32);
		// Counting frames from the first one, all timed objects live at 35 frames and destroy_in1
		// is gone by 38; power_bar lives at 99 and is gone at 100.
		Assert.Equal(new[] { true, true, true }, timed.Select(t => (bool)t));
		Play.frames(3);
		Assert.Equal(new[] { false, true, true }, timed.Select(t => (bool)t));
		Play.frames(61);
		Assert.True(timed[2]);
		Play.frames(1);
		Assert.Equal(new[] { false, true, false }, timed.Select(t => (bool)t));
		// destroy30 lasts three more seconds but not 3.1.
		Play.seconds(3);
		Assert.True(timed[1]);
		Play.seconds(0.1f);
		Assert.False(timed[1]);
		Play.frames(2740);
		// The cloud survives 2740 more frames but not 2760.
		Assert.True(cloud);
		Play.frames(20);
		Assert.False(cloud);
	}
}
