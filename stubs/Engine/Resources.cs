// Stand-in for Unity's Resources: a data file under the game's Resources folder (beside the
// program) comes back as a TextAsset; a prefab comes back as its .prefab outline where one ships,
// else as a blank placeholder (the art is missing). An outlined object has only the components
// its line lists, and a tween there is off unless its line sets enabled=True; a child it lacks is
// made up blank, as under a placeholder, unless the line says closed.
// A .prefab outline is one object a line, indented two spaces a level:
//   Name ; tag=X ; off ; closed ; at=x,y ; +Component ; +Component field=value field="value"
// A value is a number, a word, x,y,z for a Vector3, or @path for the object at that path under
// the outline's top object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			if (assets.TryGetValue(key, out Object cached)) return cached;
			Object asset;
			if (type == typeof(TextAsset))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root, path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				if (file == null) return null;
				asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			else if (typeof(GameObject).IsAssignableFrom(type))
			{
				string file = Path.Combine(Root, path + ".prefab");
				GameObject go = File.Exists(file) ? Outline(File.ReadAllLines(file)) : new GameObject(Path.GetFileName(path));
				Park(go);
				asset = go;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type);
			}
			assets[key] = asset;
			return asset;
		}

		// An asset is not in the scene: no Find reaches it and none of its behaviours runs.
		static void Park(GameObject go)
		{
			go.placeholder = true;
			EngineHost.roots.Remove(go);
			foreach (Component c in go.components) if (c is MonoBehaviour mb) EngineHost.behaviours.Remove(mb);
			foreach (Transform t in go.transform.children) Park(t.gameObject);
		}

		static GameObject Outline(string[] lines)
		{
			List<Action<GameObject>> references = new List<Action<GameObject>>();
			List<GameObject> stack = new List<GameObject>();
			GameObject top = null;
			foreach (string raw in lines.Where(l => l.Trim().Length > 0))
			{
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				string[] parts = raw.Trim().Split(';').Select(p => p.Trim()).ToArray();
				GameObject go = new GameObject(parts[0]);
				go.outlined = true;
				foreach (string p in parts.Skip(1))
				{
					if (p == "off") go.active = false;
					else if (p == "closed") go.closed = true;
					else if (p.StartsWith("tag=")) go.tag = p.Substring(4);
					else if (p.StartsWith("at="))
					{
						float[] xy = p.Substring(3).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
						go.transform.localPosition = new Vector3(xy[0], xy[1], 0);
					}
					else if (p.StartsWith("+")) AddOutlined(go, Regex.Matches(p.Substring(1), "(\\S+=)\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value + m.Groups[2].Value : m.Value).ToArray(), references);
				}
				if (depth == 0) top = go;
				else go.transform.SetParent(stack[depth - 1].transform, false);
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			foreach (Action<GameObject> resolve in references) resolve(top);
			return top;
		}

		static void AddOutlined(GameObject go, string[] words, List<Action<GameObject>> references)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0]))
				.First(t => t != null);
			Component c = go.GetComponent(type) ?? go.AddComponent(type, null, false);
			if (c is UITweener tween) tween.enabled = false;
			foreach (string kv in words.Skip(1))
			{
				string[] pair = kv.Split('=', 2);
				FieldInfo f = type.GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (pair[1].StartsWith("@"))
				{
					string path = pair[1].Substring(1);
					references.Add(top => f.SetValue(c, top.transform.FindExisting(path).gameObject));
				}
				else if (f.FieldType == typeof(Vector3))
				{
					float[] v = pair[1].Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
					f.SetValue(c, new Vector3(v[0], v[1], v[2]));
				}
				else f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, pair[1]) : Convert.ChangeType(pair[1], f.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}
}
