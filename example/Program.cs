// The start: plays Unity's part for the game's scripts. It registers and builds the four scenes,
// loads DummyScene, and turns each typed command into the player's input for a frame or more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Start builds DummyScene and shows it before any input is read. The loop then ends at the end of
// input, or once Application.Quit has set Player.quit.
Console.Write(Host.Start());
for (string line; !Player.quit && (line = Console.ReadLine()) != null; )
	Console.Write(Host.Do(line));

public static class Host
{
	/// <summary>
	/// Maps each screen element to the panel it sits on, or to null when it sits on the screen
	/// itself. Shown walks this chain, and State lists its keys.
	/// </summary>
	static readonly Dictionary<GameObject, GameObject> panels = new Dictionary<GameObject, GameObject>();
	/// <summary>
	/// Holds the "Object.method" handlers for each element. Only elements given calls in Ui appear
	/// here, so only they can be clicked.
	/// </summary>
	static readonly Dictionary<GameObject, string[]> handlers = new Dictionary<GameObject, string[]>();
	/// <summary>
	/// Holds prefabs by name for the hit command. Prefabs are kept out of the scene's objects, so
	/// Named misses them and Hit copies them instead.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>Starts the game afresh at DummyScene, runs its first frame and gives what the player sees.</summary>
	public static string Start()
	{
		// The builders are registered before Player.Start, because Load looks the scene up in
		// Player.scenes.
		Player.scenes["DummyScene"] = Menu;
		for (var n = 1; n <= 3; n++)
		{
			// A for loop's variable is shared by every lambda made in it, so without this copy all
			// three builders would see n as 4 after the loop.
			var level = n;
			Player.scenes["Level" + n] = () => Level(level);
		}
		Player.Start("DummyScene");
		// This first frame runs Awake and Start, so the returned state shows the scene after its
		// setup.
		Player.Frame();
		return State();
	}

	/// <summary>Runs one command line and gives what the player sees after it.</summary>
	public static string Do(string line)
	{
		// Empty entries are dropped, so "click   PlayBT" with extra spaces still gives two words.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var arg = w.Length > 1 ? w[1] : "";
		if (w.Length == 2 && w[0] == "key")
			Player.Frame(key: arg);
		else if (w.Length == 2 && w[0] == "click")
		{
			// Names repeat, such as Close on levelDialogBox and on HelpScreen, or Menu on three
			// level dialogs. The first match that is shown wins, so the name reaches whichever
			// dialog is open.
			var button = handlers.Keys.FirstOrDefault(b => b.name == arg && Shown(b));
			if (button == null) return "no button " + arg + " is shown\n";
			// Handlers are sent in the order given. For example, PlayBT sends enableDialogBox to
			// Manager, then openLevelDialogBox to dialogBoxSelector, and only then does a frame
			// run.
			foreach (var h in handlers[button])
				Named(h.Split('.')[0]).SendMessage(h.Split('.')[1]);
			Player.Frame();
		}
		else if (w.Length == 3 && w[0] == "touch" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
			Player.Frame(touch: new Vector3(x, y, 0));
		else if (w.Length >= 3 && w.Length % 2 == 1 && w[0] == "hit" && w.Skip(1).All(n => Named(n) != null || prefabs.ContainsKey(n)))
		{
			// Pairs given together collide in the same frame.
			for (var i = 1; i < w.Length; i += 2) Player.Collide(Hit(w[i]), Hit(w[i + 1]));
			// Destroy calls made during the collisions become timers due at once, so this frame's
			// timer step carries them out.
			Player.Frame();
		}
		else if (w.Length == 2 && w[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			for (var i = 0; i == 0 || i < Math.Round(seconds / Player.Step); i++) Player.Frame();
		else
			return "unknown command: " + line + "\n";
		// A scene loaded at the end of the command's last frame is shown after its first frame.
		if (Player.log.Any(l => l.StartsWith("load "))) Player.Frame();
		// State empties the log, so each command's output holds only what happened since the
		// command before it.
		return State();
	}

	/// <summary>The level, time, sound, ads, cursor, camera, HUD texts, shown objects and the log since the last command.</summary>
	public static string State()
	{
		var ads = AdsManager.SharedObject();
		var camera = Named("Camera");
		// "-" marks an object absent from the current scene, such as Score in DummyScene.
		string Text(string name) { var o = Named(name); return o ? o.guiText.text : "-"; }
		// InvariantCulture keeps decimal points as dots whatever the machine's locale, so a time
		// scale of one half prints as 0.5.
		var state = string.Format(CultureInfo.InvariantCulture,
			"level {0}, time scale {1}, volume {2}, banner {3}, interstitial {4}, cursor {5}, camera {6}\nscore {7}, rockets {8}\nshown: {9}\n",
			Application.loadedLevelName, Time.timeScale, AudioListener.volume, ads.bannerShown, ads.interstitialShown, Screen.showCursor,
			camera ? camera.transform.position.ToString() : "-", Text("Score"),
			Text("RocketCountBox"), string.Join(" ", panels.Keys.Where(Shown).Select(o => o.name)));
		state += string.Concat(Player.log.Select(l => "  " + l + "\n"));
		Player.log.Clear();
		return state;
	}

	/// <summary>A scene object by name, shown or not.</summary>
	public static GameObject Named(string name) { return Player.Objects.FirstOrDefault(o => o.name == name); }

	/// <summary>Whether a screen element of that name is shown.</summary>
	public static bool Shown(string name) { return panels.Keys.Any(o => o.name == name && Shown(o)); }

	/// <summary>A screen element is shown while it and the panel it sits on are active.</summary>
	static bool Shown(GameObject o) { return o.activeSelf && (panels[o] == null || Shown(panels[o])); }

	/// <summary>
	/// An object already in the scene is hit as it stands. Otherwise the prefab is copied at its
	/// own position, e.g. Enemy at (10, 0, 40). OnCollisionEnter then reaches the copy before its
	/// Awake and Start, which run in the frame that follows.
	/// </summary>
	static GameObject Hit(string name)
	{
		return Named(name) ?? (GameObject)UnityEngine.Object.Instantiate(prefabs[name], prefabs[name].transform.position, Quaternion.identity);
	}

	/// <summary>A screen element on a panel (null: on the screen), and the "Object.method" handlers a click on it calls.</summary>
	static GameObject Ui(string name, string panel, params string[] calls)
	{
		var o = new GameObject(name);
		// The panel is found by name when the element is made, so the panel must be built first,
		// as levelDialogBox is before Level1Button. An unknown panel gives null, and the element
		// counts as sitting on the screen.
		panels[o] = panel == null ? null : Named(panel);
		if (calls.Length > 0) handlers[o] = calls;
		return o;
	}

	static GameObject Prefab(string name, string tag, float x = 0)
	{
		// Player.Prefab takes the object back out of the scene list, so it never runs frames and
		// never shows in Named.
		var o = prefabs[name] = Player.Prefab(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, 0, 40);
		return o;
	}

	/// <summary>Points each public GameObject field of a behaviour at the scene object of the same name.</summary>
	static T Wire<T>(T behaviour) where T : MonoBehaviour
	{
		// Only fields declared on the behaviour's own type are set. A field with no object of its
		// name gets null, so every object it needs must exist before Wire runs.
		foreach (var f in behaviour.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.DeclaringType == behaviour.GetType()))
			f.SetValue(behaviour, Named(f.Name));
		return behaviour;
	}

	static void Clear()
	{
		// Load drops the previous scene's objects, but these dictionaries would keep them, so each
		// builder calls Clear first.
		panels.Clear();
		handlers.Clear();
		prefabs.Clear();
	}

	static void Menu()
	{
		Clear();
		// A GameObject joins Player.objects in its constructor, so creating it is enough to place
		// it in the loaded scene.
		new GameObject("Camera").AddComponent<transCam>();
		new GameObject("bckMusic").AddComponent<AudioSource>();
		var click = new GameObject("ButtonSoundPlayer");
		click.AddComponent<AudioSource>();
		var sound = click.AddComponent<ButtonSound>();
		sound.butnSoun = new AudioClip { name = "click" };
		Ui("SideBar", null);
		Ui("Title", null);
		Ui("HelpBT", null, "Manager.openHelpScreen");
		Ui("SoundBT", null, "Manager.disableSound");
		Ui("SoundOFFBT", null, "Manager.enableSound");
		Ui("ShareBT", null, "Manager.shareBT");
		Ui("PlayBT", null, "Manager.enableDialogBox", "dialogBoxSelector.openLevelDialogBox");
		Ui("levelDialogBox", null);
		Ui("Level1Button", "levelDialogBox", "Manager.loadLevel1");
		Ui("Level2Button", "levelDialogBox", "Manager.loadLevel2");
		Ui("Level3Button", "levelDialogBox", "Manager.loadLevel3");
		Ui("Lock2Locked", "levelDialogBox");
		Ui("Lock3Locked", "levelDialogBox");
		Ui("Close", "levelDialogBox", "Manager.disableDialogBox");
		Ui("HelpScreen", null);
		Ui("Close", "HelpScreen", "Manager.closeHelpScreen");
		Ui("QuitDB", null);
		Ui("Yes", "QuitDB", "Manager.Quit");
		Ui("No", "QuitDB", "Manager.DontQuit");
		var selector = new GameObject("dialogBoxSelector").AddComponent<dialogBoxSelector>();
		selector.levelDBox = Named("levelDialogBox");
		selector.MainDBox = Named("SideBar");
		// Wire fills Manager's GameObject fields from the objects built above. ButtonSoundPlayer
		// is set by hand because it takes the ButtonSound component.
		Wire(new GameObject("Manager").AddComponent<GameManager>()).ButtonSoundPlayer = sound;
	}

	static void Level(int n)
	{
		Clear();
		Ui("PauseBT", null, "Manager.pause");
		var score = Ui("Score", null);
		score.AddComponent<GUIText>();
		score.AddComponent<ScoreCount>();
		Ui("CrossHair", null);
		var fire = Ui("FireButton", null);
		fire.AddComponent<FireBTGuiTex>().aTexture = new Texture { name = "FireBT" };
		fire.AddComponent<rect>();
		var rockets = Ui("RocketCountBox", null);
		rockets.AddComponent<GUIText>();
		rockets.AddComponent<RocketCount>();
		Ui("PauseDialogBox", null);
		Ui("Resume", "PauseDialogBox", "Manager.UnPause");
		// Restart and, below, Retry both reload the same level n.
		Ui("Restart", "PauseDialogBox", "Manager.loadLevel" + n);
		Ui("Menu", "PauseDialogBox", "Manager.loadMenu");
		Ui("Quit", "PauseDialogBox", "Manager.ESCpre");
		Ui("QuitDB", null);
		Ui("Yes", "QuitDB", "Manager.Quit");
		Ui("No", "QuitDB", "Manager.DontQuit");
		Ui("GameOverDB", null);
		Ui("Retry", "GameOverDB", "Manager.loadLevel" + n);
		Ui("Menu", "GameOverDB", "Manager.loadMenu");
		Ui("MissionComDB", null);
		// Level 3 gets no Next button, so its mission-complete dialog offers only Menu.
		if (n < 3) Ui("Next", "MissionComDB", "Manager.loadLevel" + (n + 1));
		Ui("Menu", "MissionComDB", "Manager.loadMenu");
		new GameObject("backGrSound").AddComponent<AudioSource>();
		var launcher = new GameObject("Launcher");
		launcher.AddComponent<Animation>();
		launcher.AddComponent<fire_handler>();
		var car = new GameObject("Car");
		car.AddComponent<Animation>();
		car.AddComponent<FireAnimationPlayer>();
		new GameObject("CursorLock").AddComponent<CursorLock>();
		new GameObject("Wall1").AddComponent<wall1Coll>();
		new GameObject("Wall2").AddComponent<wall2Coll>();
		// The manager type is chosen by number, e.g. n = 2 loads GameManagerLEVE2 from the Game
		// assembly.
		var manager = Wire((MonoBehaviour)new GameObject("Manager").AddComponent(Type.GetType("GameManagerLEVE" + n + ", Game")));
		// ScoreField is pointed at the Score element, whose name differs from the field's, so Wire
		// cannot find it by name.
		manager.GetType().GetField("ScoreField").SetValue(manager, score);

		var explosion = Prefab("Explosion", "Untagged");
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<explosion_sound_handler>();
		explosion.AddComponent<DelayedSelfDestroyer>();
		// Each Rocket copy keeps a reference to the Explosion prefab, not to a scene object.
		Prefab("Rocket", "Untagged").AddComponent<explosionOnRocketFire>().explosion = explosion;
		Prefab("Enemy", "enemyVehicle", 10);
		Prefab("Civilian", "civilianVehicle", -10);
		Prefab("Vehicle", "Untagged").AddComponent<EndPointDestroyer>();
		Prefab("P1Vehicle", "Untagged").AddComponent<P1EndPointDestroyer>();
		Prefab("P2Vehicle", "Untagged").AddComponent<P2EndPointDestroyer>();
		Prefab("P3Vehicle", "Untagged").AddComponent<P3EndPointDestroyer>();
		Prefab("P1End", "p1_end_point");
		Prefab("P2End", "p2_end_point");
		Prefab("P3End", "p3_end_point");
		Prefab("Shell", "Untagged").AddComponent<CollisionDestroyer>();
		Prefab("Target", "Destroy").AddComponent<HitTimedDestroyer>();
	}
}
