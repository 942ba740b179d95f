using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the scripts, through the scenes as the example builds them, then the rules they rest on.
public class JobTests {

	StringWriter output = new StringWriter();
	GameObject player => GameObject.Find("Player");
	Animator anim => player.GetComponent<Animator>();
	GameObject zombiePrefab => GameObject.Find("Zspawn").GetComponent<Zspawn>().zombie;
	string box => Engine.gui.First(text => text.StartsWith("health"));

	static GameObject[] All(string name) => Engine.Live.Where(live => live.name == name).ToArray();

	static void Spawn(GameObject prefab, int count, Vector3 at) {
		for(int i = 0; i < count; i++) UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
	}

	/// <summary>
	/// Destroy only marks the objects, so they stay live until the end of the next Frame.
	/// </summary>
	static void Remove(params string[] names) {
		foreach(var name in names) foreach(var live in All(name)) UnityEngine.Object.Destroy(live);
	}

	// The game, loaded through the title screen's Play button, with sounds and log lines caught.
	void Game() {
		Console.SetOut(output);
		MoveScript.score = 0;
		Engine.Begin(Scenes.Levels);
		Engine.Frame("Play");
	}

	[Fact]
	public void TitleShowsItsBoxesAndPlayLoadsTheGame() {
		Engine.Begin(Scenes.Levels);
		Engine.Frame(null);
		Assert.Contains("Endless Infection", Engine.gui);
		Assert.Contains("Controls:\nWASD: move\nSpace: shoot\nR: reload", Engine.gui);
		Assert.Contains(Engine.gui, text => text.StartsWith("Created by"));
		Assert.Equal(0, Application.loadedLevel);
		Engine.Frame("Play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WasdPushesThePlayerAndSetsItsDirection() {
		Game();
		// x and y give the expected direction of travel; the dot product with the 50-frame move
		// must be between 1 and 4 units.
		foreach(var (key, direction, x, y) in new[] { ("w", 4, 0, 1), ("d", 2, 1, 0), ("s", 0, 0, -1), ("a", 6, -1, 0) }) {
			var from = player.transform.position;
			Program.Hold(1, key);
			var moved = player.transform.position - from;
			Assert.InRange(moved.x * x + moved.y * y, 1, 4);
			Assert.Equal(direction, anim.GetFloat("Direction"));
			Assert.True(anim.GetBool("isPlaying"));
			Assert.True(anim.GetBool("IsMoving"));
		}
		Engine.Frame(null);
		Assert.False(anim.GetBool("IsMoving"));
		Assert.Contains("Score: 0", Engine.gui);
	}

	[Fact]
	public void DiagonalsSetOddDirectionsOppositeKeysNoneAndIsPlayingWaitsAFrame() {
		Game();
		foreach(var (keys, direction) in new[] { ("w d", 3), ("s d", 1), ("w a", 5), ("s a", 7) }) {
			Engine.Frame(null, keys.Split(' '));
			Assert.Equal(direction, anim.GetFloat("Direction"));
			Assert.False(anim.GetBool("isPlaying"));
			Engine.Frame(null, keys.Split(' '));
			Assert.True(anim.GetBool("isPlaying"));
		}
		Engine.Frame(null, "w", "s");
		Assert.Equal(7, anim.GetFloat("Direction"));
	}

	[Fact]
	public void SpaceFiresFromShootlocTheWayThePlayerLastFaced() {
		Game();
		Program.Hold(0.5f, "d");
		Engine.Frame(null, "space");
		var bullet = GameObject.Find("Bullet(Clone)");
		Assert.Contains("(sound) gunshot", output.ToString());
		Assert.Equal(GameObject.Find("shootloc").transform.position.y, bullet.transform.position.y);
		Assert.True(bullet.transform.position.x > player.transform.position.x);
		Assert.Equal(0, bullet.rigidbody2D.velocity.y);
		Assert.True(bullet.rigidbody2D.velocity.x > 5);
		Remove("Bullet(Clone)");
		Engine.Frame(null, "w", "a");
		Engine.Frame(null);
		Engine.Frame(null, "space");
		var velocity = GameObject.Find("Bullet(Clone)").rigidbody2D.velocity;
		Assert.True(velocity.x < -5);
		Assert.Equal(-velocity.x, velocity.y);
	}

	[Fact]
	public void TwelveRoundsOrRStartAReloadThatRefillsTheClip() {
		Game();
		for(int shot = 0; shot < 12; shot++) {
			Engine.Frame(null, "space");
			Engine.Frame(null);
		}
		Assert.Equal(12, All("Bullet(Clone)").Length);
		Assert.Equal("health: 100\nAmmo: 0", box);
		Engine.Frame(null, "space");
		Assert.Equal(12, All("Bullet(Clone)").Length);
		// This runs 95 frames and then 10 more, so the reload is expected to take about 2 s from
		// the empty clip.
		Program.Hold(1.9f);
		Assert.DoesNotContain("(sound) reload", output.ToString());
		Program.Hold(0.2f);
		Assert.Contains("(sound) reload", output.ToString());
		Assert.Equal("health: 100\nAmmo: 12", box);
		Engine.Frame(null, "space");
		Engine.Frame(null, "r");
		// After r, space is expected not to fire during the reload, so ammo stays at 11 until the
		// reload ends.
		Engine.Frame(null, "space");
		Assert.Equal("health: 100\nAmmo: 11", box);
		Program.Hold(2.1f);
		Assert.Equal("health: 100\nAmmo: 12", box);
	}

	[Fact]
	public void AZombieHurtsAndKnocksThePlayerAwayAndDeathSavesTheScore() {
		Game();
		// The two are 0.8 apart with radii of 0.5 each (reach 1), so the contact fires in the next
		// frame's Touch.
		Spawn(zombiePrefab, 1, new Vector3(0.8f, 0));
		Engine.Frame(null);
		Assert.Contains("(sound) hurt", output.ToString());
		Assert.Contains("ow", output.ToString());
		Remove("Zombie(Clone)");
		Engine.Frame(null);
		Assert.True(player.rigidbody2D.velocity.x < -1);
		Assert.Equal("health: 95\nAmmo: 12", box);
		MoveScript.score = 300;
		// Twenty hits in one physics step take 95 health past 0 to -5.
		Spawn(zombiePrefab, 20, player.transform.position);
		Program.Hold(0.04f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(300, PlayerPrefs.GetInt("Score"));
		Assert.Equal(0, MoveScript.score);
	}

	[Fact]
	public void PickUpsHealUpTo100AndFillAmmoAndAreRemoved() {
		Game();
		var items = GameObject.Find("PupSpawn").GetComponent<PupSpawn>();
		var origin = new Vector3(0, 0);
		// Each row spawns zombies and then an item at the origin. With 5 per hit, the first row's
		// 11 hits leave 45, and the large item is expected to bring that to 95; the later rows
		// check the cap at 100.
		foreach(var (zombies, item, shown) in new[] { (11, items.HealthL, 95), (0, items.HealthS, 100), (2, items.HealthS, 100), (1, items.HealthL, 100) }) {
			Spawn(zombiePrefab, zombies, origin);
			Spawn(item, 1, origin);
			Program.Hold(0.04f);
			Assert.Equal("health: " + shown + "\nAmmo: 12", box);
		}
		Spawn(items.ammo, 1, origin);
		Program.Hold(0.04f);
		Assert.Equal("health: 100\nAmmo: 24", box);
		Assert.DoesNotContain(Engine.Live, live => live.name.EndsWith("(Clone)") && !live.name.StartsWith("Zombie"));
	}

	[Fact]
	public void BulletsStopAtBuildingsAndBarricadesOrAfterFourSeconds() {
		Game();
		// Shots go left toward the barricade at (-5, 0), up-right toward the building at (6, 6),
		// and down at nothing, so one bullet is expected to remain after a second.
		foreach(var keys in new[] { "a", "w d", "s" }) {
			Engine.Frame(null, keys.Split(' '));
			Engine.Frame(null, "space");
		}
		Program.Hold(1);
		Assert.Single(All("Bullet(Clone)"));
		Program.Hold(2.8f);
		Assert.Single(All("Bullet(Clone)"));
		Program.Hold(0.3f);
		Assert.Empty(All("Bullet(Clone)"));
	}

	[Fact]
	public void ZombiesChaseThePlayerAndPushHarderWhenStuck() {
		Game();
		Spawn(zombiePrefab, 1, new Vector3(-3, -3));
		var zombie = GameObject.Find("zombie").rigidbody2D;
		var chaser = GameObject.Find("Zombie(Clone)").rigidbody2D;
		// Drag 30 over a 0.02 step gives a damp of 1.6. Since Frame computes v' = (v + F * dt / m)
		// / damp, v' * damp - v is one frame's push.
		var damp = 1 + zombie.drag * Time.deltaTime;
		Engine.Frame(null);
		// The velocity starts at 0, so this is the first frame's push. The zombie is above the
		// player at (0, 8), so the push is negative.
		var push = zombie.velocity.y * damp;
		var before = (zombie.velocity.y, chaser.velocity.x);
		Engine.Frame(null);
		// In the second frame, both zombies are expected to push twice as hard, the chaser along
		// +x toward the player; in the third frame, the push returns to its plain size.
		Assert.Equal(2 * push, zombie.velocity.y * damp - before.Item1, 4);
		Assert.Equal(-2 * push, chaser.velocity.x * damp - before.Item2, 4);
		before.Item1 = zombie.velocity.y;
		Engine.Frame(null);
		Assert.Equal(push, zombie.velocity.y * damp - before.Item1, 4);
		Assert.True(push < 0);
		Program.Hold(1);
		Assert.Equal(0, zombie.velocity.x);
		Assert.Equal(0, zombie.GetComponent<Animator>().GetFloat("Direction"));
		Assert.Equal(3, chaser.GetComponent<Animator>().GetFloat("Direction"));
		Assert.True(chaser.transform.position.x > -3 && chaser.transform.position.y > -3);
	}

	[Fact]
	public void FiveBulletsKillAZombieForAHundredPoints() {
		Game();
		var zombie = GameObject.Find("zombie");
		var bullet = player.GetComponent<ShootScript>().bullet;
		// A frame runs first so that the level's scripts have had Start before the bullets arrive.
		Engine.Frame(null);
		for(int hit = 0; hit < 5; hit++) {
			Assert.NotNull(GameObject.Find("zombie"));
			Spawn(bullet, 1, zombie.transform.position);
			Program.Hold(0.04f);
			Assert.Empty(All("Bullet(Clone)"));
			Assert.True(zombie.rigidbody2D.velocity.y > 0);
		}
		Assert.Null(GameObject.Find("zombie"));
		Assert.Equal(100, MoveScript.score);
		Assert.Contains("(sound) shootloc", output.ToString());
	}

	// Each zombie spawner's spawn times, until the given time; each zombie is removed once seen.
	static float[][] ZombieSpawns(float until) {
		var spawners = All("Zspawn");
		var times = spawners.Select(spawner => new System.Collections.Generic.List<float>()).ToArray();
		while(Time.time < until) {
			Engine.Frame(null);
			foreach(var zombie in All("Zombie(Clone)")) {
				// Clones are expected exactly at a spawner's position; otherwise FindIndex gives
				// -1 and indexing throws. Time.time here is the end of the frame that spawned the
				// clone.
				times[Array.FindIndex(spawners, spawner => spawner.transform.position.Equals(zombie.transform.position))].Add(Time.time);
				// The clone is marked now and gone at the end of the next frame, so each one is
				// counted once.
				UnityEngine.Object.Destroy(zombie);
			}
		}
		return times.Select(list => list.ToArray()).ToArray();
	}

	[Fact]
	public void ZombieSpawnersSpawnAfter8To14SecondsThen15To29Apart() {
		Game();
		Remove("zombie");
		foreach(var times in ZombieSpawns(60)) {
			Assert.InRange(times[0], 8, 15.1f);
			Assert.InRange(times.Length, 2, 4);
			foreach(var (first, next) in times.Zip(times.Skip(1))) Assert.InRange(next - first, 15, 30.1f);
		}
	}

	[Fact]
	public void NoZombieSpawnsWhileThePlayerIsNear() {
		Game();
		Remove("zombie");
		var near = All("Zspawn")[0].transform.position;
		// An offset of (-9, -9) from the spawner is farther in a straight line than the (-11, 0)
		// below, yet the first is expected to block spawning and the second is not.
		player.transform.position = near - new Vector3(9, 9);
		Assert.Empty(ZombieSpawns(20)[0]);
		player.transform.position = near - new Vector3(11, 0);
		// The spawn is expected in the first frame after the player moves away, since the
		// spawner's wait had already run out while it was blocked.
		Assert.Equal(20.02f, ZombieSpawns(20.03f)[0].Single(), 3);
	}

	[Fact]
	public void PowerUpSpawnersSpawnOneItemAgainOnlyAfterThePlayerCameNear() {
		Game();
		Remove("zombie", "Zspawn");
		var spawners = All("PupSpawn");
		string[] Items(GameObject spawner) => Engine.Live.Where(live => live.name.EndsWith("(Clone)") && live.transform.position.Equals(spawner.transform.position)).Select(live => live.name).ToArray();
		Program.Hold(29.9f);
		Assert.Empty(Items(spawners[0]));
		Program.Hold(15);
		var item = Assert.Single(Items(spawners[0]));
		Assert.Contains(item, new[] { "HealthLarge(Clone)", "AmmoUp(Clone)", "HealthSmall(Clone)" });
		Assert.Single(Items(spawners[1]));
		Program.Hold(45);
		Assert.Single(Items(spawners[0]));
		// This puts the player two units below the item, beyond the reach of 1, so the player
		// comes near without picking it up.
		player.transform.position = spawners[0].transform.position - new Vector3(0, 2);
		Engine.Frame(null);
		player.transform.position = new Vector3(0, 0);
		Program.Hold(29.9f);
		Assert.Single(Items(spawners[0]));
		Program.Hold(15);
		// Spawner 0 is expected to make a second item of the same kind, while spawner 1 makes
		// none, because the player never came near it.
		Assert.Equal(new[] { item, item }, Items(spawners[0]));
		Assert.Single(Items(spawners[1]));
	}

	[Fact]
	public void GameOverShowsTheSavedScoreAndPlayAgainLoadsTheGame() {
		Game();
		MoveScript.score = 700;
		// Three frames are expected to reach level 2 and draw its box with the saved score.
		Spawn(zombiePrefab, 20, player.transform.position);
		Program.Hold(0.06f);
		Assert.Contains("GAME OVER\n\nScore: 700", Engine.gui);
		Engine.Frame("Play again?");
		Assert.Equal(1, Application.loadedLevel);
	}
}
