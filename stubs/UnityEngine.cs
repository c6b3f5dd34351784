// Stand-in for the Unity 4 engine (UnityEngine): only the members the game's scripts call, in their
// plainest working form, plus the scenes, frame loop and input that the host drives (Engine, Input).
// Nothing is rendered: what a player would hear or see outside the GUI is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>A copy of the object, with copies of its components, added to the scene.</summary>
		public static Object Instantiate(Object original)
		{
			// Anything but a GameObject throws an invalid cast in this stub, unlike Unity, which
			// clones any Object. Only the transform's position is carried over, and each component
			// is a shallow memberwise copy.
			var o = (GameObject)original;
			var copy = new GameObject(o.name + "(Clone)") { tag = o.tag, active = o.active };
			copy.transform.position = o.transform.position;
			foreach (var c in o.components.Skip(1))
				copy.components.Add(c.CopyTo(copy));
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public void SetActive(bool value) { active = value; }
		/// <summary>
		/// A script added here gets Awake and Start only at the next Load or Frame in this stub,
		/// unlike Unity, which calls Awake inside AddComponent.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		/// <summary>
		/// A message with no receiving method is silently ignored in this stub, unlike Unity, which
		/// by default logs an error.
		/// </summary>
		public void SendMessage(string methodName) { Engine.Send(this, methodName); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public new string name => gameObject.name;
		public string tag => gameObject.tag;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component CopyTo(GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
	}

	public class Transform : Component { public Vector3 position; }

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side: scenes by build index and name, and one frame at a time.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
		static GameObject hover, pressed;
		internal static string next;
		public static string scene;
		public static bool quit;

		public static IEnumerable<GameObject> Objects => objects.Where(o => o.active);
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
		internal static string SceneName(int index) => scenes[index].name;

		public static void Load(string name) {
			objects.Clear();
			waiting.Clear();
			hover = pressed = null;
			scene = name;
			scenes.First(s => s.name == name).build();
			Wake();
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			Wake();
			var under = Live<GUITexture>().LastOrDefault(t => t.HitTest(Input.mousePosition))?.gameObject;
			if (under != hover) {
				if (hover != null) Send(hover, "OnMouseExit");
				if (under != null) Send(under, "OnMouseEnter");
				hover = under;
			}
			if (Input.GetButtonDown("Fire1")) pressed = under;
			if (Input.GetButtonUp("Fire1") && pressed != null) Send(pressed, "OnMouseUp");
			Call("Update", s => true);
			var due = waiting.Where(w => w.at < Time.time).ToList();
			waiting.RemoveAll(due.Contains);
			foreach (var w in due) Resume(w.routine);
			// In this stub physics steps once per frame, after Update and the coroutines. Unity
			// runs physics on its fixed timestep before Update.
			Physics.Step(Time.deltaTime);
			GUI.drawn.Clear();
			Call("OnGUI", s => true);
			var load = next;
			next = null;
			if (load != null) Load(load);
			Input.EndFrame();
		}

		/// <summary>Awake, then Start, for scripts whose object is active and that have not had them.</summary>
		static void Wake() {
			Call("Awake", s => !s.awake && (s.awake = true));
			Call("Start", s => !s.started && (s.started = true));
		}

		static void Call(string method, Func<MonoBehaviour, bool> due) {
			foreach (var s in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				if (s.gameObject.active && due(s)) Invoke(s, method);
		}

		internal static List<T> Live<T>() => Objects.SelectMany(o => o.components).OfType<T>().ToList();

		internal static void Send(GameObject g, string method, params object[] args) {
			foreach (var s in g.components.OfType<MonoBehaviour>().ToList()) Invoke(s, method, args);
		}

		// As in Unity, an error in one script is logged and the frame goes on.
		static void Invoke(MonoBehaviour s, string method, params object[] args) {
			try {
				s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public float this[int i] {
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Screen { public static int width = 480, height = 800; }

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void LoadLevel(string name) { Engine.next = name; }
		/// <summary>
		/// The index counts scenes in the order the host added them, not a build settings list as
		/// in Unity.
		/// </summary>
		public static void LoadLevel(int index) { Engine.next = Engine.SceneName(index); }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("open page: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	/// <summary>The phone's activity indicator; nothing to show here.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch { public TouchPhase phase; public Vector2 position; }
	public enum KeyCode { Escape }

	/// <summary>Input as a phone gives it. The host sets the fields; the mouse follows a touch.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool fire;
		static bool fireBefore;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static string typed;

		public static int touchCount => touches.Length;
		/// <summary>
		/// The button name is ignored in this stub: every name reads the same fire flag, unlike
		/// Unity, where each name is an input manager entry.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => fire && !fireBefore;
		public static bool GetButton(string buttonName) => fire;
		public static bool GetButtonUp(string buttonName) => !fire && fireBefore;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

		public static void Touch(TouchPhase phase, float x, float y) {
			touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
			mousePosition = new Vector3(x, y, 0);
			fire = phase < TouchPhase.Ended;
		}

		internal static void EndFrame() {
			fireBefore = fire;
			keysDown.Clear();
			keysUp.Clear();
			typed = null;
			touches = touches.Where(t => t.phase < TouchPhase.Ended).Select(t => new Touch { phase = TouchPhase.Stationary, position = t.position }).ToArray();
		}
	}

	/// <summary>Settings kept in a plain JSON file, so they last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.json";
		static Dictionary<string, string> prefs;
		public static string path { get => file; set { file = value; prefs = null; } }
		static Dictionary<string, string> All => prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		public static int GetInt(string key) => All.TryGetValue("int " + key, out var v) ? int.Parse(v) : 0;
		/// <summary>
		/// Every Set rewrites the whole file at once in this stub. Unity keeps changes in memory
		/// until Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { All["int " + key] = value.ToString(); Save(); }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => All.TryGetValue("string " + key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) { All["string " + key] = value; Save(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(All)); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		/// <summary>For the host: a resource under that name. A game object registered here is a prefab, not in the scene.</summary>
		public static void Add(string path, Object asset) {
			registered[path] = asset;
			Engine.objects.Remove(asset as GameObject);
		}
		public static Object Load(string path) => registered.GetValueOrDefault(path);
		public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material { public Texture mainTexture; }
	public class Renderer : Component { public Material material = new Material(); }
	public class GUIText : Component { public string text; }

	public class GUITexture : Component
	{
		public Texture texture;
		/// <summary>Where it stands on the screen, in pixels counted from the bottom left.</summary>
		public Rect pixelInset;
		/// <summary>
		/// Only the pixel inset counts in this stub. Unity also offsets it by the object's
		/// position, read as a fraction of the screen.
		/// </summary>
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { Console.WriteLine("audio: " + clip?.name + " plays"); }
		public void Stop() { Console.WriteLine("audio: " + clip?.name + " stops"); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip?.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound: " + clip?.name + " at " + position); }
	}

	public static class AudioListener { public static float volume = 1; }

	public class Animation : Component
	{
		public void Play(string animation) { Console.WriteLine("animation: " + animation + " on " + name); }
	}

	public class GUIStyle { public string name; }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
		/// <summary>
		/// A missing style throws in this stub, unlike Unity, which logs a warning and returns an
		/// error style.
		/// </summary>
		public GUIStyle GetStyle(string styleName) => customStyles.First(s => s.name == styleName);
	}

	public enum ScaleMode { StretchToFill }

	/// <summary>Immediate-mode GUI. Rects count y from the top of the screen; what a frame drew stays in drawn.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static List<(string what, Rect rect)> drawn = new List<(string, Rect)>();
		static Stack<Rect> groups = new Stack<Rect>();

		static Rect Draw(string what, Rect r) {
			foreach (var g in groups) { r.x += g.x; r.y += g.y; }
			drawn.Add((what, r));
			return r;
		}

		public static void Label(Rect position, string text) { Draw("label \"" + text + "\"", position); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture " + image?.name, position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image?.name, style);

		/// <summary>True on the frame the pointer is released inside the button, unless a button drawn before it this frame took the click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			var p = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
			bool click = Input.GetButtonUp("Fire1") && !drawn.Any(d => d.what.StartsWith("button") && d.rect.Contains(p));
			var r = Draw("button " + text + " [" + style?.name + "]", position);
			return click && r.Contains(p);
		}

		public static string TextField(Rect position, string text, int maxLength) {
			// The typed string replaces the whole text in this stub, unlike Unity, where
			// keystrokes edit the text in place.
			if (Input.typed != null) text = Input.typed.Length > maxLength ? Input.typed.Substring(0, maxLength) : Input.typed;
			Draw("textfield \"" + text + "\"", position);
			return text;
		}

		public static void BeginGroup(Rect position) { groups.Push(position); }
		public static void EndGroup() { groups.Pop(); }
	}

	public class Collider : Component
	{
		/// <summary>For the host: a box of this size centred on the object, a trigger or solid, and how much a body bounces off it.</summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		public float bounciness;

		internal bool Overlaps(Vector3 at, Collider other) {
			for (int a = 0; a < 3; a++)
				if (Math.Abs(at[a] - other.transform.position[a]) * 2 >= size[a] + other.size[a]) return false;
			return true;
		}
	}

	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		internal Vector3 force;
		internal Collider contact;
		internal HashSet<Collider> inside = new HashSet<Collider>();
		public void AddForce(Vector3 force) { this.force += force; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
		// Looks along +z; the focal length in pixels follows from the vertical field of view.
		float Focal => Screen.height / 2 / (float)Math.Tan(fieldOfView * Math.PI / 360);
		/// <summary>
		/// The direction is not normalized and the camera's rotation is ignored in this stub.
		/// Unity's ray always has a unit direction.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1));
		/// <summary>For the host: where on the screen a point is shown, and how far ahead of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x / d.z * Focal, Screen.height / 2f + d.y / d.z * Focal, d.z);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest solid box that the ray meets.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (var c in Engine.Live<Collider>().Where(c => !c.isTrigger)) {
				float near = 0, far = best;
				for (int a = 0; a < 3; a++) {
					float low = c.transform.position[a] - c.size[a] / 2, high = low + c.size[a];
					if (direction[a] == 0) {
						if (origin[a] < low || origin[a] > high) far = -1;
						continue;
					}
					float t1 = (low - origin[a]) / direction[a], t2 = (high - origin[a]) / direction[a];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				best = near;
				hitInfo.point = origin + direction * near;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Moves each body that is not kinematic one axis at a time. Running into a solid box sends
		/// OnCollisionEnter and stops the body there, or bounces it back on that axis if the box is bouncy.
		/// Then sends the trigger messages to both objects.
		/// </summary>
		internal static void Step(float dt) {
			var colliders = Engine.Live<Collider>();
			foreach (var body in Engine.Live<Rigidbody>()) {
				var box = body.GetComponent<Collider>();
				if (!body.isKinematic) {
					body.velocity += (gravity + body.force) * dt;
					Collider blocked = null;
					for (int a = 0; a < 3; a++) {
						var p = body.transform.position;
						p[a] += body.velocity[a] * dt;
						var c = colliders.FirstOrDefault(o => !o.isTrigger && o.GetComponent<Rigidbody>() == null && box.Overlaps(p, o) && !box.Overlaps(body.transform.position, o));
						if (c == null) {
							body.transform.position = p;
							continue;
						}
						// Only the moving body gets OnCollisionEnter in this stub, unlike Unity,
						// which also sends it to the object that was hit.
						if (c != body.contact) Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
						var v = c.bounciness > 0 ? body.velocity : new Vector3();
						v[a] *= -c.bounciness;
						body.velocity = v;
						blocked = c;
					}
					body.contact = blocked;
				}
				body.force = new Vector3();
				foreach (var t in colliders.Where(o => o.isTrigger)) {
					bool now = box.Overlaps(body.transform.position, t), was = body.inside.Contains(t);
					if (!now && !was) continue;
					string message = !now ? "OnTriggerExit" : was ? "OnTriggerStay" : "OnTriggerEnter";
					if (now) body.inside.Add(t); else body.inside.Remove(t);
					Engine.Send(t.gameObject, message, box);
					Engine.Send(body.gameObject, message, t);
				}
			}
		}
	}
}
