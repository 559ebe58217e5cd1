// The start: plays the engine host's part for the game. It registers the scenes and prefabs that the code
// loads by name, each with just the objects, tags and components that the code looks up or binds, wired
// as a scene would wire them (art left out: blank placeholders), loads the first scene, then takes one
// command a line, runs frames and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	const string Commands = "commands: click NAME | key NAME | drag X1 Y1 X2 Y2 | tilt Y | touch NAME | bump NAME | wait SECONDS | answer TEXT";

	/// <summary>
	/// Takes either exactly two arguments, the screen's width and height, or else uses 1024 by 768.
	/// It then reads one command a line until end of input or until the game asks to quit, and
	/// prints the screen or "quit" after each command.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args.Length == 2 ? int.Parse(args[0]) : 1024, args.Length == 2 ? int.Parse(args[1]) : 768);
		Console.WriteLine(Commands);
		Console.WriteLine(Show());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			Do(line);
			Console.WriteLine(Application.quitRequested ? "quit" : Show());
		}
	}

	/// <summary>
	/// Resets the screen size, the quit flag and the input, registers every scene and asset, then
	/// loads Setup. The five frames let the Setup behaviours start, and a scene they request with
	/// Application.LoadLevel loads at the end of one of these frames.
	/// </summary>
	public static void Start(int width, int height)
	{
		Screen.width = width;
		Screen.height = height;
		Application.quitRequested = false;
		Input.ResetInputAxes();
		Register();
		Engine.LoadScene("Setup");
		Frames(5);
	}

	public static void Do(string line)
	{
		// Splits at the first space only, so rest keeps its inner spaces and serves both as an
		// object's name and as a list of numbers.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		// A word that does not parse becomes 0, and an empty rest still yields one number, so
		// numbers[0] exists for tilt and wait: "tilt" alone sets a tilt of 0.
		float[] numbers = rest.Split(' ').Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		// Only an active object whose name matches rest exactly is found.
		GameObject named = GameObject.Find(rest);
		switch (words[0]) {
		// Presses at the object's screen point through the main camera: with the camera at (0, 0,
		// -10) on a 1024 by 768 screen, the Play button at (0, 150, 0) maps to (512, 534, 10).
		case "click" when named != null:
			Press(Camera.mainCamera.WorldToScreenPoint(named.transform.position), null);
			break;
		// Enum.TryParse here matches the enum's names case-sensitively, such as Escape or
		// LeftArrow. The key reads as pressed for this one frame, because EndFrame then clears the
		// key-down set.
		case "key" when Enum.TryParse(rest, out KeyCode key):
			Input.SetKey(key, true);
			Engine.Frame();
			Input.SetKey(key, false);
			break;
		// Takes screen coordinates, not world ones, and only with exactly four numbers.
		case "drag" when numbers.Length == 4:
			Press(new Vector3(numbers[0], numbers[1], 0), new Vector3(numbers[2], numbers[3], 0));
			break;
		case "tilt":
			// Only the y component is set, and it stays until the next tilt; only the five frames
			// below run.
			Input.acceleration = new Vector3(0, numbers[0], 0);
			break;
		case "touch" when named != null:
		// Both labels share this body: touch sends OnTriggerStay with the collider itself, bump
		// sends OnCollisionStay wrapped in a Collision. Either message reaches every behaviour on
		// the ball.
		case "bump" when named != null:
			// The ball meets the object only while both colliders are on.
			GameObject ball = GameObject.Find("PlayerBall");
			if (named.collider.enabled && ball.collider.enabled) {
				ball.SendMessage(words[0] == "touch" ? "OnTriggerStay" : "OnCollisionStay", words[0] == "touch" ? named.collider : new Collision { collider = named.collider });
			}
			break;
		case "wait":
			// Converts seconds to frames at 0.02 s each: "wait 1.5" runs 75 frames, then the five
			// below.
			Frames((int)Math.Round(numbers[0] / Engine.frameTime));
			break;
		case "answer":
			// Hands the typed text to the controller's behaviours as the reply to a printed
			// dialog.
			GameObject.Find("GameController").SendMessage("dialogMessage", rest);
			break;
		default:
			// Also reached when a guard fails, as with click on an absent name. An unknown name
			// prints a notice, and anything else prints the command list.
			Console.WriteLine(named == null && rest != "" ? "nothing named " + rest + " is on the screen" : Commands);
			break;
		}
		// Every command, even an unknown one, is followed by five frames so its effects settle
		// before the screen is printed.
		Frames(5);
	}

	/// <summary>
	/// A click takes two frames and a drag three. The press shows as mouse-down in the first frame
	/// and the release as mouse-up in the last, since Input keeps each for one frame only.
	/// </summary>
	static void Press(Vector3 at, Vector3? dragTo)
	{
		Input.mousePosition = at;
		Input.SetMouseButton(true);
		Engine.Frame();
		if (dragTo != null) {
			Input.mousePosition = dragTo.Value;
			Engine.Frame();
		}
		Input.SetMouseButton(false);
		Engine.Frame();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// The screen: its status, what shows and can be tapped, the level's pieces, the banner, the turn.
	/// </summary>
	public static string Show()
	{
		// A sprite is listed when it has no renderer or an enabled one, with its id when that id
		// is not 0. A button is listed only while both the button and its collider are enabled.
		var lines = new List<string> {
			"screen: " + FDApp.ScreenStatus + " (" + tk2dSystem.CurrentPlatform + ")",
			"texts: " + string.Join(" | ", Engine.Active<tk2dTextMesh>().Select(t => t.shownText)),
			"sprites: " + string.Join(" ", Engine.Active<tk2dSprite>().Where(s => s.renderer == null || s.renderer.enabled).Select(s => s.gameObject.name + (s.spriteId != 0 ? ":" + s.spriteId : ""))),
			"buttons: " + string.Join(" ", Engine.Active<tk2dButton>().Where(b => b.enabled && b.collider.enabled).Select(b => b.gameObject.name)),
		};
		// The level line appears only while Wheel exists, and it lists every collider nested under
		// it at any depth, marking disabled ones "(off)".
		GameObject wheel = GameObject.Find("Wheel");
		if (wheel != null) {
			lines.Add("level: " + string.Join(" ", Engine.Active<Collider>().Where(c => IsUnder(c.gameObject, wheel)).Select(c => c.gameObject.name + (c.enabled ? "" : "(off)"))));
		}
		var ads = Android.InMemorySharedPreference.getStaticInstance();
		// The banner counts as hidden until the preferences say otherwise, and its gravity
		// defaults to BOTTOM.
		lines.Add("banner: " + (ads.getBoolean("__adsVisible", false) ? "shown at " + (FDAdManager.Gravity)ads.getInt("__adsGravity", (int)FDAdManager.Gravity.BOTTOM) : "hidden"));
		// The null-conditional covers a scene without a GameController; GetType().Name shows the
		// actual control class in use.
		FDControl control = GameObject.Find("GameController")?.GetComponent<FDControl>();
		if (control != null) {
			lines.Add(string.Format(CultureInfo.InvariantCulture, "direction: {0:0.#}, gravity: {1}, control: {2}", control.direction, Physics.gravity, control.GetType().Name));
		}
		return string.Join("\n", lines);
	}

	static bool IsUnder(GameObject go, GameObject ancestor)
	{
		// Starts from the parent, so an object is never under itself.
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			if (t.gameObject == ancestor) {
				return true;
			}
		}
		return false;
	}

	// ---- The scenes and prefabs, by the names the code loads them. ----

	static void Register()
	{
		// The Setup scene is a single object carrying FDSetup.
		Engine.scenes["Setup"] = () => new[] { Obj("Setup").With<FDSetup>().gameObject };
		Engine.scenes["Game"] = GameScene;
		// Prefabs are registered under LEVEL_PATH plus "/" plus the name; see Prefab.
		Prefab(FDConstants.MENU_OBJECTS, MenuObjects);
		Prefab(FDConstants.OPTIONS_OBJECTS, OptionsObjects);
		Prefab(FDConstants.AUTHORS_OBJECTS, AuthorsObjects);
		Prefab(FDConstants.PACKS_OBJECTS, PacksObjects);
		Prefab(FDConstants.LEVELS_OBJECTS, LevelsObjects);
		Prefab(FDConstants.GAMESCENE_OBJECTS, GameObjects);
		Prefab(FDConstants.ENDLEVEL_OBJECTS, EndLevelObjects);
		for (int pack = 1; pack <= FDConstants.packs.Count; pack++) {
			FDPack p = FDConstants.packs[pack - 1];
			for (int access = 0; access <= 1; access++) {
				// Each pack gets two icons, access 0 and 1. Substring(6) drops "Icons/", so pack 2
				// with access 1 registers "Icons/2_1" building the sprite "Icon2_1". Because icon
				// is declared inside the loop, each lambda keeps its own value.
				string icon = "Icons/" + pack + "_" + access;
				Prefab(icon, () => Sprite("Icon" + icon.Substring(6), null).gameObject);
			}
			for (int level = 1; level <= p.LevelCount; level++) {
				// Every level path, such as a pack's name plus "/3", builds the same layout.
				Prefab(p.Name + "/" + level, Level);
			}
		}
		foreach (string clip in new[] { "music", "boom", "star", "finish", "button" }) {
			// Each clip is registered under "Audio/" plus its name, and the foreach variable is
			// captured fresh per iteration.
			Engine.assets["Audio/" + clip] = () => new AudioClip { name = clip };
		}
	}

	static void Prefab(string name, Func<GameObject> build)
	{
		// Resources.Load calls the builder on every load, so each load yields a fresh object tree.
		Engine.assets[FDConstants.LEVEL_PATH + "/" + name] = build;
	}

	static GameObject[] GameScene()
	{
		// The sprite collection's atlas for the platform FDSetup chose: a blank placeholder.
		new Texture { name = "Atlas@" + tk2dSystem.CurrentPlatform };

		GameObject controller = Obj("GameController");
		var game = controller.With<FDGameController>();
		var menu = controller.With<FDMenuController>();
		var sound = controller.With<FDSoundManager>();
		var level = controller.With<FDLevel>();
		// Menu and game share one progress manager, one sound manager and one level.
		menu.progressManager = game.progressManager = controller.With<FDProgressManager>();
		menu.soundManager = game.soundManager = sound;
		menu.level = game.level = level;
		menu.gameController = game;
		game.timer = controller.With<FDTimer>();
		controller.With<TestScript>();
		sound.sound = controller.With<AudioSource>();
		// GetComponent returns the first AudioSource, so the second one is reachable only through
		// the music field.
		sound.music = controller.With<AudioSource>();

		// The player's ball; the level's own "Ball" only marks where it starts.
		GameObject ball = Obj("PlayerBall", null, 0, 0, 20);
		Box(ball, 20, 20);
		ball.With<Renderer>();
		ball.With<Rigidbody>();
		ball.With<ParticleSystem>();
		Obj("BallShadow", ball, 0, 0, 20).With<Renderer>();
		// The game's ball and the level's ballOrig are the same FDBall.
		game.ball = level.ballOrig = ball.With<FDBall>();

		GameObject main = Obj("MainCamera", null, 0, 0, -10);
		// Camera.mainCamera finds the camera by this tag, which is what click uses.
		main.tag = "MainCamera";
		main.With<Camera>();
		main.With<tk2dCamera>();
		GameObject other = Obj("OtherCamera", null, 0, 0, -10);
		other.tag = FDConstants.OTHER_TAG;
		other.With<Camera>();
		// The menu is part of the scene from the start; its prefab stays registered for later
		// loads.
		return new[] { controller, ball, main, other, MenuObjects() };
	}

	static GameObject MenuObjects()
	{
		GameObject root = Obj(FDConstants.MENU_OBJECTS);
		Button("Play", root, 0, 150, "PlayClicked");
		Button("Options", root, 0, 50, "OptionsClicked");
		Button("Authors", root, 0, -50, "AuthorsClicked");
		Button("Exit", root, 0, -150, "ExitClicked");
		return root;
	}

	static GameObject OptionsObjects()
	{
		GameObject root = Obj(FDConstants.OPTIONS_OBJECTS);
		var labels = root.With<FDSoundText>();
		labels.musicOn = Text("MusicOn", root, "Music: on");
		labels.musicOff = Text("MusicOff", root, "Music: off");
		labels.soundOn = Text("SoundOn", root, "Sound: on");
		labels.soundOff = Text("SoundOff", root, "Sound: off");
		labels.accelOn = Text("AccelOn", root, "Tilt: on");
		labels.accelOff = Text("AccelOff", root, "Tilt: off");
		// These buttons pass workAlways as true, while the main menu's keep the default false.
		Button("Music", root, 300, 150, "MusicClicked", true);
		Button("Sound", root, 300, 50, "SoundClicked", true);
		Button("Controls", root, 300, -50, "ControlsClicked", true);
		Button("CloseOptions", root, 300, -150, "ExitOptionsClicked", true);
		return root;
	}

	static GameObject AuthorsObjects()
	{
		GameObject root = Obj(FDConstants.AUTHORS_OBJECTS);
		var text = root.With<FDLocalization>();
		text.sprite = Text("AuthorsText", root, "");
		text.engText = "Made by the authors";
		// Both texts are supplied; Application.systemLanguage comes from the LANG variable.
		text.ruText = "Сделано авторами";
		Button("CloseAuthors", root, 300, -150, "ExitAuthorsClicked", true);
		return root;
	}

	static GameObject PacksObjects()
	{
		GameObject root = Obj(FDConstants.PACKS_OBJECTS);
		var packs = root.With<FDPackController>();
		packs.starReached = Text("PackStars", root, "");
		packs.packName = Text("PackName", root, "");
		packs.back = Button("PackIcon", root, 0, 0, "PackClicked").GetComponent<tk2dButton>();
		// The arrows send their messages to the packs root, where FDPackController sits.
		packs.left = Button("Left", root, -300, 0, "LeftPackClicked", false, root).With<tk2dSprite>();
		packs.right = Button("Right", root, 300, 0, "RightPackClicked", false, root).With<tk2dSprite>();
		Button("BackToMenu", root, -400, -300, "BackToMenuClicked");
		return root;
	}

	static GameObject LevelsObjects()
	{
		GameObject root = Obj(FDConstants.LEVELS_OBJECTS);
		var list = root.With<FDLevelController>();
		list.starReached = Text("LevelStars", root, "");
		// One slot for each level of the first pack.
		list.levels = new FDLevelState[FDConstants.packs[0].LevelCount];
		for (int i = 0; i < list.levels.Length; i++) {
			string number = (i + 1).ToString();
			// Five per row, 200 apart across and 150 down: i = 7 gives (0, 100).
			GameObject go = Obj(number, root, -400 + i % 5 * 200, 250 - i / 5 * 150);
			Box(go, 100, 40);
			var button = go.With<tk2dButton>();
			button.messageName = "Clicked";
			// Each level button targets its own object, which carries the FDLevelState.
			button.targetObject = go;
			var state = list.levels[i] = go.With<FDLevelState>();
			state.button = button;
			state.locck = Sprite("Lock" + number, go).gameObject;
			state.text = Text("Number" + number, go, number).gameObject;
			state.star = Sprite("Star" + number, go).gameObject;
			state.noStar = Sprite("NoStar" + number, go).gameObject;
		}
		Button("BackToPacks", root, -450, -330, "BackToPacksClicked");
		return root;
	}

	static GameObject GameObjects()
	{
		GameObject root = Obj(FDConstants.GAMESCENE_OBJECTS);
		Obj("Wheel", root);
		GameObject back = Obj("BackWheel", root, 0, 0, 10);
		back.tag = FDConstants.BACKWHEEL_TAG;
		// The back wheel's 500 by 500 box at z 10 lies nearer than the pieces at z 20, so a press
		// over it hits this box first, because Raycast picks the smallest z.
		Box(back, 500, 500);
		back.With<FDWheelMain>();
		foreach (string tag in new[] { "WheelSmall", "WheelSmall-1" }) {
			GameObject wheel = Obj(tag, root);
			wheel.tag = tag;
			wheel.With<FDWheel>();
		}
		var star = Obj("HudStar", root).With<FDStar>();
		star.gameObject.tag = FDConstants.STAR_TAG;
		star.sprite = star.gameObject.With<tk2dSprite>();
		// The HUD star starts on its no-star frame.
		star.sprite.spriteId = star.frameNoStar;
		GameObject levelText = Obj("LevelText", root);
		levelText.tag = FDConstants.LEVELTEXT_TAG;
		levelText.With<FDLevelText>().text = levelText.With<tk2dTextMesh>();
		GameObject finger = Obj("Finger", root);
		finger.With<Renderer>();
		finger.With<tk2dSprite>();
		finger.With<Animation>().AddClip("finger", 1.5f);
		finger.With<FDFinger>();
		Button("Restart", root, 450, 330, "RestartLevel");
		Button("ToMenu", root, -450, 330, "OpenMenu");
		return root;
	}

	static GameObject EndLevelObjects()
	{
		GameObject root = Obj(FDConstants.ENDLEVEL_OBJECTS);
		var check = root.With<FDNextLevelCheck>();
		check.time = Text("Time", root, "");
		check.star = Sprite("EndStar", root);
		check.nextButton = Button("Next", root, 0, -300, "NextClicked", true).With<tk2dSprite>();
		check.lockButton = Sprite("NextLocked", root);
		Sprite("Lock", check.lockButton.gameObject);
		Button("Replay", root, -200, -300, "ReplayClicked", true);
		Button("Menu", root, 200, -300, "MenuClicked", true);
		return root;
	}

	/// <summary>
	/// One layout serves every level: the ball's spawn and one of each piece.
	/// </summary>
	static GameObject Level()
	{
		GameObject root = Obj("Level");
		// The Ball marks the spawn at (-200, 150) and carries its shadow five units below.
		Obj("BallShadow", Obj("Ball", root, -200, 150, 20), -200, 145, 20);
		Piece("Finish", root, 0, -150, FDConstants.FINISH_TAG);
		Piece("Knives", root, -50, -200, FDConstants.KNIVES_TAG);
		Piece("WaterBall", root, 150, 150, FDConstants.WATERBALL_TAG);
		// The Secret piece is the one object listed for FDActive.
		root.With<FDActive>().goes = new[] { Piece("Secret", root, -150, 150, "Untagged") };

		GameObject gates = Piece("Gates", root, 0, 50, "Untagged");
		gates.With<Animation>().AddClip("gates", 0.5f);
		var gate = gates.With<FDGates>();
		gate.downGate = Piece("DownGate", gates, 0, 40, "Untagged");
		gate.upGate = Piece("UpGate", gates, 0, 60, "Untagged");

		// The switch's extra event reveals a hidden star; that star's event toggles the gates once.
		var toggle = Piece("Switch", root, -100, 0, FDConstants.SWITCH_TAG).With<FDSwitch>();
		toggle.gates = new[] { gate };
		GameObject hiddenStar = Piece("HiddenStar", root, 150, -100, FDConstants.STAR_TAG);
		// The gate is referenced by both switches and by the hidden star.
		hiddenStar.With<FDHardmode>().gates = new[] { gate };
		var reveal = toggle.gameObject.With<FDActiveStar>();
		reveal.star = new[] { hiddenStar };
		toggle.additionalEvent = reveal;

		var once = Piece("OneUseSwitch", root, 100, 0, FDConstants.SWITCH_TAG).With<FDSwitch>();
		once.gates = new[] { gate };
		// Of the two switches, only this one is marked for a single use.
		once.oneUse = true;
		once.gameObject.With<Animation>().AddClip("button", 0.3f);

		// The star reveals and arms the candle, which waits disabled until then.
		GameObject candle = Piece("Candle", root, 50, -200, FDConstants.CANDLE_TAG);
		candle.With<Renderer>();
		candle.With<Animation>().AddClip("candle_down", 0.5f);
		var flame = candle.With<FDCandle>();
		// While disabled, the candle is not Running, so neither Start nor Update reaches it until
		// something enables it.
		flame.enabled = false;
		flame.fireInterval = 2;
		flame.withoutFireInterval = 2;
		flame.particle = Obj("Flame", candle, 50, -190, 20).With<ParticleSystem>();
		flame.particle.gameObject.With<Renderer>();
		Obj("Wick", candle, 50, -200, 20).With<Renderer>();
		// The visible star holds the candle, to enable it later.
		Piece("Star", root, -150, -100, FDConstants.STAR_TAG).With<FDEnableScripts>().candles = new[] { flame };
		return root;
	}

	// ---- Building blocks. ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The position is set in world space; a later move of the parent does not carry this
		// object with it.
		go.transform.position = new Vector3(x, y, z);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// An extension on GameObject; AddComponent wakes a behaviour at once if its object is already
	/// in the scene.
	/// </summary>
	static T With<T>(this GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	static void Box(GameObject go, float width, float height)
	{
		// The depth of 1 does not matter to Raycast, which tests each box at its own centre z.
		go.With<Collider>().size = new Vector3(width, height, 1);
	}

	static GameObject Piece(string name, GameObject parent, float x, float y, string tag)
	{
		// Pieces sit at z 20 in 30 by 30 boxes, and all carry the given tag.
		GameObject go = Obj(name, parent, x, y, 20);
		go.tag = tag;
		Box(go, 30, 30);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, string message, bool workAlways = false, GameObject target = null)
	{
		GameObject go = Obj(name, parent, x, y);
		Box(go, 120, 60);
		var button = go.With<tk2dButton>();
		button.messageName = message;
		// With a null target the message goes where tk2dButton sends it by default; the arrows
		// pass an explicit target.
		button.targetObject = target;
		var fd = go.With<FDButton>();
		fd.button = button;
		fd.workAlways = workAlways;
		return go;
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text)
	{
		var mesh = Obj(name, parent).With<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	static tk2dSprite Sprite(string name, GameObject parent)
	{
		return Obj(name, parent).With<tk2dSprite>();
	}
}
