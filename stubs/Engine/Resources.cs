// Stand-in for Unity's Resources: a data file under the game's Resources folder (beside the
// program) comes back as a TextAsset; a prefab comes back as its .prefab outline where one ships,
// else as a blank placeholder (the art is missing). An outlined object has only the components
// its line lists; a child it lacks is made up blank, as under a placeholder.
// A .prefab outline is one object a line, indented two spaces a level:
//   Name ; tag=X ; off ; at=x,y ; +Component ; +Component field=value field=value
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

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
					else if (p.StartsWith("tag=")) go.tag = p.Substring(4);
					else if (p.StartsWith("at="))
					{
						float[] xy = p.Substring(3).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
						go.transform.localPosition = new Vector3(xy[0], xy[1], 0);
					}
					else if (p.StartsWith("+")) AddOutlined(go, p.Substring(1).Split(' ', StringSplitOptions.RemoveEmptyEntries));
				}
				if (depth == 0) top = go;
				else go.transform.SetParent(stack[depth - 1].transform, false);
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			return top;
		}

		static void AddOutlined(GameObject go, string[] words)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0]))
				.First(t => t != null);
			Component c = go.GetComponent(type) ?? go.AddComponent(type);
			foreach (string kv in words.Skip(1))
			{
				string[] pair = kv.Split('=');
				FieldInfo f = type.GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, pair[1]) : Convert.ChangeType(pair[1], f.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}
}
