// One test a job, each through the scenes as example/ builds them and the stand-in's frame loop.
// The engine's state is shared, so the tests stay in this one class and run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	// Loads the level, with no script of the last one left, and fresh PlayerPrefs (key=value lines), then plays the host's commands.
	static void Go(string level, string prefs, params string[] commands) {
		// Each call writes a new temp file, and PlayerPrefs reads the variable on every call, so
		// no prefs carry over between tests or Go calls.
		var path = Path.GetTempFileName();
		File.WriteAllText(path, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", path);
		Program.Setup();
		// Clearing the scene keeps the last test's scripts from running in the loading frame.
		GameObject.scene.Clear();
		Application.LoadLevel(level);
		// The load happens at the end of this frame, so the commands start in the new scene.
		Application.Frame();
		Play(commands);
	}

	static void Play(params string[] commands) {
		foreach (var c in commands) Program.Run(c);
	}

	static T Get<T>(string name) where T : Component => (T)Program.Find(name).GetComponent(typeof(T));
	static bool Drawn(string what) => GUI.drawn.Any(d => d.EndsWith(what));
	static int Count(string name) => GameObject.scene.Count(g => g.name == name);

	[Fact]
	public void MenuShowsRecordsOpensStoreStartsAndQuits() {
		Go("menu", "records=7", "click 250 230");
		Assert.True(Drawn("max. Kill:7"));
		Play("click 300 260");
		Assert.True(Drawn("Records") && Drawn("Quit the game"));
		// OpenURL only prints, so the output is captured to see the link.
		var output = new StringWriter();
		Console.SetOut(output);
		Play("click 450 230");
		Assert.Contains("open https://play.google.com/store/apps/details", output.ToString());
		Play("click 650 230");
		Assert.True(Application.quit);
		// quit is static, and Run stops showing frames once it is set, so it is reset before going
		// on.
		Application.quit = false;
		Play("click 50 230");
		Assert.Equal("selest", Application.loadedLevelName);
	}

	[Fact]
	public void ShopSellsOnlyWhatTheBalanceCoversAndPicksTheTank() {
		Go("selest", "finanse=100", "off tank0", "on tank1");
		// One square for each point of tank1: 3 hitpoint, 4 damage and 3 speed.
		Assert.Equal(3 + 4 + 3, GUI.drawn.Count(d => d.EndsWith("square")));
		Assert.True(Drawn("150 $") && Drawn("   100"));
		// With 100 against a price of 150, the buy click changes nothing.
		Play("click 750 430");
		Assert.Equal((0, 100), (PlayerPrefs.GetInt("tank1"), PlayerPrefs.GetInt("finanse")));
		Assert.True(Drawn("buy"));
		Go("selest", "finanse=200", "off tank0", "on tank1", "click 750 430");
		Assert.Equal((1, 50), (PlayerPrefs.GetInt("tank1"), PlayerPrefs.GetInt("finanse")));
		Assert.True(Drawn("pick") && Drawn("   50"));
		// Unlike Run, a frame run directly adds no later frame, in which the load scene's own
		// script would already run.
		Input.click = new Vector2(750, 430);
		Application.Frame();
		Assert.Equal((1, "load"), (PlayerPrefs.GetInt("nambe"), Application.loadedLevelName));
		Go("selest", "", "click 50 430");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenLeadsIntoTheBattleWithThePickedTurret() {
		Go("load", "nambe=1");
		Application.Frame();
		Assert.True(Drawn("loading...."));
		Play("wait 0.05");
		Assert.Equal("scene1", Application.loadedLevelName);
		Assert.Equal(1, Count("tower1(Clone)"));
		// Children keep their names in the clone, so the enemies are counted as enemy0 and enemy1.
		Assert.Equal((1, 1, 0), (Count("enemy0"), Count("enemy1"), Count("level-spawner")));
	}

	[Fact]
	public void CannonFiresFlashBulletAndShellThenReloads() {
		Go("scene1", "", "wait 0.1", "click 750 430");
		Assert.Equal(1, Count("flash(Clone)"));
		Assert.Equal(40, Get<Bullet>("bullet(Clone)").damage);
		Assert.Equal(new Vector3(5, 0, 0), Get<Rigidbody>("shell(Clone)").velocity);
		Assert.False(Drawn("fire"));
		Play("wait 3");
		Assert.True(Drawn("fire"));
	}

	[Fact]
	public void MachineGunFiresOnItsButtonOncePerReload() {
		// The second touch falls within the 0.5 s reload, so there is still only one bullet.
		Go("scene1", "", "wait 0.1", "touch 660 400", "touch 660 400");
		Assert.Equal(1, Count("bullet(Clone)"));
		// A touch away from the button fires nothing, even with the reload over.
		Play("wait 0.5", "touch 100 100");
		Assert.Equal(1, Count("bullet(Clone)"));
		Play("touch 660 400");
		Assert.Equal(2, Count("bullet(Clone)"));
	}

	[Fact]
	public void TwinGunFiresItsSecondBarrelHalfAReloadBehind() {
		Time.time = 10;
		Go("scene1", "nambe=1", "wait 0.1", "touch 660 400");
		float[] Barrels() => GameObject.scene.Where(g => g.name == "bullet(Clone)").Select(g => g.transform.position.x).ToArray();
		Assert.Equal(new[] { -0.5f }, Barrels());
		Play("wait 0.5", "touch 660 400");
		Assert.Equal(new[] { -0.5f, 0.5f }, Barrels());
		Play("wait 0.5", "touch 660 400");
		Assert.Equal(new[] { -0.5f, 0.5f, -0.5f }, Barrels());
		Play("wait 3", "touch 660 400");
		Assert.Equal(new[] { -0.5f, 0.5f, -0.5f, -0.5f }, Barrels());
	}

	[Fact]
	public void RocketRackLaunchesAtTheSightAndRocketsHurtWhatTheyHit() {
		Go("scene1", "nambe=1", "wait 0.1", "touch 750 340");
		// enemy0's box, 2 deep around z 10, begins at z 9 on the sight's line.
		Assert.Equal(new Vector3(0, 0.5f, 9), Get<Rocket>("rocket(Clone)").target);
		Assert.False(Program.Find("rack0").activeSelf);
		Play("wait 2", "touch 750 340", "touch 750 340");
		Assert.Equal(2, Count("rocket(Clone)"));
		Play("wait 1.5", "touch 750 340");
		Assert.Equal(2, Count("rocket(Clone)"));
		Play("wait 0.5");
		Assert.True(Program.Find("rack1").activeSelf);
		Play("touch 750 340");
		Assert.Equal(3, Count("rocket(Clone)"));
		Play("move Player 4 0 0", "spawn enemy-rocket 4 0 10");
		// With the Player moved to x 4, a rocket spawned at z 10 turns to face along -z.
		Assert.True((Program.Find("enemy-rocket(Clone)").transform.rotation * Vector3.forward).z < -0.99f);
		Play("hit enemy-rocket(Clone) Player");
		Assert.Equal(60, Get<Hit_Point>("Player").hp);
		Assert.Equal((0, 1), (Count("enemy-rocket(Clone)"), Count("explosion(Clone)")));
	}

	[Fact]
	public void BulletsHurtTheirTargetsAndExplode() {
		Go("scene1", "", "wait 0.1", "spawn bullet 0 0 8", "hit bullet(Clone) enemy0", "spawn enemy-shell 0 0 2", "hit enemy-shell(Clone) Player");
		// The bullet's 10 takes enemy0 from 100 to 90, and the enemy shell's 30 takes the Player
		// from 100 to 70.
		Assert.Equal((90, 70f), (Get<HitPointEnemi>("enemy0").hp, Get<Hit_Point>("Player").hp));
		Assert.Equal((0, 0, 2), (Count("bullet(Clone)"), Count("enemy-shell(Clone)"), Count("explosion(Clone)")));
	}

	[Fact]
	public void KillsAddFundsAndSaveOnlyNewHighs() {
		Go("scene1", "records=1\nfinanse=100", "wait 0.1");
		// Killing enemy0 adds its prise of 75 to funds of 100, giving 175.
		Get<HitPointEnemi>("enemy0").HP(100);
		Play("wait 0.1");
		var cill = Get<Cill>("cill");
		Assert.Equal((0, 1, 175), (Count("enemy0"), cill.cill, cill.Funds));
		Assert.Equal((1, 175), (PlayerPrefs.GetInt("records"), PlayerPrefs.GetInt("finanse")));
		Get<HitPointEnemi>("enemy1").HP(150);
		Play("wait 0.1");
		// enemy1's 75 brings funds to 250, and two kills beat the record of 1.
		Assert.Equal((2, 250), (PlayerPrefs.GetInt("records"), PlayerPrefs.GetInt("finanse")));
		// Values lower than the saved ones leave the saved values unchanged.
		cill.cill = 0;
		cill.Funds = 10;
		Play("wait 0.1");
		Assert.Equal((2, 250), (PlayerPrefs.GetInt("records"), PlayerPrefs.GetInt("finanse")));
	}

	[Fact]
	public void PlayerHpBarFollowsThePercentageAndZeroEndsTheBattle() {
		Go("scene1", "", "wait 0.1");
		var player = Get<Hit_Point>("Player");
		// The bar is 3.2 pixels a hit point, 320 when full. At 74 hp it is 236.8 and green, at 73
		// it turns yellow, at 45 it is still yellow at 144, and at 44 it is red at 140.8.
		foreach (var (damage, bar) in new[] { (26, "(0, 0, 236.8, 80) hp-green"), (1, "(0, 0, 233.6, 80) hp-yellow"),
				(28, "(0, 0, 144, 80) hp-yellow"), (1, "(0, 0, 140.8, 80) hp-red") }) {
			player.TakeDamage(damage);
			Play("wait 0.05");
			Assert.True(Drawn(bar), bar);
		}
		player.TakeDamage(44);
		Play("wait 0.05");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MinesArePlacedOnlyOnTerrainThenReload() {
		Go("scene1", "", "wait 0.1", "click 750 230");
		Assert.False(Drawn("mine"));
		// The screen's centre casts down at x 0, z 0. The Player's box top at y 1 is hit there
		// before the terrain, so no mine is placed.
		Play("click 400 240");
		Assert.Equal(0, Count("mine(Clone)"));
		Play("click 100 100");
		Assert.Equal(new Vector3(-15, 0, 7), Program.Find("mine(Clone)").transform.position);
		// With a 5 s reload, the mine button is still hidden after 4.5 s and back after 5.
		Play("wait 4.5");
		Assert.False(Drawn("mine"));
		Play("wait 0.5");
		Assert.True(Drawn("mine"));
	}

	[Fact]
	public void EnemiesSwitchLayerNearThePlayer() {
		Go("scene1", "", "wait 0.1", "move enemy1 5 0 0");
		// At x 5, enemy1 is 4 units from the Player's box, inside radius 5; at x 9 it is 8 away.
		Assert.Equal(10, Program.Find("enemy1").layer);
		Play("move enemy1 9 0 0");
		Assert.Equal(9, Program.Find("enemy1").layer);
	}

	[Fact]
	public void TimedObjectsGoAfterTheirTimeOutAndDetachedChildrenStay() {
		Go("scene1", "", "wait 0.1", "spawn explosion 0 0 0", "wait 0.8");
		// Short of 1 s both remain. Then the explosion goes, and its detached smoke stays until
		// its own 3 s.
		Assert.Equal((1, 1), (Count("explosion(Clone)"), Count("smoke")));
		Play("wait 0.2");
		Assert.Equal((0, 1), (Count("explosion(Clone)"), Count("smoke")));
		Play("wait 2");
		Assert.Equal(0, Count("smoke"));
	}
}
