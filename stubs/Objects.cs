// Stand-in for the Unity engine's scene objects: GameObject, its components and its RectTransform,
// with only the members that the project's scripts, the Player and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Base of every engine object; a destroyed object compares equal to null.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Takes a GameObject and its children out of the scene at once.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) {
				g.transform.parent = null;
				g.Kill();
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Instantiate((GameObject)original);
			clone.transform.position = position;
			return clone;
		}

		/// <summary>
		/// Puts a new copy of a prefab into the scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Resources.Build(((GameObject)(Object)original).prefab, true);

		public static T FindObjectOfType<T>() where T : Object => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// An object of the scene: a name, a tag, an active flag and components, the first of them its RectTransform.
	/// </summary>
	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		static int count;
		internal int id;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal string[] prefab;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			AddComponent<RectTransform>();
			if (inScene) {
				id = ++count;
				scene.Add(this);
			}
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;
		public bool active => activeSelf;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsInterface ? components.OfType<T>().FirstOrDefault() : throw new ArgumentException(typeof(T).Name + " is not a Component");
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		/// <summary>
		/// Calls the method of that name on every behaviour of this object, with the value if one is given.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(behaviour, methodName, value == null ? null : new[] { value });
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal void Kill()
		{
			destroyed = true;
			scene.Remove(this);
			components.ForEach(c => c.destroyed = true);
			foreach (Transform child in transform.children) child.gameObject.Kill();
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() != null) return t.GetComponent<T>();
			return default(T);
		}

		/// <summary>
		/// The state shown in the scene print.
		/// </summary>
		internal virtual string Describe() => GetType().Name;
	}

	/// <summary>
	/// Place and direction in the hierarchy: position is the parent's position plus localPosition.
	/// </summary>
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform root => parent == null ? this : parent.root;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public Transform FindChild(string n) => Find(n);
		public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
	}

	/// <summary>
	/// The transform of every GameObject here, with the UI layout values.
	/// </summary>
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 offsetMin;

		internal override string Describe() => $"RectTransform local={localPosition} size={sizeDelta} offsetMin={offsetMin}";
	}

	/// <summary>
	/// A script; the Engine calls its Start, Update and OnApplicationPause.
	/// </summary>
	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Console.WriteLine(message);
	}
}
