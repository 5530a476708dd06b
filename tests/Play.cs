// Test harness: starts the program the way example/ does (layers, saves, the example's level builder)
// and types commands through the example's own command loop.
using System.IO;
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
}
