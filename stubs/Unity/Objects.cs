/*
 * Stand-in for the Unity engine's object model (UnityEngine): GameObjects with components, active
 * flags and a transform tree, Instantiate copying an object tree with its serialized fields,
 * deferred Destroy, DontDestroyOnLoad, and the scene list that Find and FindObjectOfType search.
 * Rendering is not rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// The type given is ignored, so adding a component adds none that it requires, unlike Unity,
	/// which adds the required components automatically.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	/// <summary>
	/// Object defines no == or bool operator, so a destroyed object still compares unequal to null,
	/// unlike Unity, where it compares equal to null.
	/// </summary>
	public class Object
	{
		internal static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> Persistent = new HashSet<GameObject>();
		internal static readonly List<Object> ToDestroy = new List<Object>();

		public string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// Gives the bare name, where Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Clone(original);
			var t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static Object Clone(Object original)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var copy = go.CopyTree(null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform))
					CopyFields(src, (Component)pair.Value, map);
			copy.Activate(true);
			return original is GameObject ? copy : (Object)map[original];
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			// Every public or [SerializeField] field is copied by reference, and only Object
			// references and Object arrays are remapped into the copy; Unity deep-copies
			// serializable values such as lists and [Serializable] classes and skips
			// [NonSerialized] fields.
			for (var type = src.GetType(); type != typeof(MonoBehaviour) && type != null && type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					var value = f.GetValue(src);
					if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
					else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var arr = (Array)a.Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) is Object e && map.TryGetValue(e, out var m)) arr.SetValue(m, i);
						value = arr;
					}
					f.SetValue(dst, value);
				}
		}

		public static void Destroy(Object obj)
		{
			if (obj != null && !obj.destroyed) ToDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			Persistent.Add(go.transform.root.gameObject);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Scene.SelectMany(g => g.Tree()).Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool _active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("GameObject") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Scene.Add(this);
			foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			// The component keeps a copy of the name taken here, so renaming the GameObject later
			// leaves it behind; in Unity a component's name is always its GameObject's name.
			c.name = name;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy && !Engine.Loading) Engine.Wake(c);
			return c;
		}

		public bool activeSelf { get { return _active; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			var before = Tree().Where(g => g.activeInHierarchy).ToList();
			_active = value;
			if (value) Activate(false);
			else foreach (var g in before.Where(g => !g.activeInHierarchy)) g.Deactivated();
		}

		internal void Activate(bool evenPrefab)
		{
			if (Engine.Loading || (prefab && !evenPrefab)) return;
			foreach (var g in Tree().Where(g => g.activeInHierarchy).ToList())
				foreach (var c in g.components.OfType<Behaviour>().ToList()) Engine.Wake(c);
		}

		internal void Deactivated()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
			{
				b.StopAllCoroutines();
				if (b.awake && b.enabled) Engine.Call(b, "OnDisable");
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.Tree()) yield return g;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<object, object> map)
		{
			// The copy keeps the original's name, where Unity adds "(Clone)" to the name of the
			// instantiated root.
			var copy = new GameObject(name);
			Scene.Remove(copy);
			copy._active = _active;
			copy.tag = tag;
			map[this] = copy;
			map[transform] = copy.transform;
			if (transform is RectTransform rt)
			{
				var crt = new RectTransform { anchoredPosition = rt.anchoredPosition, sizeDelta = rt.sizeDelta };
				copy.components.Remove(copy.transform);
				copy.transform = crt;
				copy.components.Insert(0, crt);
				crt.gameObject = copy;
				map[transform] = crt;
			}
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			copy.transform.SetParent(parent, false);
			if (parent == null) Scene.Add(copy);
			foreach (var child in transform.children) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string method, object value)
		{
			foreach (var c in components.ToList()) Engine.Call(c, method, value);
		}

		/// <summary>Finds an active scene object by name, or by a path of names split by '/'.</summary>
		public static GameObject Find(string path)
		{
			var parts = path.Split('/');
			foreach (var root in Scene.Where(g => g.transform.parent == null && g.activeInHierarchy))
			{
				if (root.name != parts[0] && parts.Length > 1) continue;
				if (parts.Length == 1)
				{
					var hit = root.Tree().FirstOrDefault(g => g.name == path && g.activeInHierarchy);
					if (hit != null) return hit;
					continue;
				}
				var t = root.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		internal bool awake, started;
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var pos = position; var rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			else Scene.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.destroyed && !gameObject.prefab) Scene.Add(gameObject);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Unscale(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 worldToLocalMatrix { get { return new Matrix4x4(Quaternion.Inverse(rotation), lossyScale); } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (var part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.gameObject.name == part);
				if (current == null) return null;
			}
			return current;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// The rect always starts at 0,0 and takes its size from sizeDelta alone; in Unity x and y
		/// are minus the pivot times the size, and the size also depends on the anchors.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}

	public struct Rect
	{
		public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
		public float x, y, width, height;
	}

	public struct Matrix4x4
	{
		readonly Quaternion _rotation; readonly Vector3 _scale;
		public Matrix4x4(Quaternion inverseRotation, Vector3 scale) { _rotation = inverseRotation; _scale = scale; }
		public Vector3 MultiplyVector(Vector3 v) { return Vector3.Unscale(_rotation * v, _scale); }
	}
}
