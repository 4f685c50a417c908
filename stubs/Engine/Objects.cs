// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): a hierarchy of named objects with components, run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { if (obj) EngineHost.Destroy(obj, t); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		/// <summary>
		/// Does nothing in this stub; Unity marks the object to survive scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject;
			// Unity can also clone a lone component or asset; this stub throws for anything but a
			// GameObject.
			if (go == null) throw new ArgumentException("Instantiate needs a GameObject");
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = go.Clone(null, copies);
			// As Unity does: a reference to an object inside the copied hierarchy points at its copy; then Awake.
			foreach (Component c in copies.Values.OfType<Component>())
				foreach (FieldInfo f in EngineHost.Fields(c.GetType()))
					if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
			foreach (MonoBehaviour mb in copies.Values.OfType<MonoBehaviour>()) EngineHost.Register(mb);
			copy.name = go.name + "(Clone)";
			// The rotation argument is ignored, and the position is set as local on the unparented
			// copy; Unity also applies the rotation.
			copy.transform.localPosition = position;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool placeholder;
		internal bool outlined;
		internal bool closed;
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			EngineHost.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponent(type, null, true); }

		// Instantiate copies the serialized fields (public or [SerializeField]) and the enabled state;
		// an asset's or a copy's behaviours wait for their Awake (register false).
		internal Component AddComponent(Type type, Component original, bool register)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (original != null)
			{
				foreach (FieldInfo f in EngineHost.Fields(type))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(c, f.GetValue(original));
				if (c is Behaviour b) b.enabled = ((Behaviour)original).enabled;
			}
			if (register && c is MonoBehaviour mb) EngineHost.Register(mb);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>The components it has (none made up).</summary>
		public T[] GetComponents<T>() where T : Component { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public Component GetComponent(Type type)
		{
			Component found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
			// A prefab's content that isn't here: a stand-in component is made up blank, the game's own never;
			// an object that a .prefab outline lists has just the components listed.
			if (found == null && placeholder && !outlined && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
			{
				// Unity would return null here; this stub adds a blank component to a placeholder
				// object instead.
				found = AddComponent(type);
				if (found is UITweener blank) blank.enabled = false;
			}
			return found;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Split(new[] { '/' }, 2);
				GameObject root = EngineHost.roots.FirstOrDefault(r => !r.destroyed && r.active && r.transform.parent == null && r.name == parts[0]);
				if (root == null) return null;
				Transform t = root.transform.FindExisting(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			foreach (GameObject r in EngineHost.roots.ToList())
			{
				if (r.destroyed || r.transform.parent != null) continue;
				GameObject hit = r.FindActive(name);
				if (hit != null) return hit;
			}
			return null;
		}

		GameObject FindActive(string n)
		{
			if (!active) return null;
			if (name == n) return this;
			foreach (Transform c in transform.children.ToList())
			{
				GameObject hit = c.gameObject.FindActive(n);
				if (hit != null) return hit;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToList())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
				// A component without the method is skipped silently; by default, Unity logs an
				// error when no component has the method.
				if (m == null) continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copies[this] = copy;
			copy.tag = tag; copy.layer = layer; copy.active = active; copy.placeholder = placeholder; copy.outlined = outlined; copy.closed = closed;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in components)
			{
				if (!(c is Transform) && !c.destroyed) copies[c] = copy.AddComponent(c.GetType(), c, false);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public override string name { get { return go != null ? go.name : null; } set { if (go != null) go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<KeyValuePair<string, IEnumerator>> routines = new List<KeyValuePair<string, IEnumerator>>();
		internal readonly Dictionary<IEnumerator, float> waits = new Dictionary<IEnumerator, float>();

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			routines.Add(new KeyValuePair<string, IEnumerator>(methodName, e));
			EngineHost.Advance(this, e);
			return new Coroutine();
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			routines.Add(new KeyValuePair<string, IEnumerator>(null, routine));
			EngineHost.Advance(this, routine);
			return new Coroutine();
		}
		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.Key == methodName);
		}
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Call { target = this, method = methodName, at = Time.time + time });
		}
	}

	public sealed class Coroutine { }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal readonly HashSet<string> hadChildren = new HashSet<string>();
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Norm(euler.x), Norm(euler.y), Norm(euler.z)); }
			set { euler = value; }
		}
		static float Norm(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Vector3 eulerAngles
		{
			// Parent angles are added axis by axis, which matches Unity only for turns about a
			// single axis; Unity composes rotations as quaternions.
			get { Vector3 e = localEulerAngles; return parentT == null ? e : localEulerAngles + parentT.eulerAngles; }
			set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
		}

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

		public Vector3 position
		{
			// Ignores the parent's rotation; Unity rotates the scaled local offset by it before
			// adding the parent's position.
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.lossyScale, d = value - parentT.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		/// <summary>
		/// The setter passes false, so the local position is kept; Unity's parent setter keeps the
		/// world position instead, as SetParent(p) does.
		/// </summary>
		public Transform parent { get { return parentT; } set { SetParent(value, false); } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) { p.children.Add(this); p.hadChildren.Add(gameObject.name); }
			if (worldPositionStays) position = world;
		}

		public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }

		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only axis.z is used, so the turn is always in the xy plane, unlike Unity, which
			// turns about any axis.
			float a = angle * axis.z * Mathf.Deg2Rad;
			Vector3 d = position - point;
			position = point + new Vector3(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a), d.z);
			euler.z += angle * axis.z;
		}

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (next == null)
				{
					// A placeholder's missing child is made up blank, unless it had one of that name before
					// or its outline lists just the children it has (closed).
					if (!t.gameObject.placeholder || t.gameObject.closed || t.hadChildren.Contains(part)) return null;
					GameObject blank = new GameObject(part);
					blank.placeholder = true;
					blank.transform.SetParent(t, false);
					next = blank.transform;
				}
				t = next;
			}
			return t;
		}

		internal Transform FindExisting(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}
}
