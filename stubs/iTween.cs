// Stand-in for the iTween animation plugin: MoveTo, MoveBy, RotateBy (amounts in full turns),
// RotateAdd (degrees) and ScaleFrom, each a component that moves its object linearly frame by
// frame (every ease is linear), and iTweenPath, a named list of nodes. Keys are case-insensitive.
// A tween that begins beside a running one of the same name is dropped if their arguments match,
// and otherwise stops the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed, last;
	int legsDone;
	bool begun, local;
	Vector3 amount;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, "MoveTo", args);
	public static void MoveBy(GameObject target, Hashtable args) => Add(target, "MoveBy", args);
	public static void RotateBy(GameObject target, Hashtable args) => Add(target, "RotateBy", args);
	public static void RotateAdd(GameObject target, Hashtable args) => Add(target, "RotateAdd", args);
	public static void ScaleFrom(GameObject target, Hashtable args) => Add(target, "ScaleFrom", args);

	static void Add(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
	}

	float Num(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	Vector3 Axes(Vector3 v) => new Vector3(Num("x", v.x), Num("y", v.y), Num("z", v.z));

	Vector3 Position
	{
		get => local ? transform.localPosition : transform.position;
		set
		{
			if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Begin()
	{
		local = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (kind == "MoveTo" && args["path"] is Vector3[] nodes)
			path = new[] { Position }.Concat(nodes).ToArray();
		else if (kind == "MoveTo")
			amount = (args["position"] is Vector3 p ? p : Axes(Position)) - Position;
		else if (kind == "MoveBy" || kind == "RotateAdd")
			amount = Axes(Vector3.zero);
		else if (kind == "RotateBy")
			amount = Axes(Vector3.zero) * 360f;
		else
		{
			amount = transform.localScale - Axes(transform.localScale);
			transform.localScale = Axes(transform.localScale);
		}
	}

	/// <summary>Settles a tween that begins beside running ones of the same name; true if this one is dropped.</summary>
	bool Dropped()
	{
		foreach (iTween other in gameObject.components.OfType<iTween>().ToList())
		{
			if (other == this || !other.begun || !other.enabled || other.kind != kind)
				continue;
			bool same = other.args.Count == args.Count && args.Keys.Cast<object>().All(k => other.args.ContainsKey(k) && StructuralComparisons.StructuralEqualityComparer.Equals(args[k], other.args[k]));
			iTween stopped = same ? this : other;
			stopped.enabled = false;
			Destroy(stopped);
			if (same)
				return true;
		}
		return false;
	}

	/// <summary>The point at fraction f of the path's length.</summary>
	Vector3 PathPoint(float f)
	{
		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Vector3.Distance(path[i - 1], path[i]);
		float left = f * total;
		for (int i = 1; i < path.Length; i++)
		{
			float leg = Vector3.Distance(path[i - 1], path[i]);
			if (left <= leg && leg > 0f)
				return path[i - 1] + (path[i] - path[i - 1]) * (left / leg);
			left -= leg;
		}
		return path[path.Length - 1];
	}

	/// <summary>Moves by the change of the fraction done, so tweens on one object add up.</summary>
	void Apply(float f, float before)
	{
		if (path != null)
			Position += PathPoint(f) - PathPoint(before);
		else if (kind == "MoveTo")
			Position += amount * (f - before);
		else if (kind == "MoveBy")
			transform.Translate(amount * (f - before));
		else if (kind == "ScaleFrom")
			transform.localScale += amount * (f - before);
		else
			transform.Rotate(amount * (f - before));
	}

	void Message(string key)
	{
		if (args[key] is string method)
			gameObject.SendMessage(method);
	}

	void Update()
	{
		float time = Num("time", 1f), delay = Num("delay", 0f);
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			if (Dropped())
				return;
			Begin();
			Message("onstart");
		}
		string loop = (args["looptype"] as string ?? "none").ToLowerInvariant();
		float run = (elapsed - delay) / time;
		int legs = (int)run;
		float f = loop == "pingpong" ? (legs % 2 == 0 ? run - legs : 1f - (run - legs)) : loop == "loop" ? run - legs : Math.Min(run, 1f);
		Apply(f, last);
		last = f;
		for (; legsDone < legs; legsDone++)
		{
			Message("oncomplete");
			if (loop != "pingpong" && loop != "loop")
			{
				enabled = false;
				Destroy(this);
				return;
			}
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName) =>
		Host.Scene.SelectMany(g => g.components).OfType<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName)?.nodes.ToArray();
}
