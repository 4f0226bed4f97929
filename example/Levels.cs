/*
 * The engine's part that its scenes hold: registers level 0, the splash with loadin10, and level
 * "DonkeyWalrus_jetpack2", the game with "Main Camera" and "GameRunner" and the prefabs that the
 * scripts instantiate. Sprites are blank placeholders named after their fields.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Level builders that Engine.load runs after emptying the scene; only objects passed to
/// Engine.spawn join it, and the rest stay templates for Instantiate to copy.
/// </summary>
public static class Levels
{
	public static void register()
	{
		Engine.levels["0"] = () => Engine.spawn(new GameObject("splash")).AddComponent<loadin10>();
		Engine.levels["DonkeyWalrus_jetpack2"] = game;
	}

	static void game()
	{
		Engine.spawn(new GameObject("Main Camera")).AddComponent<Camera>().orthographicSize = 8;
		// The runner's fields below hold templates; Instantiate clones their components
		// memberwise, so arrays and sprites set here are shared by every clone.
		GameRunner runner = Engine.spawn(new GameObject("GameRunner")).AddComponent<GameRunner>();
		runner.guistyle = new GUIStyle();
		runner.guistyle2 = new GUIStyle();

		runner.DonkeyWalrus = prefab("DonkeyWalrus");
		runner.DonkeyWalrus.tag = "Player";
		// Starts without gravity (the tests see 3.5 from step 90); the collider keeps the stub's
		// default 1 by 1 box.
		runner.DonkeyWalrus.AddComponent<Rigidbody2D>().gravityScale = 0;
		runner.DonkeyWalrus.AddComponent<Collider2D>();
		runner.DonkeyWalrus.AddComponent<AudioSource>();
		WalrusDonkey donkey = with_sprites<WalrusDonkey>(runner.DonkeyWalrus);
		donkey.explosion = prefab("explosion");
		with_sprites<Explosion>(donkey.explosion);
		donkey.RunDonkey = prefab("RunDonkey");
		donkey.RunDonkey.AddComponent<IncreaseScale>();

		GameObject obstacle = prefab("obstacle");
		obstacle.tag = "Obstacle";
		// The 1.5 box matches the 1.5 units that cave x positions are scaled by.
		obstacle.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
		Obstacle pieces = obstacle.AddComponent<Obstacle>();
		pieces.sprites = new Sprite[50];
		// Fills only types 10-19, 30-39 and 40-49 (kind 30 gives cave30 to cave39); the other
		// slots of the 50 stay null.
		foreach (int kind in new[] { 10, 30, 40 })
			for (int type = kind; type < kind + 10; type++) pieces.sprites[type] = sprite("cave" + type);
		runner.cave_manager = new GameObject("cave_manager");
		runner.cave_manager.AddComponent<CaveManager>().obstacles = obstacle;

		runner.scoremanager = new GameObject("scoremanager");
		runner.scoremanager.AddComponent<ScoreManager>().digit = prefab("digit");
		// The digit template gets its custom_score before any frame, so the clones that
		// ScoreManager.Start makes carry it and its sprites.
		with_sprites<custom_score>(runner.scoremanager.GetComponent<ScoreManager>().digit);

		runner.coin_manager = new GameObject("coin_manager");
		GameObject coin = prefab("coin");
		coin.AddComponent<Collider2D>();
		with_sprites<Coin>(coin);
		// Must follow with_sprites, which fills Coin.coin; the renderer then shows that Sprite
		// object instead of the one prefab gave it.
		coin.GetComponent<SpriteRenderer>().sprite = coin.GetComponent<Coin>().coin;
		runner.coin_manager.AddComponent<CoinManager>().coin = coin;

		runner.background = prefab("background");
		with_sprites<background>(runner.background);
		runner.life_background = new GameObject("life_background");
		runner.life_background.AddComponent<lifebarbackground>();
		runner.lifebar = prefab("lifebar");
		runner.TitleHeader = prefab("TitleHeader");
		runner.snakebutt = prefab("snakebutt");
		runner.crystal_entrance = prefab("crystal_entrance");
		runner.cloud_portal = prefab("cloud_portal");
	}

	static Sprite sprite(string name)
	{
		return new Sprite { name = name };
	}

	static GameObject prefab(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<SpriteRenderer>().sprite = sprite(name);
		return g;
	}

	/// <summary>
	/// Fills each public field whose type is exactly Sprite; arrays such as Obstacle.sprites are
	/// skipped, hence the loop in game.
	/// </summary>
	static T with_sprites<T>(GameObject g) where T : Component, new()
	{
		T component = g.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(Sprite)) field.SetValue(component, sprite(field.Name));
		return component;
	}
}
