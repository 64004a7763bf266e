using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene as the Unity scene held it: the objects the scripts Find, their components
/// and the public field values. Levels and the creator's size come from text files in a folder.
/// </summary>
public static class Scenes {

	public static string levels = "example/levels";

	public static bool Build(string name) {
		switch (name) {
		case "welcome":
			Welcome();
			return true;
		case "mainscene":
			Menu();
			return true;
		case "credits":
			Manager().AddComponent<creditsManager>();
			return true;
		}
		string file = Path.Combine(levels, name + ".txt");
		if (!File.Exists(file)) return false;
		Dictionary<string, string> values = Read(File.ReadAllText(file));
		if (name == "creator") Creator(values);
		else Level(values);
		return true;
	}

	// The level scenes, named after their files.
	public static string[] Levels() {
		if (!Directory.Exists(levels)) return new string[0];
		return Directory.GetFiles(levels, "*.txt").Select(Path.GetFileNameWithoutExtension).Where(n => n != "creator").OrderBy(n => n).ToArray();
	}

	// One "field=value" a line.
	public static Dictionary<string, string> Read(string text) {
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (string line in text.Split('\n')) {
			int at = line.IndexOf('=');
			if (at > 0) values[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim();
		}
		return values;
	}

	// Fills each public field named in the values.
	static void Fill(Component component, Dictionary<string, string> values) {
		foreach (FieldInfo field in component.GetType().GetFields()) {
			if (values.ContainsKey(field.Name)) field.SetValue(component, Convert.ChangeType(values[field.Name], field.FieldType));
		}
	}

	// The Manager with ChangeScene and its fade sprite.
	static GameObject Manager() {
		GameObject manager = new GameObject("Manager");
		ChangeScene change = manager.AddComponent<ChangeScene>();
		change.camera_layout = new GameObject("Fade").AddComponent<SpriteRenderer>();
		change.ShowScene = new Color(0, 0, 0, 0);
		change.HideScene = new Color(0, 0, 0, 1);
		return manager;
	}

	// Blank placeholders for the cell prefabs.
	static GameObject[] Cells(int count) {
		GameObject[] cells = new GameObject[count];
		for (int i = 0; i < count; i++) cells[i] = new GameObject("Cell" + i);
		return cells;
	}

	static void Welcome() {
		Manager().AddComponent<welcomManager>().next_scene_name = "mainscene";
		GameObject title = new GameObject("Title");
		title.AddComponent<SpriteRenderer>();
		colorChange blink = title.AddComponent<colorChange>();
		blink.from = new Color(1, 1, 1, 1);
		blink.to = new Color(1, 0, 0, 1);
		blink.changetime = 1f;
		new GameObject("Rotator").AddComponent<SimpleRotator>();
	}

	// A button for each level, for credits, the creator and sound, in a row before the camera.
	static void Menu() {
		string[] buttons = Levels().Concat(new[] { "credits", "creator", "sound" }).ToArray();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(buttons.Length - 1, 0, -10);
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<mainSceneCamera>().fellower = target.transform;
		Manager();
		GameObject soundOn = new GameObject("SoundOn");
		GameObject soundOff = new GameObject("SoundOff");
		for (int k = 0; k < buttons.Length; k++) {
			GameObject button = new GameObject(buttons[k]);
			button.transform.position = new Vector3(2 * k, 0, 0);
			button.AddComponent<Collider>();
			pressButton press = button.AddComponent<pressButton>();
			press.sceneName = buttons[k];
			press.target_get_position = new Vector3(0, 0, -0.5f);
			press.soundOn = soundOn;
			press.soundOff = soundOff;
		}
	}

	static void Creator(Dictionary<string, string> values) {
		MapCreatorManager maker = new GameObject("MapCreator").AddComponent<MapCreatorManager>();
		Fill(maker, values);
		maker.Cell = Cells(4);
		maker.Creator = new GameObject("Creator");
	}

	/// <summary>
	/// A level: the map, the player with its mover, the exits, the medals and the following camera.
	/// </summary>
	public static void Level(Dictionary<string, string> values) {
		LoadMap map = new GameObject("Map").AddComponent<LoadMap>();
		map.Cell = Cells(7);
		GameObject player = new GameObject("Player");
		Component mover = player.AddComponent(typeof(LoadMap).Assembly.GetType(values["mover"]));
		List<Transform> pieces = new List<Transform> { player.transform };
		if (mover is MoveManager_twoPlayer) {
			pieces.Add(new GameObject("Player_Fellow").transform);
			new GameObject("End1");
			new GameObject("End2");
		} else {
			new GameObject("End");
		}
		MedalCollection medals = Manager().AddComponent<MedalCollection>();
		for (int i = 1; i <= 3; i++) new GameObject("Medal" + i);
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		CameraManager follow = camera.AddComponent<CameraManager>();
		follow.fellower = pieces.ToArray();
		follow.Normal_Angle = new Vector3(55, 30, 0);
		camera.transform.rotation = Quaternion.Euler(follow.Normal_Angle);
		follow.Min_X = 30;
		follow.Max_X = 80;
		follow.Min_Y = 0;
		follow.Max_Y = 60;
		follow.angleSpeed = 100;
		follow.min_Distance = 3;
		follow.max_Distance = 8;
		Fill(map, values);
		Fill(mover, values);
		Fill(medals, values);
	}
}
