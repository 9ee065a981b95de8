// A plain stand-in for the engine, not the engine: objects, the frame loop, scenes, GUI, input,
// plain box physics and PlayerPrefs, only as far as the game's scripts, the example host and the
// tests use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static List<GameObject> doomed = new();

		public static void Destroy(Object o) => doomed.Add((GameObject)o);
		public static void DestroyObject(Object o) => Destroy(o);

		// Clones the original's object with its children and scripts, live and awake; a field that
		// points into the original points at the matching part of the clone.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var root = Copy((original as Component)?.gameObject ?? (GameObject)original, null, map);
			root.name += "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			object Map(object v) {
				if (v is Object[] a) {
					a = (Object[])a.Clone();
					for (int i = 0; i < a.Length; i++) a[i] = (Object)Map(a[i]);
					return a;
				}
				return v is Object o && map.TryGetValue(o, out var m) ? m : v;
			}
			var made = map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList();
			foreach (var c in made)
				foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(c, Map(f.GetValue(c)));
			foreach (var c in made.OfType<MonoBehaviour>()) c.Call("Awake");
			return map[original];
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, activeSelf = o.activeSelf };
			map[o] = g;
			map[o.transform] = g.transform;
			if (parent != null) g.transform.SetParent(parent);
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			foreach (var c in o.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var t in o.transform.children) Copy(t.gameObject, g.transform, map);
			return g;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new();
		public string name, tag = "Untagged";
		public int layer;
		public bool activeSelf = true, live;
		public List<Component> components = new();
		public Transform transform;

		// A live object is in the scene; one made with live false is part of a prefab.
		public GameObject(string name, bool live = true) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			if (this.live = live) scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (live) (c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public override string ToString() => name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string ToString() => gameObject.name;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;
		public List<Transform> children = new();

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		// Keeps the world position and rotation.
		public void SetParent(Transform p) {
			var (at, turn) = (position, rotation);
			parent = p;
			p.children.Add(this);
			position = at;
			rotation = turn;
		}

		public void DetachChildren() {
			foreach (var c in children) {
				c.localPosition = c.position;
				c.localRotation = c.rotation;
				c.parent = null;
			}
			children.Clear();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string method, float seconds) => Application.invokes.Add((this, method, Time.time + seconds));

		// The engine calls a script's messages by name.
		internal void Call(string method, params object[] args) => GetType().GetMethod(method)?.Invoke(this, args);
	}

	public class Collider : Component {
		public Vector3 size;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collision {
		public Collider collider;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public class Camera : Component {
		public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

		// Orthographic, looking straight down, the screen's centre under the camera, 0.05 units a pixel.
		public Ray ScreenPointToRay(Vector3 p) =>
			new(transform.position + new Vector3(p.x - Screen.width / 2f, 0, p.y - Screen.height / 2f) * 0.05f, new Vector3(0, -1, 0));
	}

	public static class Physics {
		// A collider is a box of its size around its object's position.
		static IEnumerable<Collider> colliders => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>();

		public static Collider[] OverlapSphere(Vector3 centre, float radius, LayerMask mask) =>
			colliders.Where(c => (mask.value >> c.gameObject.layer & 1) == 1 && Distance(centre, c) <= radius).ToArray();

		static float Distance(Vector3 p, Collider c) {
			float s = 0;
			for (int i = 0; i < 3; i++) {
				float d = Math.Max(Math.Abs(p[i] - c.transform.position[i]) - c.size[i] / 2, 0);
				s += d * d;
			}
			return MathF.Sqrt(s);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);

		// The nearest box that the ray enters ahead of its origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
			hit = default;
			float best = float.MaxValue;
			foreach (var c in colliders) {
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float a = (c.transform.position[i] - c.size[i] / 2 - origin[i]) / direction[i];
					float b = (c.transform.position[i] + c.size[i] / 2 - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near >= 0 && near <= far && near < best) {
					best = near;
					hit = new RaycastHit { point = origin + direction * near, collider = c };
				}
			}
			return hit.collider != null;
		}

		// The host's collision: the scripts of each object get OnCollisionEnter with the other's collider.
		public static void Collide(GameObject a, GameObject b) {
			foreach (var (x, y) in new[] { (a, b), (b, a) })
				foreach (var s in x.components.OfType<MonoBehaviour>().ToList())
					s.Call("OnCollisionEnter", new Collision { collider = (Collider)y.GetComponent(typeof(Collider)) });
		}
	}

	public static class Application {
		// The build's scenes in order, and the host's builder that makes a scene's objects.
		public static string[] levels;
		public static Action<string> build;
		public static string loadedLevelName;
		public static bool quit;
		static string next;
		internal static List<(MonoBehaviour script, string method, float at)> invokes = new();

		public static void LoadLevel(string name) => next = name;
		public static void LoadLevel(int index) => next = levels[index];
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		public static void Quit() => quit = true;

		// One frame: Start, Update, due Invokes and OnGUI of the live, active scripts; then the
		// frame's Destroys and scene load take effect.
		public static void Frame() {
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			GUI.used = false;
			var scripts = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var s in scripts.Where(s => !s.started)) {
				s.started = true;
				s.Call("Start");
			}
			foreach (var s in scripts) s.Call("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.script.gameObject.live) i.script.Call(i.method);
			}
			foreach (var s in scripts) s.Call("OnGUI");
			Input.click = null;
			Input.touches.Clear();
			foreach (var g in Object.doomed) Remove(g);
			Object.doomed.Clear();
			if (next == null) return;
			foreach (var g in GameObject.scene) g.live = false;
			GameObject.scene.Clear();
			loadedLevelName = next;
			next = null;
			build(loadedLevelName);
		}

		static void Remove(GameObject g) {
			g.live = false;
			GameObject.scene.Remove(g);
			foreach (var c in g.transform.children) Remove(c.gameObject);
		}
	}

	public static class Time {
		public static float time, deltaTime = 0.05f;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Input {
		// The frame's click in GUI coordinates (origin top left) and touches in screen coordinates
		// (origin bottom left); the host sets them before the frame.
		public static Vector2? click;
		public static List<Vector2> touches = new();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => new() { position = touches[index] };
		public static bool GetMouseButtonDown(int button) => button == 0 && click != null;
		public static Vector3 mousePosition => new(click.Value.x, Screen.height - click.Value.y, 0);
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class GUI {
		public static GUISkin skin;
		// What this frame drew: kind, rect, and text or texture name.
		public static List<string> drawn = new();
		internal static bool used;

		public static void Label(Rect r, string text) => Draw("label", r, text);
		public static void Label(Rect r, Texture image) => Draw("label", r, image);
		public static void DrawTexture(Rect r, Texture image) => Draw("texture", r, image);
		public static bool Button(Rect r, string text) => Press(r, text);
		public static bool Button(Rect r, Texture image) => Press(r, image);
		static void Draw(string kind, Rect r, object what) => drawn.Add($"{kind} {r} {what}");

		// The first button under the frame's click takes it.
		static bool Press(Rect r, object what) {
			Draw("button", r, what);
			return !used && Input.click is Vector2 c && r.Contains(c) && (used = true);
		}
	}

	// Blank placeholders: a texture is its name.
	public class GUISkin { }

	public class Texture {
		public string name;
		public override string ToString() => name;
	}

	public class Texture2D : Texture { }

	// Kept in a text file of key=value lines: the one PLAYERPREFS names, else playerprefs.txt here.
	public static class PlayerPrefs {
		static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, int> Read() =>
			File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

		public static int GetInt(string key) => Read().GetValueOrDefault(key);

		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
