// The example host: plays the engine's part for the game. It builds each of the four scenes from
// the scripts of src/ when it is loaded, runs the stand-in's frame loop, takes commands from
// standard input and prints what each frame draws. Textures are blank, named by their role.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	// The current scene's prefabs by name, for the spawn command.
	public static Dictionary<string, GameObject> prefabs = new();

	static void Main() {
		// Setup has to come first: LoadLevel(0) reads Application.levels, and the frame's end
		// calls Application.build.
		Setup();
		Application.LoadLevel(0);
		// LoadLevel only records the name. This frame ends by clearing the scene and calling
		// Build("menu"), so the menu's scripts first run in the frame that Show adds.
		Application.Frame();
		Show();
		// Stops at the end of input or once a script calls Application.Quit.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Setup() {
		Application.levels = new[] { "menu", "selest", "load", "scene1" };
		Application.build = Build;
	}

	// One command, then one frame without input, whose drawing is printed.
	public static void Run(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
				// A click is given in GUI coordinates. A touch is flipped into screen ones, so
				// "touch 660 400" becomes (660, 80). Either input lasts one frame, and that frame
				// clears it, so Show's printed frame sees none.
				case "click": Input.click = new Vector2(F(1), F(2)); Application.Frame(); break;
				case "touch": Input.touches.Add(new Vector2(F(1), Screen.height - F(2))); Application.Frame(); break;
				// Turns seconds into frames of 0.05 s each: "wait 0.5" runs 10 frames and "wait
				// 0.05" runs one, and Show then adds one more.
				case "wait": for (int i = (int)Math.Round(F(1) / Time.deltaTime); i > 0; i--) Application.Frame(); break;
				// This command and those below run no frame of their own, so any Destroy they
				// cause takes effect in Show's frame.
				case "hit": Physics.Collide(Find(w[1]), Find(w[2])); break;
				// Only the current scene's prefabs are found, since Build clears the dictionary on
				// each load.
				case "spawn": Object.Instantiate(prefabs[w[1]], new Vector3(F(2), F(3), F(4)), Quaternion.identity); break;
				case "move": Find(w[1]).transform.position = new Vector3(F(2), F(3), F(4)); break;
				case "on": case "off": Find(w[1]).SetActive(w[0] == "on"); break;
				case "ls": List(); break;
				default: Console.WriteLine("unknown command: " + w[0]); return;
			}
		} catch (KeyNotFoundException) {
			Console.WriteLine("unknown name: " + line);
			return;
		}
		if (!Application.quit) Show();
	}

	static void Show() {
		// Frame clears GUI.drawn at its start, so only this frame's drawing is printed.
		Application.Frame();
		foreach (var d in GUI.drawn) Console.WriteLine("  " + d);
	}

	// The live object of that name; where names repeat, the newest.
	public static GameObject Find(string name) => GameObject.scene.LastOrDefault(g => g.name == name) ?? throw new KeyNotFoundException(name);

	static void List() {
		// DeclaredOnly lists just the fields a script's own class declares, and an array field
		// prints as its items joined by commas.
		foreach (var g in GameObject.scene)
			Console.WriteLine($"{g.name} tag={g.tag} layer={g.layer} at {g.transform.position}{(g.activeInHierarchy ? "" : " off")}" +
				string.Concat(g.components.OfType<MonoBehaviour>().Select(s => " | " + s.GetType().Name + string.Concat(
					s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Select(f => $" {f.Name}={(f.GetValue(s) is Array a ? "[" + string.Join(",", a.Cast<object>()) + "]" : f.GetValue(s))}")))));
	}

	static Texture2D T(string name) => new() { name = name };

	// A prefab part, at a position under its parent; a part with no parent is a prefab of the scene.
	static GameObject Part(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		// With live false the part stays out of the scene, so it gets no frames and no Awake until
		// Instantiate copies it.
		var g = new GameObject(name, false);
		// Only root parts become spawnable. A second root of the same name would replace the
		// first.
		if (parent == null) prefabs[name] = g;
		else g.transform.SetParent(parent.transform);
		// Set after SetParent, so x, y and z are world coordinates, which the position setter
		// turns into local ones.
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, float size) {
		g.AddComponent<Collider>().size = new Vector3(size, size, size);
		return g;
	}

	static TimedObjectDestructor Timed(GameObject g, float timeOut) {
		var d = g.AddComponent<TimedObjectDestructor>();
		d.timeOut = timeOut;
		return d;
	}

	public static void Build(string level) {
		Console.WriteLine("scene " + level);
		// Build runs after the scene list is cleared, so spawn sees only this scene's prefabs.
		prefabs.Clear();
		if (level == "menu") new GameObject("menu").AddComponent<Menu>();
		if (level == "load") new GameObject("load").AddComponent<Load>();
		if (level == "selest") {
			for (int n = 0; n < 2; n++) {
				var tank = new GameObject("tank" + n).AddComponent<ShopItem>();
				tank.nambe = n;
				// Tank 0 costs 0 and has 4 hitpoint, 2 damage and 3 speed. Tank 1 costs 150 and
				// has 3, 4 and 3.
				tank.price = 150 * n;
				tank.hitpoint = 4 - n;
				tank.damage = 2 + 2 * n;
				tank.speed = 3;
				tank.texture = new[] { "hitpoint", "damage", "speed", "square", "coin", "stats", "buy", "pick", "back" }.Select(T).ToArray();
				tank.gameObject.SetActive(n == 0);
			}
			new GameObject("stats").AddComponent<Stats>().stats = new[] {
				"tank0: cannon, machine gun and mines", "tank1: cannon, twin gun and rockets", "kills earn funds" };
		}
		if (level == "scene1") Battle();
	}

	// World x right, z ahead, y up; the turret stands at the player, the camera above looks down.
	static void Battle() {
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		// The camera is at x 0, z 0 and maps 0.05 units a pixel. A click at (100, 100) becomes
		// screen (100, 380), which gives a ray down at x -15, z 7.
		camera.transform.position = new Vector3(0, 20, 0);
		var terrain = new GameObject("terrain") { tag = "terrain" };
		terrain.AddComponent<Collider>().size = new Vector3(100, 1, 100);
		// The box is 1 high and centred at y -0.5, so its top face is the ground at y 0.
		terrain.transform.position = new Vector3(0, -0.5f, 0);
		var cill = new GameObject("cill") { tag = "cill" }.AddComponent<Cill>();
		cill.text = T("kills");
		cill.text2 = T("coin");
		var hp = Box(new GameObject("Player") { tag = "Player", layer = 8 }, 2).AddComponent<Hit_Point>();
		hp.hp = 100;
		hp.HpF = T("hp-frame");
		hp.HpG = T("hp-green");
		hp.HpE = T("hp-yellow");
		hp.HpR = T("hp-red");

		var explosion = Part("explosion");
		Timed(explosion, 1).detachChildren = true;
		Timed(Part("smoke", explosion), 3);
		var flash = Part("flash");
		Timed(flash, 0.2f);
		var shell = Part("shell");
		Timed(shell, 2);
		var body = shell.AddComponent<Rigidbody>();
		var mine = Part("mine");
		GameObject Shot(string name, int damage, bool tagTarget) {
			var b = Box(Part(name), 0.2f).AddComponent<Bullet>();
			b.damage = damage;
			b.tagTarget = tagTarget;
			b.expl = explosion;
			return b.gameObject;
		}
		var bullet = Shot("bullet", 10, false);
		Shot("enemy-shell", 30, true);
		GameObject Launch(string name, int damage) {
			var r = Box(Part(name), 0.3f).AddComponent<Rocket>();
			r.damage = damage;
			r.speed = 20;
			r.expl = explosion;
			return r.gameObject;
		}
		var rocket = Launch("rocket", 50);
		Launch("enemy-rocket", 40);

		// Both towers get the cannon. tower0 adds the machine gun and the mine helper, and tower1
		// adds the twin gun and the rocket rack.
		var towers = new[] { Part("tower0"), Part("tower1") };
		foreach (var t in towers) {
			var gan = t.AddComponent<GanFire>();
			gan.damage = 40;
			gan.mf = flash;
			gan.bb = bullet;
			gan.ft = Part("muzzle", t, 0, 1, 3).transform;
			gan.shell = body;
			gan.shellTransform = Part("breech", t, 0, 1, 0).transform;
			gan.reload = 3;
			gan.textureGui = T("fire");
		}
		var mg = towers[0].AddComponent<MGFire>();
		mg.mf = flash;
		mg.bb = bullet;
		mg.ft = Part("mg-muzzle", towers[0], 0.5f, 1, 2).transform;
		mg.reload = 0.5f;
		mg.textureGui = T("mg");
		var help = towers[0].AddComponent<WeaponHelp>();
		help.texture = new[] { null, T("mine") };
		help.objectWeapon = new[] { mine };
		help.reload = new[] { 5f };
		var twin = towers[1].AddComponent<Fire2Gan>();
		twin.MuzzleFlash = flash;
		twin.BulletPrefab = bullet;
		twin.FireTransform = Part("left-muzzle", towers[1], -0.5f, 1, 2).transform;
		twin.SecondFireTransform = Part("right-muzzle", towers[1], 0.5f, 1, 2).transform;
		twin.reload = 1;
		twin.textureGui = T("twin");
		var rack = towers[1].AddComponent<RFire>();
		rack.rc = rocket;
		rack.ft = new[] { Part("rack0", towers[1], -1, 1.5f, 0), Part("rack1", towers[1], 1, 1.5f, 0) };
		// Straight ahead of the sight at x 0, y 0.5, along z, lies enemy0's box, whose near face
		// is at z 9.
		rack.targetPoint = Part("sight", towers[1], 0, 0.5f, 1.5f).transform;
		rack.reload = 2;
		rack.textureGui = T("rockets");
		new GameObject("spawner").AddComponent<InstTower>().tower = towers;

		// One enemy straight ahead of the sight, one off to the side.
		var level = Part("level");
		for (int n = 0; n < 2; n++) {
			// enemy0 stands at (0, 0, 10) and enemy1 at (8, 0, 0). When the level prefab is copied
			// only its root gets (Clone), so the live enemies keep these names.
			var e = Box(Part("enemy" + n, level, 8 * n, 0, 10 - 10 * n), 2);
			e.tag = "enemi";
			e.layer = 9;
			var enemy = e.AddComponent<HitPointEnemi>();
			enemy.hp = 100;
			enemy.prise = 75;
			var near = e.AddComponent<ProximityLayerSwitcher>();
			near.radius = 5;
			near.layer = 1 << 8;
		}
		new GameObject("level-spawner").AddComponent<Lvl_Bild>().lvlBild = level;
	}
}
