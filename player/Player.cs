/*
 * Runs the game headless from text commands: Main loads the first scene, then passes each console
 * line to Run until input ends or Engine.quit is set. The static constructor hands Build to the
 * Engine, so every load rebuilds that scene's objects through it, whether it comes from a command
 * or from Application.LoadLevel during a frame. Run resolves up to two object names with Get. It
 * then loads a scene, steps frames, sets tilt or a key, prints state, or sends touch, trigger and
 * collision messages.
 */
using System;
using System.Linq;
using UnityEngine;
using Holoville.HOTween.Path;

/// <summary>
/// The engine host's part: registers the scenes the scripts load, builds each one's objects as its
/// scene file would, runs frames and takes typed commands for a player's hands and the physics.
/// </summary>
public static class Player {
	/// <summary>
	/// The order is the scene index: the Engine keeps this array, so Application.loadedLevel and
	/// LoadLevel(int) map through it.
	/// </summary>
	public static readonly string[] Scenes = { "MainMenuScene", "PonySelection", "LevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5" };

	/// <summary>
	/// Registering here means it has happened before any member runs, including when tests call Run
	/// without Main.
	/// </summary>
	static Player()
	{
		Engine.Register(Scenes, Build);
	}

	public static void Main()
	{
		Run("load " + Scenes[0]);
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>Any object of the scene by name, inactive ones included.</summary>
	public static GameObject Get(string name)
	{
		// Unlike GameObject.Find this ignores activity, so hidden screens can still be shown; with
		// duplicate names the earliest created wins.
		return Engine.objects.FirstOrDefault(g => g.name == name);
	}

	public static void Run(string line)
	{
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(a.Length == 0)
			return;
		GameObject target = a.Length > 1 ? Get(a[1]) : null;
		GameObject other = a.Length > 2 ? Get(a[2]) : null;
		// Each branch checks its word count, so a malformed command falls through to the
		// unknown-command line: "frames x" fails int.TryParse, and "key Escape" fails because
		// KeyCode names are matched in lower case. Object commands need one name or two, and a
		// missing object is reported before any message is sent.
		if(a[0] == "load" && a.Length == 2)
			Engine.Load(a[1]);
		else if(a[0] == "frames" && a.Length == 2 && int.TryParse(a[1], out int n))
			for(; n > 0 && !Engine.quit; n--)
				Engine.Frame();
		else if(a[0] == "tilt" && a.Length == 2 && float.TryParse(a[1], out float x))
			Input.acceleration.x = x;
		else if(a[0] == "key" && a.Length == 2 && Enum.GetNames(typeof(KeyCode)).Any(k => k.ToLower() == a[1]))
			Engine.Press(a[1]);
		else if(a[0] == "state")
			Console.WriteLine("scene " + Scenes[Application.loadedLevel] + ", time scale " + Time.timeScale + ", "
				+ string.Join(" ", typeof(StaticVariables).GetFields().Select(f => f.Name + "=" + f.GetValue(null))) + ", prefs " + PlayerPrefs.Dump());
		else if(a[0] == "quit")
			Engine.quit = true;
		else if(!(a.Length == 2 && new[] { "down", "up", "tap", "show" }.Contains(a[0]) || a.Length == 3 && new[] { "enter", "exit", "hit" }.Contains(a[0])))
			Console.WriteLine("unknown command: " + line);
		else if(target == null || a.Length == 3 && other == null)
			Console.WriteLine("no object named " + (target == null ? a[1] : a[2]));
		else if(a[0] == "show")
			Show(target);
		else if(a[0] == "enter" || a[0] == "exit")
			target.SendMessage(a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
		else if(a[0] == "hit")
			target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		else {
			// Touch refuses an inactive object or one without an enabled collider; down and tap
			// send OnMouseDown, up sends OnMouseUp, and tap adds the release only when the press
			// got through.
			if(!Engine.Touch(target, a[0] == "up" ? "OnMouseUp" : "OnMouseDown"))
				Console.WriteLine(a[1] + " takes no touch");
			else if(a[0] == "tap")
				Engine.Touch(target, "OnMouseUp");
			// One frame always follows, so Update and any LoadLevel queued by the handlers take
			// effect before the next command: after "up Play" the scene is already PonySelection.
			Engine.Frame();
		}
	}

	static void Show(GameObject g)
	{
		// Racers keep their MeshRenderer on a Body child, so the first child's renderer stands in
		// when the object has none.
		Renderer r = g.GetComponent<Renderer>() ?? (g.transform.childCount > 0 ? g.transform.GetChild(0).renderer : null);
		Collider c = g.GetComponent<Collider>();
		// "takes touches" repeats Engine.Touch's test, and boxes lists only the GUI.Box texts of
		// the last frame's OnGUI, since Frame clears them first.
		Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position
			+ ", turn " + g.transform.eulerAngles.y.ToString("F1") + ", scale " + g.transform.localScale
			+ (g.GetComponent<TextMesh>() != null ? ", text \"" + g.GetComponent<TextMesh>().text + "\"" : "")
			+ (g.GetComponent<SpriteRenderer>() != null ? ", sprite " + g.GetComponent<SpriteRenderer>().sprite?.name : "")
			+ (r != null && r.material != null ? ", material " + r.material.name : "")
			+ (g.animation != null ? ", animation " + (g.animation.playing ?? "none") : "")
			+ (c != null ? ", takes touches " + (c.enabled && g.activeInHierarchy) : "")
			+ ", playing [" + string.Join(" ", g.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name)) + "]"
			+ ", boxes [" + string.Join(" | ", Engine.boxes.Where(b => b.Key == g).Select(b => b.Value)) + "]");
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if(parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Button(string name, GameObject parent = null)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<BoxCollider>();
		g.AddComponent<DialogButton>();
		return g;
	}

	static GameObject Trigger<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject g = Make(name);
		g.AddComponent<BoxCollider>();
		g.AddComponent<T>();
		return g;
	}

	static void Build(string scene)
	{
		GameObject hud = Make("HudCamera");
		AudioScript audio = hud.AddComponent<AudioScript>();
		// Every AudioClip field of AudioScript gets a clip named after the field and one second
		// long, so a non-looping sound stops playing after 60 frames of real time and tests can
		// read the names back.
		foreach(var f in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(audio, new AudioClip { name = f.Name, length = 1f });
		hud.AddComponent<FPSCounter>();
		if(scene == "MainMenuScene") {
			MainMenuClickListeners menu = Make("MainMenu").AddComponent<MainMenuClickListeners>();
			menu.Sound = Button("Sound");
			menu.Sound.AddComponent<SpriteRenderer>();
			menu.Play = Button("Play");
			menu.RateUs = Button("RateUs");
		}
		else if(scene == "LevelSelection") {
			LevelClickListeners levels = Make("LevelSelection").AddComponent<LevelClickListeners>();
			GameObject dark = Make("DarkButtons"), bright = Make("BrightButtons");
			// Dark1 to Dark5 go under DarkButtons, and buttons Level1 to Level5 go under
			// BrightButtons and into the matching LevelN fields by reflection.
			for(int i = 1; i <= 5; i++) {
				Make("Dark" + i, dark);
				typeof(LevelClickListeners).GetField("Level" + i).SetValue(levels, Button("Level" + i, bright));
			}
			levels.Back = Button("Back");
		}
		else if(scene.StartsWith("Level"))
			Level();
	}

	static void Level()
	{
		MainScript main = Make("Main").AddComponent<MainScript>();
		// Two laps; a LapStartTime of 3 matches the countdown the tests read: 3, 2, 1, then GO.
		main.NoofLaps = 2;
		main.LapStartTime = 3;
		// Four materials in pony order; the tests expect entry PonyId to be worn by the player's
		// pony.
		main.positionTextures = new[] { "Chestnut", "White", "Black", "Pink" }.Select(n => new Material { name = n }).ToArray();
		GameObject time = Make("TimeText");
		main.TimeText = time.AddComponent<TextMesh>();
		main.TimeText.text = "3";
		time.AddComponent<MeshRenderer>();

		main.Buttons = Make("Buttons");
		GameObject jump = Button("JumpButton", main.Buttons);
		main.Pause = Button("Pause", main.Buttons);

		main.PauseScreen = main.PauseObj = Make("PauseScreen");
		// PauseScreen and PauseObj are one object; starting it inactive leaves its buttons
		// untouchable until it is shown, because touches follow activeInHierarchy.
		main.PauseScreen.SetActive(false);
		PauseMenuButtons pause = main.PauseScreen.AddComponent<PauseMenuButtons>();
		pause.PauseObj = main.PauseScreen;
		pause.MainMenuButton = Button("PauseMainMenu", main.PauseScreen);
		pause.NotNowButton = Button("NotNow", main.PauseScreen);
		pause.Restart = Button("PauseRestart", main.PauseScreen);

		main.ResultScreen = Make("ResultScreen");
		main.ResultScreen.SetActive(false);
		GameCompletionClickListeners result = main.ResultScreen.AddComponent<GameCompletionClickListeners>();
		result.NextButton = Button("Next", main.ResultScreen);
		result.MainMenuButton = Button("ResultMainMenu", main.ResultScreen);
		result.Restart = Button("ResultRestart", main.ResultScreen);

		GameObject pony = main.Player = main.Pony = Racer("Pony", "PonyCollider");
		pony.AddComponent<CharacterController>();
		pony.AddComponent<GroundControl>().JumpButton = jump;
		ClickListeners clicks = pony.AddComponent<ClickListeners>();
		clicks.player = pony.transform;
		clicks.JumpButton = jump;
		clicks.Pause = main.Pause;
		clicks.PauseObj = main.PauseScreen;

		main.Opponent = new GameObject[2];
		for(int i = 0; i < 2; i++) {
			GameObject o = main.Opponent[i] = Racer("Opponent" + (i + 1), "PlayerSidePony");
			o.AddComponent<BoxCollider>();
			// Opponent paths are closed loops at x 4 and 8: up to z 300, across to x -100, back
			// down and home. For the first opponent that is 300 + 104 + 300 + 104 = 808 units.
			float side = 4 * (i + 1);
			o.AddComponent<HOPath>().points = new[] { new Vector3(side, 0, 0), new Vector3(side, 0, 300), new Vector3(-100, 0, 300), new Vector3(-100, 0, 0), new Vector3(side, 0, 0) };
			Trigger<JumpingCollider>("JumpTrigger" + (i + 1)).GetComponent<JumpingCollider>().Pony = o;
		}
		HOPathDemoBrain brain = Make("PathBrain").AddComponent<HOPathDemoBrain>();
		brain.CubeTrans1 = main.Opponent[0].transform;
		brain.CubeTrans2 = main.Opponent[1].transform;

		GameObject bar = Make("bar");
		bar.AddComponent<SpeedBarManager>();
		bar.transform.localScale = new Vector3(0, 1, 1);
		GameObject[] hurdles = new GameObject[4];
		for(int i = 1; i <= 4; i++) {
			Trigger<CarrotBehaviour>("Carrot" + i);
			hurdles[i - 1] = Trigger<HurdleLogic>("Hurdle" + i);
			hurdles[i - 1].GetComponent<HurdleLogic>().Bar = bar;
		}
		LapDetection lap = Trigger<LapDetection>("FinishLine").GetComponent<LapDetection>();
		lap.Lap = new[] { hurdles[0], hurdles[1] };
		lap.LapCounterText = Make("LapCounterText").AddComponent<TextMesh>();
		Trigger<NoTranslationPlz>("NoTranslationZone");
	}

	static GameObject Racer(string name, string tag)
	{
		GameObject g = Make(name);
		g.tag = tag;
		Animation a = g.AddComponent<Animation>();
		a.AddClip("Jump", 1f);
		a.AddClip("Gallop", 1f);
		a.AddClip("Idle", 1f);
		// The renderer goes on a child named after the racer plus Body, which Show and the tests
		// reach as child 0.
		Make(name + "Body", g).AddComponent<MeshRenderer>();
		return g;
	}
}
