// The example host: does Unity's part and no more. It adds the start to a new GameObject, runs
// frames, and reads commands: wait SECONDS | tap PATH | type PATH TEXT | send OBJECT METHOD [ARG]
// | hit PATH PATH | show [PATH] | quit    (a path with spaces goes in double quotes)
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}

	public static void Start()
	{
		new GameObject("Start").AddComponent<StartManageController>();
		EngineHost.Run(1f);
	}

	public static void Command(string line)
	{
		string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				GameObject target = Must(w[1]);
				target.SendMessage("OnPress", true);
				target.SendMessage("OnPress", false);
				target.SendMessage("OnClick");
				foreach (UIButton b in target.GetComponents<UIButton>()) EventDelegate.Execute(b.onClick);
				EngineHost.Step(1f / 30f);
				break;
			case "type":
				Must(w[1]).GetComponent<UIInput>().value = string.Join(" ", w.Skip(2));
				break;
			case "send":
				Must(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
				EngineHost.Step(1f / 30f);
				break;
			case "hit":
				GameObject a = Must(w[1]), other = Must(w[2]);
				Contact(a, other);
				Contact(other, a);
				EngineHost.Step(1f / 30f);
				break;
			case "show":
				if (w.Length > 1) Show(Must(w[1]), 0);
				else Show(Must("FixCamera"), 0);
				break;
			default:
				Console.WriteLine("? wait SECONDS | tap PATH | type PATH TEXT | send OBJECT METHOD [ARG] | hit PATH PATH | show [PATH] | quit");
				break;
		}
	}

	// As Transform.Find: a child of a prefab whose content isn't here is made up blank.
	static GameObject Must(string path)
	{
		string[] parts = path.Split('/', 2);
		GameObject go = GameObject.Find(parts[0]);
		if (go != null && parts.Length > 1) go = go.transform.FindChild(parts[1])?.gameObject;
		if (go == null || !go.activeInHierarchy) throw new ArgumentException("no active object " + path);
		return go;
	}

	static object Arg(string s)
	{
		if (int.TryParse(s, out int i)) return i;
		if (bool.TryParse(s, out bool b)) return b;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	static void Contact(GameObject self, GameObject other)
	{
		Collider2D col = other.GetComponents<Collider2D>().Length > 0 ? other.GetComponents<Collider2D>()[0] : other.AddComponent<BoxCollider2D>();
		self.SendMessage("OnTriggerEnter2D", col);
		self.SendMessage("OnCollisionEnter2D", new Collision2D(other));
	}

	static void Show(GameObject go, int depth)
	{
		string line = new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (off)");
		foreach (UILabel l in go.GetComponents<UILabel>()) if (l.text.Length > 0) line += " \"" + l.text.Replace("\n", "\\n") + "\"";
		foreach (UISprite s in go.GetComponents<UISprite>()) if (s.spriteName.Length > 0) line += " [" + s.spriteName + "]";
		Console.WriteLine(line);
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}
}
