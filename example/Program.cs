// The example host: does Unity's part and no more. It adds the start to a new GameObject, runs
// frames, and reads commands: wait SECONDS | tap PATH | type PATH TEXT | send OBJECT METHOD [ARG]
// | hit PATH PATH | leave PATH PATH | show [PATH] | quit    (a path with spaces goes in double quotes)
// A contact made by hit lasts (Stay every frame) until leave ends it (Exit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	static readonly List<GameObject[]> contacts = new List<GameObject[]>();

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
		contacts.Clear();
		EngineHost.physics = Stay;
		new GameObject("Start").AddComponent<StartManageController>();
		EngineHost.Run(1f);
	}

	public static void Command(string line)
	{
		string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (w.Length == 0) return;
		EngineHost.StartPending();
		switch (w[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				GameObject target = Must(w[1]);
				if (Off(target)) { Console.WriteLine("no touch: the collider of " + w[1] + " is disabled"); break; }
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
				if (Off(a) || Off(other)) { Console.WriteLine("no contact: a collider is disabled"); break; }
				Contact(a, other, "Enter");
				Contact(other, a, "Enter");
				contacts.Add(new[] { a, other });
				EngineHost.Step(1f / 30f);
				break;
			case "leave":
				GameObject from = Must(w[1]), to = Must(w[2]);
				GameObject[] pair = contacts.First(p => p[0] == from && p[1] == to);
				contacts.Remove(pair);
				Contact(pair[0], pair[1], "Exit");
				Contact(pair[1], pair[0], "Exit");
				EngineHost.Step(1f / 30f);
				break;
			case "show":
				if (w.Length > 1) Show(Must(w[1]), 0);
				else Show(Must("FixCamera"), 0);
				break;
			default:
				Console.WriteLine("? wait SECONDS | tap PATH | type PATH TEXT | send OBJECT METHOD [ARG] | hit PATH PATH | leave PATH PATH | show [PATH] | quit");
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

	// A disabled collider gets no touch and makes no contact.
	static bool Off(GameObject go)
	{
		Collider2D[] cs = go.GetComponents<Collider2D>();
		return cs.Length > 0 && cs.All(c => !c.enabled);
	}

	static void Contact(GameObject self, GameObject other, string phase)
	{
		Collider2D col = other.GetComponents<Collider2D>().FirstOrDefault() ?? other.AddComponent<BoxCollider2D>();
		self.SendMessage("OnTrigger" + phase + "2D", col);
		self.SendMessage("OnCollision" + phase + "2D", new Collision2D(other));
	}

	// Each frame a lasting contact gets Stay, until an object of it is gone or off.
	static void Stay()
	{
		contacts.RemoveAll(p => p.Any(g => !g || !g.activeInHierarchy || Off(g)));
		foreach (GameObject[] p in contacts.ToList())
		{
			Contact(p[0], p[1], "Stay");
			Contact(p[1], p[0], "Stay");
		}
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
