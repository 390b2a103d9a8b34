// The engine's own part: builds scene "run1" (no scene file, blank sprites and textures), runs its
// frames and turns typed lines into the player's taps and button presses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Run1 {
	static readonly string[] canvases = { "CanvasStart", "CanvasGO", "CanvasExit", "CanvasReady", "CanvasGuide", "CanvasGiveUp" };

	// Registers the builder of scene "run1", loads it at the end of a frame and runs its first frame.
	public static void Load() {
		Engine.scenes["run1"] = Build;
		SceneManager.LoadScene("run1");
		Engine.Frame();
		Engine.Frame();
	}

	static void Build() {
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<MenuRun1Script>();
		// Edm, Step, NoHS, HS, Bup, Click, Oh
		for (int i = 0; i < 7; i++) {
			cam.AddComponent<AudioSource>();
		}
		foreach (string name in canvases) {
			new GameObject(name).AddComponent<Canvas>();
		}

		Box<Collider>("Road", 0, 6.2f).AddComponent<RoadScript>();
		GameObject tile = Box<Collider>("Road1", 6.2f, 6.2f);
		tile.AddComponent<SpriteRenderer>();
		Road1Script road = tile.AddComponent<Road1Script>();
		road.Road1 = new Sprite { name = "Road1" };
		road.Road2 = new Sprite { name = "Road2" };
		Box<Collider>("BGLooper", -20, 4).GetComponent<Collider>().isTrigger = true;

		Box<Collider2D>("Block1", 10, 1).AddComponent<BlockScript>();
		Box<Collider2D>("Block2", 32, 1).AddComponent<BlockScript>();
		Box<Collider2D>("BGLooper2", -20, 4).GetComponent<Collider>().isTrigger = true;

		Label("Met").AddComponent<MetScript>();
		Label("Time").AddComponent<DemTgScript>();
		Label("Record").AddComponent<NewRC>();

		GameObject button = new GameObject("ButtonSound");
		button.AddComponent<Image>();
		ButtonSound sound = button.AddComponent<ButtonSound>();
		sound.SpriteS = new Sprite { name = "SpriteS" };
		sound.SpriteNoS = new Sprite { name = "SpriteNoS" };

		new GameObject("Guide").AddComponent<InstructionScript>();
		new GameObject("Fade").AddComponent<FadeScript>().fadeOutTexture = new Texture2D();
	}

	static GameObject Box<T>(string name, float y, float height) where T : Collider, new() {
		GameObject box = new GameObject(name);
		box.transform.position = new Vector3(0, y, 0);
		box.AddComponent<T>().size = new Vector3(4, height, 1);
		return box;
	}

	static GameObject Label(string name) {
		GameObject label = new GameObject(name);
		label.AddComponent<Text>();
		return label;
	}

	static string Text(string label) {
		return GameObject.Find(label).GetComponent<Text>().text;
	}

	// What the screen shows: the labels, the canvases shown and the sound button's sprite.
	public static string Describe() {
		string shown = string.Join(" ", canvases.Where(c => GameObject.Find(c).GetComponent<Canvas>().enabled));
		return "Met: " + Text("Met") + " | time: " + Text("Time") + " | record: " + Text("Record")
			+ " | shown: " + shown + " | sound: " + GameObject.Find("ButtonSound").GetComponent<Image>().sprite.name;
	}

	// Carries out one typed line, then runs one frame; false for an unknown command.
	public static bool Command(string line) {
		string[] words = line.Split(' ');
		if (words[0] == "tap") {
			GameObject.Find("Road1").SendMessage("OnMouseDown");
		}
		else if (words[0] == "block") {
			GameObject.Find("Block1").SendMessage("OnMouseDown");
		}
		else if (words[0] == "esc") {
			Engine.Press(KeyCode.Escape);
		}
		else if (words[0] == "wait") {
			for (double i = Math.Round(60 * double.Parse(words[1], CultureInfo.InvariantCulture)); i > 1; i--) {
				Engine.Frame();
			}
		}
		else if (!words[0].StartsWith("on") || !GameObject.Find("Main Camera").SendMessage(words[0])) {
			return false;
		}
		Engine.Frame();
		return true;
	}

	static void Main() {
		Load();
		Console.WriteLine(Describe());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Command(line) ? Describe() : "unknown command: " + line);
		}
	}
}
