// Stand-in for Unity's player loop: the host calls Step once a frame; it runs Awake (at
// AddComponent), Start, the host's physics contacts, Update, coroutines, Invoke and delayed
// Destroy over the live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Call { public MonoBehaviour target; public string method; public float at; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

		/// <summary>Exceptions that the game's code threw in a frame (Unity logs them and goes on).</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			StartPending();
			if (physics != null) Guard(physics);
			foreach (MonoBehaviour mb in Live())
				if (mb.started) Run(mb, "Update");
			foreach (MonoBehaviour mb in Live())
				foreach (KeyValuePair<string, IEnumerator> r in mb.routines.ToList())
					if (mb.routines.Contains(r) && mb.waits[r.Value] <= Time.time && !(r.Value.Current is WWW w && !w.isDone)) Guard(() => Advance(mb, r.Value));
			foreach (Call c in invokes.Where(c => c.at <= Time.time).ToList())
			{
				invokes.Remove(c);
				if (c.target) Run(c.target, c.method);
			}
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				Kill(d.Key);
			}
		}

		/// <summary>Runs Start of the live behaviours that have not started yet.</summary>
		public static void StartPending()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started) { mb.started = true; Run(mb, "Start"); }
		}

		/// <summary>The host's contacts (Unity's physics step), once a frame between Start and Update.</summary>
		public static Action physics;

		/// <summary>Frames take their real time; when false, only while a server's reply is awaited.</summary>
		public static bool realTime = true;
		/// <summary>Counts Reset calls, so that plug-in singletons start anew with the game.</summary>
		public static int generation { get; private set; }

		/// <summary>Runs frames of a fixed length for the given number of seconds.</summary>
		public static void Run(float seconds, float frame = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frame)
			{
				Step(frame);
				if (realTime || WWW.pending > 0) System.Threading.Thread.Sleep((int)(frame * 1000));
			}
			// Without real time, a reply still on its way is awaited (5 s at most) and taken in.
			if (realTime || WWW.pending == 0) return;
			for (int waited = 0; WWW.pending > 0 && waited < 5000; waited += 10) System.Threading.Thread.Sleep(10);
			Step(frame);
		}

		/// <summary>Removes every object and pending call, for a new start (PlayerPrefs are read anew).</summary>
		public static void Reset()
		{
			foreach (GameObject g in roots.ToList()) Kill(g);
			roots.Clear(); behaviours.Clear(); invokes.Clear(); doomed.Clear(); errors.Clear();
			PlayerPrefs.Reload();
			Time.time = 0;
			generation++;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return behaviours.Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy).ToList();
		}

		internal static void Register(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			Run(mb, "Awake");
		}

		internal static void Run(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			if (m != null && !mb.destroyed) Guard(() => m.Invoke(mb, null));
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				errors.Add(inner);
				Console.WriteLine("Exception: " + inner.GetType().Name + ": " + inner.Message + " " + (inner.StackTrace ?? "").Split('\n')[0].Trim());
			}
		}

		internal static void Advance(MonoBehaviour mb, IEnumerator e)
		{
			KeyValuePair<string, IEnumerator> entry = mb.routines.FirstOrDefault(r => r.Value == e);
			if (!e.MoveNext()) { mb.routines.Remove(entry); return; }
			WaitForSeconds w = e.Current as WaitForSeconds;
			mb.waits[e] = w != null ? Time.time + w.seconds : Time.time;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
				if (m != null) return m;
			}
			return null;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform c in go.transform.children.ToList()) Kill(c.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParent(null);
				go.destroyed = true;
				roots.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}
	}
}
