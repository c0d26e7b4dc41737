/*
 * Builds a scene of GameObjects wired to the game's scripts, then reads commands from standard
 * input and plays each one as frames of 1/60 second. Build must run before Play: it resets Engine
 * and fills the static fields that Play, Hit and Screen read later. Each command becomes one or
 * more Engine.Frame calls that carry a click, a Space key or a physics callback. Play then answers
 * with one line of name=value fields. Main's loop ends when input runs out or a script calls
 * Application.Quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity editor's part: builds the objects that the scene would hold (every sprite a blank
/// placeholder), wires the scripts' public fields, and plays frames from typed commands, printing a
/// line of what the screen would show after each.
/// </summary>
public static class Program {
	const int FramesPerSecond = 60;
	static int frames;
	/// <summary>
	/// Kept static after Build so that Screen and Hit can reach these objects on every later
	/// command.
	/// </summary>
	static GameObject title, chameleon, tongueObject, slider, gameOver, mainCamera, lightObject, pivotObject;
	static Text scoreText;

	static void Main() {
		Build();
		string command;
		while ((command = Console.ReadLine()) != null) {
			Console.WriteLine(Play(command));
			// Application.Quit only sets this flag, so the loop checks it after each command.
			if (Application.quitting)
				return;
		}
	}

	/// <summary>Builds a fresh scene.</summary>
	public static void Build() {
		Engine.Reset();
		frames = 0;
		mainCamera = new GameObject("Main Camera");
		mainCamera.AddComponent<MotionBlur>().blurAmount = 0.2f;
		GameObject managerObject = new GameObject("gameManager");
		pivotObject = new GameObject("pivot");
		lightObject = new GameObject("light");
		title = Placeholder("title");
		chameleon = Placeholder("chameleon");
		tongueObject = Placeholder("tongue");
		tongueObject.AddComponent<Collider2D>();
		tongueObject.transform.localScale = new Vector3(0.1f, 1, 1);
		slider = Placeholder("slider");
		gameOver = Placeholder("gameOver");
		scoreText = new GameObject("score").AddComponent<Text>();
		scoreText.text = "0";

		gManager manager = managerObject.AddComponent<gManager>();
		manager.mushSlomo = Prefab("MushSlo");
		manager.fly = Prefab("fly");
		manager.luciole = Prefab("luciole");
		manager.leaves = new GameObject("leaves");
		manager.pivot = pivotObject;
		manager.title = title;
		manager.chameleon = chameleon;
		manager.tongue = tongueObject;
		manager.slider = slider;
		manager.tongueTip = Placeholder("tongueTip");
		manager.sliderArc = Placeholder("sliderArc");
		manager.gameOver = gameOver;
		manager.camera = mainCamera;

		pivot aim = pivotObject.AddComponent<pivot>();
		aim.tongue = tongueObject;
		aim.slider = slider;
		aim.cameleon = chameleon;
		aim.tongueTip = manager.tongueTip;
		aim.sliderArc = manager.sliderArc;
		aim.light = lightObject;
		aim.gameManager = managerObject;
		aim.cam1 = new Sprite { name = "cam1" };
		aim.cam2 = new Sprite { name = "cam2" };
		// The chameleon starts on cam2, the sprite the tests treat as the resting one.
		chameleon.GetComponent<SpriteRenderer>().sprite = aim.cam2;

		tongue tongueScript = tongueObject.AddComponent<tongue>();
		tongueScript.gameManager = managerObject;
		tongueScript.scoreText = scoreText;
		lightObject.AddComponent<moveLight>().gameManager = managerObject;
	}

	static GameObject Placeholder(string name) {
		GameObject sprite = new GameObject(name);
		sprite.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return sprite;
	}

	/// <summary>A prefab is an asset, not an object of the scene.</summary>
	static GameObject Prefab(string tag) {
		GameObject prefab = Placeholder(tag);
		prefab.tag = tag;
		prefab.AddComponent<Collider2D>();
		// Taking the prefab out of Engine.scene keeps its scripts from running and keeps Count and
		// Hit from seeing it. Copies made by Instantiate join the scene through the GameObject
		// constructor.
		Engine.scene.Remove(prefab);
		return prefab;
	}

	/// <summary>Plays one typed command and returns what the screen shows, or "quit".</summary>
	public static string Play(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		// A blank line gives no words, so it maps to "" and falls through to the usage text.
		switch (words.Length == 0 ? "" : words[0]) {
			case "click":
				Step(true, KeyCode.None, null);
				break;
			case "space":
				Step(false, KeyCode.Space, null);
				break;
			// The frame count is rounded from seconds times 60: "wait 0.3" gives 18 frames and
			// "wait 0.01" gives Math.Round(0.6) = 1. A negative or unparsable number shows the
			// usage text instead.
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
				for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++)
					Step(false, KeyCode.None, null);
				break;
			case "hit" when words.Length == 2:
				// The hit runs in the frame's physics slot, after Awake and Start and before
				// Update, as a Unity trigger would.
				Step(false, KeyCode.None, () => Hit(words[1]));
				break;
			default:
				return "commands: click, space, wait SECONDS, hit fly|MushSlo|luciole";
		}
		return Application.quitting ? "quit" : Screen();
	}

	static void Step(bool mouseDown, KeyCode keyDown, Action physics) {
		Engine.Frame(1f / FramesPerSecond, mouseDown, keyDown, physics);
		frames++;
	}

	/// <summary>Unity's 2D physics: the tongue's trigger touches the first object of the scene with that tag.</summary>
	static void Hit(string tag) {
		// The first active object in scene order is hit. If none has the tag, the frame still
		// passes with nothing hit.
		GameObject other = Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		if (other != null)
			tongueObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
	}

	static string Screen() {
		// Fields are separated by single spaces and written as name=value, and the tests split on
		// both. No value may contain a space or '='. Here t is frames/60, so 18 frames show
		// t=0.30.
		return string.Format(CultureInfo.InvariantCulture,
			"t={0:0.00} title={1:0.00} chameleon={2:0.00} gameover={3:0.00} score={4} flies={5} mushrooms={6} fireflies={7} aim={8:0.0} tongue={9:0.00} sprite={10} slider={11} timescale={12} blur={13} light={14:0.0}",
			(float)frames / FramesPerSecond, Alpha(title), chameleon.renderer.material.color.a, Alpha(gameOver), scoreText.text,
			Count("fly"), Count("MushSlo"), Count("luciole"), pivotObject.transform.eulerAngles.z, tongueObject.transform.localScale.x,
			chameleon.GetComponent<SpriteRenderer>().sprite.name, slider.activeSelf ? "shown" : "hidden", Time.timeScale,
			mainCamera.GetComponent<MotionBlur>().blurAmount, lightObject.transform.position.x);
	}

	static float Alpha(GameObject sprite) {
		return sprite.GetComponent<SpriteRenderer>().color.a;
	}

	static int Count(string tag) {
		// Unlike Hit, this count includes inactive objects.
		return Engine.scene.Count(o => o.tag == tag);
	}
}
