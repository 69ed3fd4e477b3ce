// The play host: lays out the four scenes with the game's own classes (what Unity's scene files would hold),
// then runs typed commands, one a line, against the engine stand-in. See README.md for the commands.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each scene builder is registered by position, so the order of the four AddScene calls in Run
/// fixes the level numbers that Load and LoadLevel(int) use.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Run(Console.In);
	}

	/// <summary>
	/// Takes any TextReader, so commands can come from the console, a file or a string. Engine
	/// state and the PlayerPrefs cache are reset first, so a second run starts from nothing.
	/// </summary>
	public static void Run(TextReader input)
	{
		// Without this, float.Parse in the wait and move commands would read "0.5" by the
		// machine's locale, where a comma may be the decimal mark.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.AddScene("Intro", Intro);
		// Intro's levelToLoad of 1 relies on this being the second scene added.
		Engine.AddScene("TheMenu", Menu);
		Engine.AddScene("ClassicMode", () => Game(false));
		Engine.AddScene("TimeAttack", () => Game(true));
		// Builds the intro at once; no frame runs until the first wait, tap or key command.
		Engine.Load(0);
		string line;
		// The loop ends at the end of input, on a line that is just "quit", or once a frame has
		// run Engine.Quit after Application.Quit.
		while (!Engine.quit && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				// Empty entries are dropped, so extra spaces between words do no harm. A failing
				// command is printed and the next line still runs.
				Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + e.Message);
			}
		}
		// Runs OnApplicationQuit on live behaviours unless the engine already quit.
		if (!Engine.quit)
			Engine.Quit();
	}

	static void Command(string[] words)
	{
		if (words.Length == 0)
			return;
		// The words after the command are rejoined with single spaces, so a name such as "Main
		// Camera" arrives whole.
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "wait":
				// Seconds become 60 frames each, rounded: "wait 1.5" runs 90 frames, "wait 0.01"
				// rounds 0.6 up to 1 frame, and "wait 0.005" rounds 0.3 down to none. The loop
				// stops early if a frame quits.
				for (int frames = (int)Math.Round(float.Parse(rest) * 60); frames > 0 && !Engine.quit; frames--)
					Engine.Frame();
				break;
			case "tap":
				Engine.Tap(rest);
				break;
			case "key":
				// Takes a KeyCode name as declared, such as Space or Escape.
				Engine.Key(Enum.Parse<KeyCode>(rest));
				break;
			case "move":
				// The last two words are the world x and y and everything between is the name.
				// "move Goat 1 -2" puts Goat at (1, -2) and keeps its z. With fewer than three
				// words the range throws, and Run prints the error.
				Transform moved = Find(string.Join(" ", words[1..^2])).transform;
				moved.position = new Vector3(float.Parse(words[^2]), float.Parse(words[^1]), moved.position.z);
				break;
			case "send":
				// Unlike move and show, the names here are single words. With a fourth word, that
				// object's Collider2D is the argument; otherwise a fresh Collision2D is passed.
				Find(words[1]).SendMessage(words[2], words.Length > 3 ? Find(words[3]).GetComponent<Collider2D>() : new Collision2D());
				break;
			case "show":
				Show(Find(rest));
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	static GameObject Find(string name)
	{
		// Uses the live list in creation order, so when names repeat the earliest created active
		// object wins.
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " at " + go.transform.position);
		foreach (Component component in go.GetComponents<Component>())
		{
			// Only public instance fields are listed, which leaves out properties and private
			// state. Fields declared on Component itself (gameObject) are skipped, but Behaviour's
			// enabled still shows.
			var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Where(f => f.DeclaringType != typeof(Component))
				.Select(f => f.Name + "=" + Value(f.GetValue(component)));
			Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	static string Value(object value)
	{
		switch (value)
		{
			case null:
				return "null";
			case UnityEngine.Object obj:
				// Uses Unity's bool test, so a destroyed object prints "null" just like a missing
				// one.
				return obj ? obj.name : "null";
			case IDictionary map:
				// Prints dictionaries such as an Animator's values as {key=value}, and nested
				// values recurse through Value.
				return "{" + string.Join(", ", map.Keys.Cast<object>().Select(k => k + "=" + Value(map[k]))) + "}";
			// Comes after IDictionary. Arrays and lists such as a Planks row's planks print as
			// [names].
			case IList list:
				return "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]";
			default:
				return value.ToString();
		}
	}

	/// <summary>
	/// The tag and parent are set before the position, and the parent setter keeps the world
	/// position. As a result, x and y are world coordinates even under a parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The clip is an empty AudioClip whose name is what gets printed when the sound plays.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static TextMesh Text(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<PushToFront>();
		return go.AddComponent<TextMesh>();
	}

	// Scene 0: the intro, and what lives across all scenes: the ad services, the FPS label and the mute controls.
	static void Intro()
	{
		GameObject intro = Obj("Intro"), button = Obj("button"), copyright = Obj("copyright");
		intro.AddComponent<Animation>();
		Sound(intro, "tap");
		button.AddComponent<Animation>();
		copyright.AddComponent<Animation>();
		Sound(copyright, "jingle");
		Intro_Controller controller = intro.AddComponent<Intro_Controller>();
		controller.button = button;
		controller.copyright = copyright;
		controller.waitTime = 0.5f;
		controller.levelToLoad = 1;

		// These call DontDestroyOnLoad in their Start, so they survive a scene load only after one
		// frame has run.
		Obj("ChartboostPersistentObject").AddComponent<ChartboostAds>();
		Obj("ApplovinPersistentObject").AddComponent<ApplovinAds>();

		GameObject keeper = Obj("FPS and Mute");
		keeper.AddComponent<FPSDisplayScript>().textStyle = new GUIStyle();
		Mute_Killer killer = keeper.AddComponent<Mute_Killer>();
		killer.muteObject = Obj("Mute Colliders", keeper);
		Obj("button_mute", killer.muteObject).AddComponent<BoxCollider>();
		Obj("button_muteMusic", killer.muteObject).AddComponent<BoxCollider>();
		// The Animator sits on the named parent, but the returned SpriteRenderer is on its "
		// Sprite" child.
		killer.mute = MuteAnim("Mute Anim", keeper);
		killer.mute1 = MuteAnim("Mute Anim 1", keeper);
	}

	static SpriteRenderer MuteAnim(string name, GameObject parent)
	{
		GameObject anim = Obj(name, parent);
		anim.AddComponent<Animator>();
		return Obj(name + " Sprite", anim).AddComponent<SpriteRenderer>();
	}

	// Scene 1: the menu.
	static void Menu()
	{
		// The MainCamera tag is what Camera.main searches for.
		GameObject camera = Obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();

		GameObject manager = Obj("Manager", tag: "Manager"), menuGoat = Obj("Menu Goat"), eyes = Obj("Eyes");
		GameManager game = manager.AddComponent<GameManager>();
		manager.AddComponent<AdsCaller>();
		Sound(manager, "click");
		game.isMenu = true;
		game.player = menuGoat;

		ChooseMode choose = Obj("Menu").AddComponent<ChooseMode>();
		choose.menuGoat = menuGoat;
		menuGoat.AddComponent<Animator>();
		choose.goatSound = Sound(menuGoat, "baa");
		choose.idleGoat = Obj("Idle Goat", menuGoat);
		choose.runningGoat = Obj("Running Goat", menuGoat);
		// The running goat starts inactive, so neither it nor its components run or can be found.
		choose.runningGoat.SetActive(false);
		choose.music = Sound(Obj("Music"), "music");
		choose.Text3D_classicModeBestHeight = Text("Text3D_classicModeBestHeight");
		choose.classicButton = MenuButton("button_classicMode");
		choose.timeAButton = MenuButton("button_timeAttackMode");
		choose.timeAButton2 = Obj("Stopwatch", choose.timeAButton.gameObject).AddComponent<SpriteRenderer>();
		// The exit and blink buttons are kept by no field; they are reached only through their
		// names.
		MenuButton("button_exit");
		MenuButton("button_blink");
		choose.classicCol = new Color(0.6f, 0.6f, 0.6f, 1);
		choose.timeACol = new Color(1, 1, 1, 1);
		choose.baaAnim = Obj("Baa").AddComponent<Animator>();
		choose.eyes = eyes.AddComponent<Animator>();
		choose.manager = game;
		choose.canChangeisMenu = true;
	}

	// Its collider comes on after a second, so an early tap misses it.
	static SpriteRenderer MenuButton(string name)
	{
		GameObject button = Obj(name);
		button.AddComponent<BoxCollider>().enabled = false;
		TimedActivator1 activator = button.AddComponent<TimedActivator1>();
		activator.obj = button;
		activator.waitTime = 1;
		return button.AddComponent<SpriteRenderer>();
	}

	// Scenes 2 and 3: classic and time attack.
	static void Game(bool isTime)
	{
		GameObject camera = Obj("Main Camera", tag: "MainCamera");
		// The camera holds TouchInput, so only the game scenes turn taps into OnTouch messages.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		camera.AddComponent<CameraPush>();
		camera.AddComponent<TouchInput>();

		GameObject controls = Obj("Controls");
		TimedActivator activator = Obj("Activator").AddComponent<TimedActivator>();
		activator.obj = controls;
		activator.menuCamera = camera;

		GameObject goat = Obj("Goat", x: -4.39f, y: -1.9f, tag: "Player");
		CharacterMovement movement = goat.AddComponent<CharacterMovement>();
		movement.speed = 5;
		movement.jumpForce = 400;
		movement.xLimit = 4.6f;
		movement.grounded = true;
		movement.canFlip = true;
		movement.jumpButObj = GameButton("button_jump", controls, -3);
		movement.flipButObj = GameButton("button_turn", controls, 3);
		movement.jumpSound = new AudioClip { name = "jump" };
		movement.flipSound = new AudioClip { name = "flip" };
		movement.scoreSound = new AudioClip { name = "score" };
		goat.AddComponent<Rigidbody2D>();
		goat.AddComponent<AudioSource>();
		goat.AddComponent<Collider2D>();
		GameObject explosion = Obj("Explosion");
		explosion.AddComponent<RemoveAtEnd>();
		// The explosion is marked after its component is added. It never runs and can't be found;
		// only copies made by Instantiate appear in the scene.
		Engine.Prefab(explosion);
		// Placed at the goat's own world position, so the body's local position is (0, 0).
		Obj("Body", goat, -4.39f, -1.9f).AddComponent<CharacterBody>().explosion = explosion;
		// While controls are inactive, GameObject.Find and so the raycast miss the jump and turn
		// buttons, and taps on them do nothing.
		controls.SetActive(false);

		GameObject row = Obj("Planks");
		Planks planks = row.AddComponent<Planks>();
		// The planks sit at x = 0, 1.8 and 3.6 relative to the row.
		for (int i = 0; i < 3; i++)
			planks.planks.Add(Obj("Plank", row, 1.8f * i));
		planks.cloud = Obj("Cloud", row, tag: "Cloud");
		planks.cloud.AddComponent<Collider2D>();
		// Marked after the planks and cloud are added, so the whole row is a prefab. Clone then
		// points a copy's planks list and cloud field at the copy's own children.
		Engine.Prefab(row);
		GameObject spawner = Obj("TheSpawner");
		spawner.AddComponent<TheSpawner>();
		Engine.Prefab(spawner);
		ObsManager obs = Obj("Obstacles", tag: "ObsManager").AddComponent<ObsManager>();
		obs.preObs = row;
		obs.theSpawner = spawner;

		GameObject manager = Obj("Manager", tag: "Manager");
		GameManager game = manager.AddComponent<GameManager>();
		manager.AddComponent<AdsCaller>();
		manager.AddComponent<AudioSource>();
		game.isOver = true;
		game.isTime = isTime;
		game.canStop = isTime;
		game.gameTimer = 3;
		game.life = 10;
		game.player = goat;
		game.characterAnim = goat.AddComponent<Animator>();
		game.badBip = new AudioClip { name = "badBip" };
		game.hitSound = new AudioClip { name = "hit" };
		game.rectOver = Obj("Over Screen");
		game.rectInGame = Obj("Game Screen");
		UImanager ui = manager.AddComponent<UImanager>();
		ui.timerStyle = new GUIStyle();
		ui.buttonStyle = new GUIStyle();
		// GUI.Button falls back to the style's name when its text is empty, so "tap More" or "tap
		// Rate" presses these.
		ui.moreStyle = new GUIStyle { name = "More" };
		ui.rateStyle = new GUIStyle { name = "Rate" };
		ui.buttons = controls.transform;
		ui.Text3D_timeAndScore = Text("Text3D_timeAndScore");
		ui.Text3D_timeAndScoreBack = Text("Text3D_timeAndScoreBack");
		ui.Text3D_CurrentScore = Text("Text3D_CurrentScore");
		ui.Text3D_BestTimeAndScore = Text("Text3D_BestTimeAndScore");
	}

	static GameObject GameButton(string name, GameObject parent, float x)
	{
		// Both buttons sit at y = -3 under controls: jump at x = -3 and turn at x = 3.
		GameObject go = Obj(name, parent, x, -3);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>();
		Button button = go.AddComponent<Button>();
		button.upSprite = new Sprite { name = name + " up" };
		button.downSprite = new Sprite { name = name + " down" };
		return go;
	}
}
