// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with only the members the game's scripts call, plus the host's side (new GameObject, AddComponent, SetActive).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o)
		{
			// Only game objects are queued here, so passing a component does nothing in this stub,
			// whereas Unity removes that component.
			GameObject g = o as GameObject;
			if (g != null && !Host.doomed.Contains(g)) {
				Host.doomed.Add(g);
			}
		}

		// Copies a game object, its components with their field values, and its children; references
		// inside the copied tree are pointed at the copies.
		public static Object Instantiate(Object original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			Copy((GameObject)original, null, map);
			foreach (object copy in map.Values) {
				if (copy is Transform || !(copy is Component)) continue;
				for (System.Type t = copy.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(copy);
						if (v != null && map.ContainsKey(v)) f.SetValue(copy, map[v]);
					}
				}
			}
			return (Object)map[original];
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			// The copy keeps the plain name; Unity appends "(Clone)" to the name of an
			// instantiated object.
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.active = g.active;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localScale = g.transform.localScale;
			c.transform.attach(parent);
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (Component k in g.components) {
				if (k is Transform) continue;
				Component n = (Component)k.MemberwiseClone();
				map[k] = n;
				c.add(n);
			}
			foreach (Transform child in g.transform.children) {
				Copy(child.gameObject, c.transform, map);
			}
			return c;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			add(c);
			return c;
		}

		internal void add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) {
				m.started = false;
				Host.behaviours.Add(m);
			}
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			active = value;
		}

		internal bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			// Only whole names match here, while Unity's Find also accepts a path with slashes.
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found) where T : Component
		{
			// Inactive objects are searched too; Unity's GetComponentsInChildren without arguments
			// skips inactive game objects.
			foreach (Component c in components) {
				if (c is T) found.Add((T)c);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.collect(found);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.components.Find(c => c.GetType().Name == type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	// World position = parent's world position + parent's world scale × local position; no rotation.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform up;
		internal List<Transform> children = new List<Transform>();

		internal void attach(Transform parent)
		{
			if (up != null) up.children.Remove(this);
			up = parent;
			if (up != null) up.children.Add(this);
		}

		// Setting the parent keeps the world position and scale.
		public Transform parent
		{
			get { return up; }
			set {
				Vector3 p = position, s = lossyScale;
				attach(value);
				Vector3 ps = up == null ? new Vector3(1, 1, 1) : up.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				position = p;
			}
		}

		public Vector3 position
		{
			get { return up == null ? localPosition : up.TransformPoint(localPosition.x, localPosition.y, localPosition.z); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}

		internal Vector3 lossyScale
		{
			get {
				if (up == null) return localScale;
				Vector3 s = up.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public int childCount { get { return children.Count; } }

		// Whether a world point lies in the box of world position ± world scale / 2.
		internal bool holds(Vector2 p)
		{
			Vector3 c = position, s = lossyScale;
			return System.Math.Abs(p.x - c.x) <= s.x / 2 && System.Math.Abs(p.y - c.y) <= s.y / 2;
		}

		internal bool isUnder(Transform t)
		{
			return up != null && (up == t || up.isUnder(t));
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			Vector3 s = lossyScale;
			return position + new Vector3(x * s.x, y * s.y, z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 s = lossyScale, d = v - position;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}
	}
}
