using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scenes the way the start does, from level files written to a fresh folder.
/// </summary>
static class Play {

	// Level files as name, text pairs; prefs start empty.
	public static void Start(string scene, params string[] files) {
		PlayerPrefs.DeleteAll();
		Scenes.levels = Path.Combine(AppContext.BaseDirectory, "levels");
		if (Directory.Exists(Scenes.levels)) Directory.Delete(Scenes.levels, true);
		Directory.CreateDirectory(Scenes.levels);
		for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Path.Combine(Scenes.levels, files[i] + ".txt"), files[i + 1]);
		Game.Begin(scene);
	}

	public static string Level(string mover, string map, string more = "") {
		return "mover=" + mover + "\nmapFileContent=" + map + "\n" + more;
	}

	public static string Scene() {
		return Application.loadedLevelName;
	}

	// What the line prints: logs, sounds and scene loads.
	public static string Output(string line) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Game.Play(line);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// How many of Medal1 to Medal3 show.
	public static int Medals() {
		int count = 0;
		for (int i = 1; i <= 3; i++) if (GameObject.Find("Medal" + i)) count++;
		return count;
	}

	// "row,column" of the named object.
	public static string Cell(string name) {
		Vector3 p = GameObject.Find(name).transform.position;
		return (int)Math.Round(-p.z) + "," + (int)Math.Round(p.x);
	}
}
