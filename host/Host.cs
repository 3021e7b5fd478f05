// The start: does the engine player's part and no more. It builds the scenes guiScene and Runner in
// code, with the objects the scripts find by name and the fields the Inspector would set (art and sound
// are blank placeholders named after their fields), then reads typed commands and runs frames.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Sets up guiScene and prints its first frame, then runs one stdin line per command until
	/// input ends or Command returns false.
	/// </summary>
	static void Main (string[] args) {
		Open(args);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) {
		}
	}

	/// <summary>
	/// A fresh start: options --android and --screen WxH, then guiScene and its first frame.
	/// </summary>
	public static void Open (string[] args) {
		int width = 1024, height = 768;
		// "--screen 800x600" splits on a lowercase x into width 800 and height 600; the size must
		// come right after the option.
		int screen = Array.IndexOf(args, "--screen");
		if (screen >= 0) {
			string[] size = args[screen + 1].Split('x');
			width = int.Parse(size[0]);
			height = int.Parse(size[1]);
		}
		// Reset empties the scene table and Resources.assets, so the scenes and prefabs below must
		// be registered after it.
		Engine.Reset(width, height, Array.IndexOf(args, "--android") >= 0);
		// Reset leaves the leaderboard scores alone, so a fresh start clears them here.
		UnityAndroid.leaderboards.Clear();
		Engine.scenes["guiScene"] = Menu;
		Engine.scenes["Runner"] = Run;
		foreach (string name in "anchor circle pentagone rectangle star stone triangle wheel rectstone rectriangle stonetriangle trianglepentagone".Split(' ')) {
			// Each shape is a 0.6 by 0.6 solid box.
			GameObject prefab = Make(name, 0, 0, 0, 0.6f, 0.6f, true);
			if (name == "circle" || name == "star" || name == "wheel") {
				prefab.AddComponent<RotateObject>();
				prefab.tag = "rotatedobject";
			}
			// The GameObject constructor puts every object in the scene. Taking the prefab out
			// keeps it away from Find, physics and frames, so only copies made by Instantiate take
			// part.
			Engine.objects.Remove(prefab);
			Resources.assets[name] = prefab;
		}
		Resources.assets["Gameplay"] = new AudioClip { name = "Gameplay" };
		Engine.Load("guiScene");
		// This frame runs Start, Update and OnGUI, so the first Show has a drawn list to print.
		Engine.Frame();
	}

	/// <summary>
	/// Runs one typed command; false once the program is to end. Taps are GUI points on the
	/// 1024x768 layout, y downward.
	/// </summary>
	public static bool Command (string line) {
		string[] word = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return true;
		switch (word[0]) {
		case "tap":
			// Two frames, and the release on the second is what GUI buttons react to, at the same
			// point.
			Touch(word, TouchPhase.Began);
			Touch(word, TouchPhase.Ended);
			break;
		case "hold":
			// The touch stays down across later frames, turning from Began to Stationary after one
			// frame, until a release.
			Touch(word, TouchPhase.Began);
			break;
		case "release":
			// mousePosition already holds the last screen point with y upward, so it is not
			// converted again.
			Engine.Touch(Input.mousePosition.x, Input.mousePosition.y, TouchPhase.Ended);
			Engine.Frame();
			break;
		case "key":
			// Down on one frame and up on the next, so the scripts see GetKeyDown and GetKeyUp
			// once each.
			Engine.Key(word[1], true);
			Engine.Frame();
			Engine.Key(word[1], false);
			Engine.Frame();
			break;
		case "down":
		case "up":
			Engine.Key(word[1], word[0] == "down");
			Engine.Frame();
			break;
		case "wait":
			// Seconds become frames at 60 a second, so "wait 0.5" runs 30 frames. It stops early
			// once quit is set. Frames are counted, not game time, so a Time.timeScale below 1
			// lets less game time pass.
			for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			break;
		case "suspend":
			// The array copy lets handlers create or destroy objects while the loop runs.
			foreach (GameObject o in Engine.objects.ToArray())
				o.SendMessage("OnApplicationPause", null);
			Engine.Frame();
			break;
		case "look":
			foreach (GameObject o in Engine.objects) {
				if (o.activeInHierarchy)
					Console.WriteLine(o.name + " " + o.transform.position + ((object)o.renderer == null ? "" : o.renderer.enabled ? " shown" : " hidden"));
			}
			// Returns before Show, so look runs no frame.
			return true;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: tap X Y, hold X Y, release, key NAME, down NAME, up NAME, wait SECONDS, suspend, look, quit");
			return true;
		}
		Show();
		// Engine.quit is set by UnityAndroid.onExitJNI, which ends the program after this command.
		return !Engine.quit;
	}

	static void Touch (string[] word, TouchPhase phase) {
		// Scales layout points to the screen and flips y upward. With --screen 512x384, "tap 512
		// 100" gives x 256 and y 50, then 384 - 50 = 334; GUI.Pressed flips it back to 50.
		float x = float.Parse(word[1], CultureInfo.InvariantCulture) * Screen.width / 1024;
		float y = float.Parse(word[2], CultureInfo.InvariantCulture) * Screen.height / 768;
		Engine.Touch(x, Screen.height - y, phase);
		Engine.Frame();
	}

	static void Show () {
		Console.WriteLine("[" + Engine.scene + "]");
		foreach (string item in Engine.drawn)
			Console.WriteLine("  " + item);
	}

	static GameObject Make (string name, float x, float y, float z, float width, float height, bool solid) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		// Engine's physics uses localScale as the collider box, so width and height here are the
		// collision extents.
		o.transform.localScale = new Vector3(width, height, 1);
		o.AddComponent<Renderer>();
		if (solid)
			o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// Sets each texture, style, font and clip field left empty to a blank placeholder named after it.
	/// </summary>
	static T Wire<T> (T script) where T : MonoBehaviour {
		// Fields that are already set keep their value. The placeholder names show up in the drawn
		// list and in play output.
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Font) || field.FieldType == typeof(AudioClip)) {
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				blank.name = field.Name;
				field.SetValue(script, blank);
			}
		}
		return script;
	}

	static void Menu () {
		// UnityAndroid calls the menu back by finding "Gui", so that name must stay.
		Wire(new GameObject("Main Camera").AddComponent<MouseCurser>());
		GameObject menu = new GameObject("Gui");
		Wire(menu.AddComponent<Gui>());
		menu.AddComponent<AudioSource>();
	}

	static void Run () {
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(5.12f, 3.84f, -10);
		cam.AddComponent<AudioSource>();
		CameraHandler camHandler = Wire(cam.AddComponent<CameraHandler>());
		GameObject bgPlane = Make("MainBackGround", 5.12f, 3.84f, 10, 10.24f, 7.68f, false);

		bgHandler bg = Wire(new GameObject("BackGroundHandler").AddComponent<bgHandler>());
		bg.backGrounds = new Transform[9];
		for (int i = 0; i < 9; i++)
			bg.backGrounds[i] = Make("BackGround" + i, i % 3 * 10.24f, i / 3 * 2.56f + 1.28f, 9, 10.24f, 2.56f, false).transform;
		bg._runningPlayer = new Texture[15];
		for (int i = 0; i < 15; i++)
			bg._runningPlayer[i] = new Texture { name = "_runningPlayer" + i };
		bg._backGroundFirstLayer = Make("BackGroundFirstLayer", 0, 2, 8, 30.72f, 4, false).transform;
		bg._backGroundSecondLayer = Make("BackGroundSecondLayer", 0, 1.5f, 7, 30.72f, 3, false).transform;
		bg._backGroundFirstLayer.eulerAngles = bg._backGroundSecondLayer.eulerAngles = new Vector3(0, 180, 0);

		GameObject player = Make("player", 0, 1, 0, 1, 1, true);
		player.transform.eulerAngles = new Vector3(0, 180, 0);
		// Without gravity the player moves only by its velocity, and Step still pushes it out of
		// other boxes.
		player.AddComponent<Rigidbody>().useGravity = false;
		GameObject roll = Make("RollingObject", 0, 0.75f, 0, 0.5f, 0.5f, true);
		GameObject jumping = Make("JumpingObject", 0, 1, 0, 0.8f, 0.8f, true);
		// As a child it keeps its offset to the player. While inactive it gets no script calls,
		// collisions or Find.
		jumping.transform.parent = player.transform;
		jumping.AddComponent<JumpingRole>();
		jumping.SetActive(false);
		foreach (string name in new string[] { "Animationplayer", "AnimationRoll" }) {
			GameObject crash = Make(name, 0, -20, 0, 1, 1, false);
			crash.renderer.enabled = false;
			crash.AddComponent<Rigidbody>().useGravity = false;
		}
		new GameObject("Sound").AddComponent<AudioSource>().clip = new AudioClip { name = "jumpClip" };
		// The player's bottom (1 - 0.5) and RollingObject's bottom (0.75 - 0.25) both sit at 0.5,
		// the top of this box. Overlap depth 0 counts as touching, so OnCollisionEnter fires on
		// the first physics step.
		Make("Ground", 0, 0, 0, 100000, 1, true).tag = "BaseCube";

		GUIPlayArea gui = Wire(new GameObject("GUIPlayArea").AddComponent<GUIPlayArea>());
		LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();

		camHandler._refObject = player;
		camHandler.bgPlane = bgPlane;
		camHandler._followingSpeed = 60;
		bg.player = player.transform;
		bg._rollingObj = roll.transform;
		bg.JumpingObject = jumping;
		gui.player = player;
		gui.audioSource = cam;
		gui.BackgroundAudioSource = bgPlane;
		gui.playerControl = bg;
		gui.camHandler = camHandler;
		// Each of the three gets its own CollisionEnter sharing the same references.
		foreach (GameObject o in new GameObject[] { player, roll, jumping }) {
			CollisionEnter crash = Wire(o.AddComponent<CollisionEnter>());
			crash.jumpObject = jumping;
			crash.GuiPlay = gui;
			crash.camHandler = camHandler;
			crash.levelmanager = level;
		}
	}
}
