using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It loads a scene, feeds each typed line to the input,
/// runs frames until the game settles and prints what a player would see.
/// </summary>
public static class Game {

	// Frames a line may take to settle before it is reported as still moving.
	const int cap = 3000;

	// dotnet run --project example -- [LEVELS_FOLDER] [SCENE]
	static void Main(string[] args) {
		Scenes.levels = args.Length > 0 ? args[0] : "example/levels";
		Begin(args.Length > 1 ? args[1] : "welcome");
		Console.WriteLine(State());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Play(line);
			Console.WriteLine(Engine.quit ? "quit" : State());
		}
	}

	public static void Begin(string scene) {
		Engine.buildScene = Scenes.Build;
		Engine.quit = false;
		Engine.Load(scene);
		Settle();
	}

	/// <summary>
	/// Key names, each pressed for one frame in turn; or click NAME, mouse DX DY, scroll D, wait N.
	/// </summary>
	public static void Play(string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0]) {
		case "click":
			GameObject target = GameObject.Find(words[1]);
			if (target == null || Camera.main == null) {
				Console.WriteLine("nothing to click: " + words[1]);
				return;
			}
			Input.mousePosition = target.transform.position - Camera.main.transform.position;
			Press("Mouse0");
			break;
		case "mouse":
			Input.mouseX = Number(words[1]);
			Input.mouseY = Number(words[2]);
			Engine.Frame();
			Input.mouseX = Input.mouseY = 0;
			break;
		case "scroll":
			Input.scroll = Number(words[1]);
			Engine.Frame();
			Input.scroll = 0;
			break;
		case "wait":
			for (int n = int.Parse(words[1]); n > 0 && !Engine.quit; n--) Engine.Frame();
			break;
		default:
			for (int k = 0; k < words.Length; k++) {
				KeyCode code;
				if (k > 0) Settle();
				if (words[k] != "Start" && words[k] != "Back" && !Enum.TryParse(words[k], out code)) Console.WriteLine("unknown key " + words[k]);
				else Press(words[k]);
			}
			break;
		}
		Settle();
	}

	// Held for one frame, released in the next, then the game settles.
	static void Press(string key) {
		Input.held.Add(key);
		Engine.Frame();
		Input.held.Clear();
		if (!Engine.quit) Engine.Frame();
	}

	static void Settle() {
		for (int n = 0; Engine.busy && !Engine.quit; n++) {
			if (n == cap) {
				Console.WriteLine("still moving");
				return;
			}
			Engine.Frame();
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static string State() {
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (string name in new[] { "Player", "Player_Fellow", "End", "End1", "End2" }) Cell(s, name);
		for (int k = 0; GameObject.Find("ZU" + k); k++) Cell(s, "ZU" + k);
		if (GameObject.Find("Map")) {
			s.Append("medals:");
			for (int i = 1; i <= 3; i++) s.Append(GameObject.Find("Medal" + i) ? " Medal" + i : "");
			s.Append("\n");
		}
		foreach (MapCreatorManager maker in UnityEngine.Object.FindObjectsOfType<MapCreatorManager>()) {
			Cell(s, "Creator");
			s.Append("MapContent " + maker.MapContent + "\n");
		}
		if (Camera.main) {
			Transform t = Camera.main.transform;
			s.Append("camera " + t.position + " angles " + t.rotation.eulerAngles + " size " + Camera.main.orthographicSize + "\n");
		}
		foreach (pressButton button in UnityEngine.Object.FindObjectsOfType<pressButton>()) s.Append("button " + button.name + " " + button.transform.localPosition + "\n");
		if (GameObject.Find("SoundOn") || GameObject.Find("SoundOff")) s.Append(GameObject.Find("SoundOn") ? "sound icon on\n" : "sound icon off\n");
		foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()) s.Append("sprite " + sprite.name + " " + sprite.color + "\n");
		foreach (SimpleRotator rotator in UnityEngine.Object.FindObjectsOfType<SimpleRotator>()) s.Append("rotation " + rotator.name + " " + rotator.transform.rotation.eulerAngles + "\n");
		s.Append("prefs:");
		foreach (string key in new[] { "CurrentSceneString", "MaxScene", "sound" }) Pref(s, key, PlayerPrefs.GetString(key));
		foreach (string key in Scenes.Levels()) Pref(s, key, null);
		return s.ToString();
	}

	// The grid cell: row = -z, column = x.
	static void Cell(StringBuilder s, string name) {
		GameObject g = GameObject.Find(name);
		if (g) s.Append(name + " " + (int)Math.Round(-g.transform.position.z) + "," + (int)Math.Round(g.transform.position.x) + "\n");
	}

	static void Pref(StringBuilder s, string key, string text) {
		if (PlayerPrefs.HasKey(key)) s.Append(" " + key + "=" + (string.IsNullOrEmpty(text) ? PlayerPrefs.GetInt(key).ToString() : text));
	}
}
