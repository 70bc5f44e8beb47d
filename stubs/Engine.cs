// Stand-in for the Unity engine's player loop and services: frames, coroutines, pause events,
// input, time, player prefs, resources and file loading, and a print of the scene.
// Nothing is rendered and no sound or video is decoded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	/// <summary>
	/// The frame loop, for the host: Start once and then Update on the behaviours of active objects,
	/// then the coroutines that are due.
	/// </summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
		}

		static List<Routine> routines = new List<Routine>();
		static float time;

		/// <summary>
		/// Empties the scene and its coroutines.
		/// </summary>
		public static void Reset()
		{
			GameObject.scene.Clear();
			routines.Clear();
		}

		public static void Frame()
		{
			foreach (GameObject g in GameObject.scene.ToArray())
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray())
					if (!g.destroyed && g.activeInHierarchy) {
						if (!behaviour.started) {
							behaviour.started = true;
							Call(behaviour, "Start");
						}
						Call(behaviour, "Update");
					}
			foreach (Routine routine in routines.ToArray())
				if (time >= routine.at) Step(routine);
			Input.released.Clear();
			time += Time.deltaTime;
		}

		/// <summary>
		/// Runs the frames of that many seconds, at least one.
		/// </summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>
		/// Tells every behaviour that the application is paused or resumed.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject g in GameObject.scene.ToArray())
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray())
					Call(behaviour, "OnApplicationPause", paused);
		}

		public static GameObject Find(int id) => GameObject.scene.FirstOrDefault(g => g.id == id);

		/// <summary>
		/// A line per GameObject, children indented: id, name, active, tag, position, direction and each component's state.
		/// </summary>
		public static string Print()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject g in GameObject.scene.Where(g => g.transform.parent == null)) Print(g, "", text);
			return text.ToString();
		}

		static void Print(GameObject g, string indent, StringBuilder text)
		{
			text.Append($"{indent}#{g.id} {g.name} {(g.activeSelf ? "active" : "inactive")} tag={g.tag} pos={g.transform.position} dir={g.transform.forward}");
			foreach (Component component in g.components) text.Append(" | " + component.Describe());
			text.AppendLine();
			foreach (Transform child in g.transform.children) Print(child.gameObject, indent + "  ", text);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits its time, anything else a frame.
		/// </summary>
		static void Step(Routine routine)
		{
			bool alive = false;
			try {
				alive = !routine.owner.destroyed && routine.body.MoveNext();
			} catch (Exception e) {
				Log(e);
			}
			if (!alive) routines.Remove(routine);
			else routine.at = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
		}

		/// <summary>
		/// Calls a behaviour's method by name, printing what it throws; false when it has none.
		/// </summary>
		internal static bool Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				info?.Invoke(behaviour, args);
			} catch (Exception e) {
				Log(e);
			}
			return info != null;
		}

		static void Log(Exception e)
		{
			if (e is TargetInvocationException) e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key) => released.Contains(key);

		/// <summary>
		/// The host's key event: the key reads as released during the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key) => released.Add(key);
	}

	public static class Time {
		/// <summary>
		/// A fixed frame step.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	/// <summary>
	/// Settings kept in memory; "" when unset.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: a prefab from its .prefab text, a sprite from its .png.
	/// </summary>
	public static class Resources {
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab")) return Build(File.ReadAllLines(file + ".prefab"), false);
			if (!File.Exists(file + ".png")) return null;
			Texture2D texture = new Texture2D(1, 1);
			texture.LoadImage(File.ReadAllBytes(file + ".png"));
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
			sprite.name = path;
			return sprite;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		/// <summary>
		/// Builds a prefab's objects from its lines, "Name: Component Component", two spaces of indent a level.
		/// </summary>
		internal static GameObject Build(string[] lines, bool inScene)
		{
			List<GameObject> path = new List<GameObject>();
			foreach (string line in lines) {
				int depth = (line.Length - line.TrimStart().Length) / 2;
				string[] parts = line.Trim().Split(':');
				GameObject g = new GameObject(parts[0], inScene);
				foreach (string type in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
					g.AddComponent(Type.GetType(type + ", Assembly-CSharp") ?? typeof(Resources).Assembly.GetTypes().First(t => t.Name == type));
				path.RemoveRange(depth, path.Count - depth);
				if (depth > 0) g.transform.parent = path[depth - 1].transform;
				path.Add(g);
			}
			path[0].prefab = lines;
			return path[0];
		}
	}

	/// <summary>
	/// Reads file:// URLs; the device's /sdcard is the folder that the environment variable SDCARD names.
	/// A missing file gives no bytes, texture or clip.
	/// </summary>
	public class WWW {
		public byte[] bytes;
		string file;

		public WWW(string url)
		{
			file = LocalPath(url);
			if (File.Exists(file)) bytes = File.ReadAllBytes(file);
		}

		public Texture2D texture {
			get {
				Texture2D loaded = new Texture2D(1, 1);
				return loaded.LoadImage(bytes) ? loaded : null;
			}
		}

		public AudioClip audioClip => bytes == null ? null : new AudioClip { name = Path.GetFileName(file) };

		internal static string LocalPath(string url)
		{
			string path = url.Replace("file://", "");
			return path.StartsWith("/sdcard/") ? Path.Combine(Environment.GetEnvironmentVariable("SDCARD") ?? "/sdcard", path.Substring(8)) : path;
		}
	}
}
