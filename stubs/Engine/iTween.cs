// Stand-in for iTween: MoveTo, MoveBy (world units along the object's own axes) and ScaleTo
// animate over "time" and then SendMessage the "oncomplete" method to "oncompletetarget"
// (default: the moved object) with "oncompleteparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { spring, easeInQuad }

	enum Kind { Move, Scale }
	Kind kind;
	bool local, by;
	Hashtable args;
	Vector3 start, end;
	float elapsed, time = 1f;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }

	static void Launch(GameObject target, Hashtable args, Kind kind, bool by)
	{
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.by = by;
		tw.args = args;
		tw.local = kind == Kind.Scale || !by && (True(args, "islocal") || True(args, "isLocal"));
		if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
		tw.start = tw.Current;
		Vector3 e;
		e.x = Axis(args, "x", tw.start.x, by);
		e.y = Axis(args, "y", tw.start.y, by);
		e.z = Axis(args, "z", tw.start.z, by);
		if (by)
		{
			float a = target.transform.eulerAngles.z * Mathf.Deg2Rad, x = e.x - tw.start.x, y = e.y - tw.start.y;
			e = tw.start + new Vector3(x * Mathf.Cos(a) - y * Mathf.Sin(a), x * Mathf.Sin(a) + y * Mathf.Cos(a), e.z - tw.start.z);
		}
		tw.end = e;
	}

	static bool True(Hashtable a, string key) { return a.ContainsKey(key) && Convert.ToBoolean(a[key]); }
	static float Axis(Hashtable a, string key, float current, bool by)
	{
		if (!a.ContainsKey(key)) return current;
		float v = Convert.ToSingle(a[key]);
		return by ? current + v : v;
	}

	Vector3 Current
	{
		get { return kind == Kind.Scale ? transform.localScale : local ? transform.localPosition : transform.position; }
		set
		{
			if (kind == Kind.Scale) transform.localScale = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = time > 0f ? elapsed / time : 1f;
		// Unlike iTween, which eases (easeOutExpo by default) and honours "delay", this stub
		// always moves in a straight line at an even pace and starts at once.
		Current = Vector3.Lerp(start, end, f);
		if (f < 1f) return;
		Destroy(this);
		enabled = false;
		if (!args.ContainsKey("oncomplete")) return;
		GameObject to = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		to.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
	}
}
