using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene for each test, with what the game prints captured.</summary>
public abstract class Scene : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Scene()
	{
		Host.Reset();
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Printed => output.ToString();

	protected static void Frames(float seconds, float dt = 0.02f)
	{
		for (int i = 0; i < (int)Math.Round(seconds / dt); i++)
			Host.Frame(dt);
	}

	protected static T Make<T>(string name = "Object", GameObject parent = null) where T : Component
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		return g.AddComponent<T>();
	}

	/// <summary>A menu as its prefab holds it: its root tagged "Menu", with a child for each
	/// label, sprite and object that the script shows.</summary>
	protected static T Menu<T>() where T : MonoBehaviour
	{
		GameObject root = new GameObject(typeof(T).Name) { tag = "Menu" };
		T menu = root.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(menu, new GameObject(f.Name) { transform = { parent = root.transform } });
			else if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite))
				f.SetValue(menu, new GameObject(f.Name) { transform = { parent = root.transform } }.AddComponent(f.FieldType));
		return menu;
	}

	protected static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	protected static GameObject Found(string name)
	{
		foreach (GameObject g in Host.Scene)
			if (g.name == name)
				return g;
		return null;
	}
}
