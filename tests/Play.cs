// Test harness: starts the program the way example/ does (layers, saves, the example's level builder)
// and types commands through the example's own command loop.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

	/// <summary>A fresh engine and empty saves (unless kept), then the level loaded as the game loads it.</summary>
	public static void Start(string level, bool keepSaves = false)
	{
		Engine.Reset();
		if (!keepSaves)
		{
			PlayerPrefs.Load(saves);
			PlayerPrefs.DeleteAll();
		}
		UnityEngine.Random.seed = 1;
		Program.Init();
		Application.LoadLevel(level);
	}

	/// <summary>Saves, then reads the saves file again as a new run of the program would.</summary>
	public static void Restart(string level)
	{
		PlayerPrefs.Save();
		PlayerPrefs.Load(saves);
		Start(level, true);
	}

	/// <summary>One typed line, as the example reads it; returns the status line it prints.</summary>
	public static string Type(string line)
	{
		return Program.Execute(line);
	}

	public static GameManager Game { get { return GameManager.get; } }
	public static Player Hero { get { return GameManager.get.currentPlayerChar.GetComponent<Player>(); } }
	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>Every active component of type T.</summary>
	public static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	/// <summary>The value of a field, private ones too, declared by the object's class or one of its bases.</summary>
	public static T Field<T>(object o, string name)
	{
		for (System.Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new System.ArgumentException(name);
	}
}
