// The start: builds the MainMenu and Levels scenes in code with the game's scripts, as the scenes
// would, hands them to the engine stand-in, and turns the player's typed commands into the calls that
// the buttons and the physics would make. After each command one frame runs and the screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Set by the scene builders below; the tests read these to check panels, text and the car.
	/// </summary>
	public static GUIManager gui;
	public static TypeWriter typeWriter;
	public static Gamemanager game;
	public static CarScript car;
	/// <summary>
	/// Set by the Application.quitting handler that Begin adds; Main stops reading commands once it
	/// is true.
	/// </summary>
	public static bool ended;
	/// <summary>
	/// Set only while the menu scene is built; Levels clears it, so the level command and Screen
	/// skip the level list in the game scene.
	/// </summary>
	static Transform levelButtons;
	static Collider spot;
	static List<GameObject> shown;
	/// <summary>
	/// Maps each label to an action for the loaded scene's buttons only; each builder replaces it,
	/// so a menu label cannot be tapped in the game.
	/// </summary>
	static Dictionary<string, Action> taps;

	static void Main ()
	{
		Begin ();
		Console.WriteLine (Screen ());
		// Also stops at end of input, when ReadLine gives null.
		while (!ended && Console.ReadLine () is string line) {
			try {
				Console.WriteLine (Command (line));
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	/// <summary>Hands the scenes to the engine and loads MainMenu.</summary>
	public static void Begin ()
	{
		// The array order is the build order: LoadLevel(0) builds MainMenu, and index 1 builds
		// Levels.
		Application.scenes = new (string, Action)[] { ("MainMenu", MainMenu), ("Levels", Levels) };
		Application.quitting += () => ended = true;
		// LoadLevel only records the scene; the Frame builds it and runs Start, so gui, taps and
		// shown exist before Screen reads them.
		Application.LoadLevel (0);
		Application.Frame ();
	}

	/// <summary>Runs one command, then one frame (or the frames of a wait), and returns the screen.</summary>
	public static string Command (string line)
	{
		// Splitting into at most two parts keeps spaces in the argument, so "hit Boundary Walls"
		// gives the tag "Boundary Walls".
		var words = line.Trim ().Split (' ', 2);
		var arg = words.Length > 1 ? words [1] : "";
		var frames = 1;
		switch (words [0]) {
		case "name":
			PlayerPrefs.SetString ("name1", arg);
			break;
		case "tap":
			// An unknown label runs no frame and lists the loaded scene's labels instead.
			if (!taps.TryGetValue (arg, out var tap))
				return "no button " + arg + " here: " + string.Join (", ", taps.Keys);
			tap ();
			break;
		case "level":
			var level = int.Parse (arg);
			// Only an open button passes. In the game scene levelButtons is null, and the ?. makes
			// the test false. A number outside 1 to 30 makes GetChild throw, which Main reports.
			if (levelButtons?.GetChild (level - 1).GetComponent<Button> ().interactable == true)
				gui.Onlvlselect (level);
			break;
		case "spot":
			// Stands in for the physics: every script on the car gets OnTriggerEnter with the spot
			// collider.
			car.gameObject.SendMessage ("OnTriggerEnter", spot);
			break;
		case "leave":
			car.gameObject.SendMessage ("OnTriggerExit", spot);
			break;
		case "hit":
			// A new object whose name and tag are both the argument, so "hit Untagged" touches
			// something with the default tag.
			car.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject (arg) { tag = arg } });
			break;
		case "gear":
			RCC_UIDashboardButton.gearD = arg == "on";
			break;
		case "wait":
			// Seconds become 0.02 s frames: "wait 4" runs 200 frames and "wait 3.4" runs 170. The
			// invariant culture keeps "." as the decimal point. A wait under 0.01 s runs no frame.
			frames = (int)Math.Round (double.Parse (arg, CultureInfo.InvariantCulture) / 0.02);
			break;
		default:
			return "commands: name <text>, tap <label>, level <n>, spot, leave, hit <tag>, gear on|off, wait <seconds>";
		}
		// Each frame adds 0.02 s × Time.timeScale to game time. With timeScale 0.0001, "wait 2"
		// runs 100 frames but moves timed events only 0.0002 s.
		for (var i = 0; i < frames; i++)
			Application.Frame ();
		return Screen ();
	}

	static string Screen ()
	{
		// Lists the active objects from shown, with any Text in quotes and any positive y
		// rotation, so a hidden panel simply drops out.
		var screen = Application.scenes [Application.loadedLevel].name + ": " + string.Join (", ", shown.Where (o => o.activeSelf).Select (o =>
			o.name + (o.GetComponent<Text> () is Text t ? " \"" + t.text + "\"" : "")
			+ (o.transform.rotation.eulerAngles.y > 0 ? $" turned {o.transform.rotation.eulerAngles.y:0.##}" : "")));
		if (levelButtons)
			screen += " | open levels: " + string.Join (" ", Enumerable.Range (1, 30).Where (n => levelButtons.GetChild (n - 1).GetComponent<Button> ().interactable));
		// Handbrake state comes from the tagged control built in Levels, which is not in shown.
		if (car)
			screen += " | car at " + car.gameObject.transform.position
				+ (GameObject.FindGameObjectWithTag ("Handbrake").GetComponent<RCC_UIController> ().pressing ? ", handbrake on" : "");
		return screen + (AudioListener.pause ? " | muted" : "");
	}

	static GameObject Show (string name, bool active = false)
	{
		var o = new GameObject (name);
		o.SetActive (active);
		shown.Add (o);
		return o;
	}

	static void MainMenu ()
	{
		shown = new List<GameObject> ();
		car = null;
		gui = new GameObject ("menu").AddComponent<GUIManager> ();
		// The tests index the panels in this order: main menu, level list, quit prompt, challenge.
		gui.Panels = new[] { Show ("main menu", true), Show ("level list"), Show ("quit prompt"), Show ("challenge") };
		gui.SoundBtn = new[] { Show ("Sound on", true), Show ("Sound off") };
		gui.levelzz = gui.Panels [1];
		typeWriter = gui.Panels [3].AddComponent<TypeWriter> ();
		typeWriter.textComp = gui.Panels [3].AddComponent<Text> ();
		// One object serves as the loading screen for both the TypeWriter and the GUIManager.
		typeWriter.loadingbgg = gui.loadingscene = Show ("loading screen");
		// All 30 buttons start locked under a parent tagged Levels; Screen lists those whose
		// Button later becomes interactable.
		levelButtons = new GameObject ("level buttons") { tag = "Levels" }.transform;
		for (var n = 1; n <= 30; n++) {
			var button = new GameObject ("level " + n);
			button.transform.SetParent (levelButtons);
			button.AddComponent<Button> ().interactable = false;
		}
		taps = new Dictionary<string, Action> {
			["back"] = gui.back, ["Rate"] = gui.RateUs, ["Share"] = gui.ShareUs, ["Skip"] = typeWriter.skipbtnn,
			["Soundon"] = () => gui.sound ("Soundon"), ["Soundoff"] = () => gui.sound ("Soundoff")
		};
		// Each lambda captures its own loop variable, so every label passes itself to Buttons.
		foreach (var label in new[] { "Play", "Back Button", "Quit", "no", "yes" })
			taps [label] = () => gui.Buttons (label);
	}

	static void Levels ()
	{
		shown = new List<GameObject> ();
		levelButtons = null;
		game = new GameObject ("game manager").AddComponent<Gamemanager> ();
		// Thirty level objects, then the shared object at index 30.
		game.levels = Enumerable.Range (1, 30).Select (n => Show ("Level " + n)).Append (Show ("shared scene")).ToArray ();
		// The tests index GamePAnel in this order: controls, pause, fail, complete, overlay, car
		// controls.
		game.GamePAnel = new[] { Show ("controls", true), Show ("pause"), Show ("fail"), Show ("complete"), Show ("overlay"), Show ("car controls", true) };
		game.texname = game.GamePAnel [0].AddComponent<Text> ();
		game.GamePAnel [2].AddComponent<failrotate> ();
		game.GamePAnel [5].AddComponent<ScriptOnRccCanvus> ();
		car = new GameObject ("car").AddComponent<CarScript> ();
		// Start n sits at x = 10n, so level 3 starts at (30, 0, 5).
		car.carpos = Enumerable.Range (1, 30).Select (n => new GameObject ("start " + n) { transform = { position = new Vector3 (10 * n, 0, 5) } }).ToList ();
		car.levelObj = Enumerable.Range (1, 30).Select (n => Show ("Spot " + n)).ToArray ();
		car.RCamera = Show ("rear camera");
		car.parking = Show ("Parking");
		new GameObject ("handbrake") { tag = "Handbrake" }.AddComponent<RCC_UIController> ();
		spot = new GameObject ("parking spot").AddComponent<Collider> ();
		taps = new Dictionary<string, Action> {
			["Pause"] = game.Pause, ["Resume"] = game.Resume, ["Restart"] = game.Restart, ["Home"] = game.Home,
			["Next"] = game.nextlevel, ["Park"] = car.ParkButton
		};
	}
}
