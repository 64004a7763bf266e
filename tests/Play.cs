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
		Scenes.levels = Directory.CreateTempSubdirectory().FullName;
		for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Path.Combine(Scenes.levels, files[i] + ".txt"), files[i + 1]);
		Game.Begin(scene);
	}

	public static string Level(string mover, string map, string more = "") {
		return "mover=" + mover + "\nmapFileContent=" + map + "\n" + more;
	}

	public static string Scene() {
		return Application.loadedLevelName;
	}

	// "row,column" of the named object.
	public static string Cell(string name) {
		Vector3 p = GameObject.Find(name).transform.position;
		return (int)Math.Round(-p.z) + "," + (int)Math.Round(p.x);
	}
}
