// The host's part: builds the three scenes in code, as the engine's scene files would hold them,
// and runs them on typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// The index is the level number that Application.LoadLevel takes: 0 is the title, 1 the game
	/// and 2 game over. Engine.Load calls the builder again on each load, so every load starts from
	/// fresh objects.
	/// </summary>
	public static readonly Func<List<GameObject>>[] Levels = { Title, Game, GameOver };

	/// <summary>
	/// A radius of 0, the default, adds no collider, so such objects, like the spawners, never
	/// touch anything.
	/// </summary>
	static GameObject Make(string name, float x, float y, float radius = 0) {
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, y);
		if(radius > 0) made.AddComponent<CircleCollider2D>().radius = radius;
		return made;
	}

	static GameObject Body(GameObject made, float mass, float drag) {
		var body = made.AddComponent<Rigidbody2D>();
		body.mass = mass;
		body.drag = drag;
		return made;
	}

	static List<GameObject> Title() {
		var title = new GameObject("Title");
		var script = title.AddComponent<TitleScript>();
		script.myStyle = new GUIStyle();
		script.playStyle = new GUIStyle();
		script.helpStyle = new GUIStyle();
		return new List<GameObject> { title };
	}

	static List<GameObject> Game() {
		var player = Body(Make("Player", 0, 0, 0.5f), 4, 10);
		player.AddComponent<Animator>();
		player.AddComponent<MoveScript>();
		var shoot = player.AddComponent<ShootScript>();
		var health = player.AddComponent<HealthScript>();
		var scene = new List<GameObject> { player };
		// Each holder is parented to the player and made live, so it follows the player. When
		// played, its AudioSource prints the holder's name, and the tests look for lines such as
		// "(sound) gunshot".
		AudioSource Sound(string name) {
			var holder = new GameObject(name);
			holder.transform.parent = player.transform;
			scene.Add(holder);
			return holder.AddComponent<AudioSource>();
		}
		shoot.shootLoc = Sound("shootloc").gameObject;
		// This is set after parenting, so the world point (0, 0.5) is stored as an offset of 0.5
		// above the player, which starts at the origin.
		shoot.shootLoc.transform.position = new Vector3(0, 0.5f);
		shoot.audio1 = Sound("gunshot");
		health.audio2 = Sound("reload");
		health.audio3 = Sound("hurt");

		// Prefabs: not in the scene, copied by Instantiate.
		shoot.bullet = Body(Make("Bullet", 0, 0, 0.1f), 0.1f, 0);
		shoot.bullet.AddComponent<BulletScript>().player = player;
		GameObject Zombie(string name, float x, float y) {
			var zombie = Body(Make(name, x, y, 0.5f), 1, 30);
			zombie.AddComponent<Animator>();
			zombie.AddComponent<ZombieScript>();
			return zombie;
		}
		var zombiePrefab = Zombie("Zombie", 0, 0);
		// The pick-ups get colliders but no body, so a contact with one needs the other object to
		// have a body.
		GameObject healthLarge = Make("HealthLarge", 0, 0, 0.5f), healthSmall = Make("HealthSmall", 0, 0, 0.5f), ammoUp = Make("AmmoUp", 0, 0, 0.5f);

		scene.Add(Zombie("zombie", 0, 8));
		scene.Add(Make("building", 6, 6, 1.5f));
		scene.Add(Make("barricade", -5, 0, 1));
		foreach(var (x, y) in new[] { (15f, 0f), (-12f, -12f) }) {
			var spawner = Make("Zspawn", x, y).AddComponent<Zspawn>();
			spawner.zombie = zombiePrefab;
			spawner.player = player;
			scene.Add(spawner.gameObject);
		}
		foreach(var (x, y) in new[] { (0f, -6f), (-6f, 6f) }) {
			var spawner = Make("PupSpawn", x, y).AddComponent<PupSpawn>();
			spawner.player = player;
			spawner.ammo = ammoUp;
			spawner.HealthL = healthLarge;
			spawner.HealthS = healthSmall;
			scene.Add(spawner.gameObject);
		}
		return scene;
	}

	static List<GameObject> GameOver() {
		var gameOver = new GameObject("GameOver");
		gameOver.AddComponent<GameOverScript>().gameStyle = new GUIStyle();
		return new List<GameObject> { gameOver };
	}
}

public static class Program {

	// Each line: keys to hold (w a s d space r) for one frame, or for N seconds with a number at the
	// end; a number alone waits; "click TEXT" clicks that button.
	public static void Main() {
		Engine.Begin(Scenes.Levels);
		Show();
		// The step part calls Show even after a click line, because continue still runs it.
		for(string line; (line = Console.ReadLine()) != null; Show()) {
			var words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			if(words.Count > 0 && words[0] == "click") {
				// The trimmed line starts with "click", so cutting five characters leaves the
				// button text: "click Play again?" gives "Play again?".
				Engine.Frame(line.Trim().Substring(5).Trim());
				continue;
			}
			float seconds = 0;
			// Invariant culture makes "0.5" parse the same in any locale. On failure, seconds is
			// 0, which runs one frame.
			if(words.Count > 0 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				words.RemoveAt(words.Count - 1);
			Hold(seconds, words.ToArray());
		}
	}

	// Runs frames with these keys held for that many seconds, at least one frame.
	public static void Hold(float seconds, params string[] keys) {
		// Frames = round(seconds / 0.02): 0.5 gives 25 and 1.9 gives 95. For 0.01, the half rounds
		// to even, giving 0, and the floor of 1 applies.
		for(int frame = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); frame > 0; frame--)
			Engine.Frame(null, keys);
	}

	static void Show() {
		Console.WriteLine($"level {Application.loadedLevel}, time {Time.time:0.00}");
		foreach(var text in Engine.gui) Console.WriteLine("  " + text.Replace("\n", "\n  "));
		foreach(var live in Engine.Live) Console.WriteLine($"  {live.name} {live.transform.position}");
	}
}
