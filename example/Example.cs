// The host's part: builds in code the scenes that the game loads, then feeds the player's typed
// commands to the engine stand-in, one a line, and shows what is on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Runs once, before Main or Play first uses Example. The order of AddScene calls sets the
	/// index that Application.LoadLevel(int) resolves: 0 is mainmenu, 2 is GamePlay and 4 is
	/// Terrain1. Resources.Add takes each registered game object back out of the scene list, so
	/// "unity" and "heyzap" can only be loaded by name and never take part in a frame.
	/// </summary>
	static Example() {
		Engine.AddScene("mainmenu", MainMenu);
		Engine.AddScene("start", StartMenu);
		Engine.AddScene("GamePlay", GamePlay);
		Engine.AddScene("quit", QuitMenu);
		Engine.AddScene("Terrain1", Terrain1);
		foreach (var name in new[] { "MenuBG", "Play_Btn", "Music_on_Btn", "Music_off_Btn", "More_Apps_Btn", "texTitle", "texQuit" })
			Resources.Add(name, Asset<Texture2D>(name));
		Resources.Add("unity", new GameObject("unity"));
		Resources.Add("heyzap", new GameObject("heyzap"));
	}

	static void Main(string[] args) {
		// The first argument names the start scene, so running with GamePlay skips the menus.
		// Commands come from standard input.
		Play(args.Length > 0 ? args[0] : "mainmenu", Console.In);
	}

	/// <summary>A phone's portrait screen, Android, the scene, then the commands until the input ends or the game quits.</summary>
	public static void Play(string scene, TextReader input) {
		// Every call resets the screen, the platform, the frame step and the quit flag before
		// loading, so a test can call Play again after a game has quit. A step of 0.02 s means 50
		// frames make one second of game time.
		Screen.width = 480;
		Screen.height = 800;
		Application.platform = RuntimePlatform.Android;
		Time.deltaTime = 0.02f;
		Engine.quit = false;
		Engine.Load(scene);
		// The loop ends when the input runs out, when ReadLine returns null, or once a script has
		// quit the game, even in the middle of the remaining lines.
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) Command(line.Trim());
	}

	static void Command(string line) {
		// Splitting drops empty entries, so runs of spaces are harmless. A blank line or one
		// starting with # runs no frame.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || line.StartsWith("#")) return;
		// The invariant culture makes "1.5" parse the same on any machine. A missing or malformed
		// number throws, and nothing here catches it, so the exception leaves Play.
		float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
		// Each command runs one frame unless it is wait, so its effect is seen by the scripts'
		// next Update and OnGUI.
		int frames = 1;
		switch (word[0]) {
			case "move": Input.mousePosition = new Vector3(Number(1), Number(2), 0); break;
			// Only the flag changes here. The engine compares it with the previous frame, so press
			// reads as button down for one frame and release as button up for one frame.
			case "press": Input.fire = true; break;
			case "release": Input.fire = false; break;
			// The phase is matched without regard to case, so "touch began 240 400" works. Began
			// and Moved hold the fire flag, and Ended releases it.
			case "touch": Input.Touch(Enum.Parse<TouchPhase>(word[1], true), Number(2), Number(3)); break;
			case "key":
				var key = Enum.Parse<KeyCode>(word[1], true);
				Input.keysDown.Add(key);
				Input.keys.Add(key);
				Input.keysUp.Add(key);
				break;
			// Takes everything after "type", spaces included. The engine clears it after one
			// frame, so a text field sees it only once.
			case "type": Input.typed = line.Substring(4).Trim(); break;
			// Seconds are turned into frames and rounded, with at least one frame: wait 1.5 gives
			// 1.5 / 0.02 = 75 frames, and wait 0 still runs one.
			case "wait": frames = Math.Max(1, (int)Math.Round(Number(1) / Time.deltaTime)); break;
			// Show still runs a frame first, so GUI.drawn holds what OnGUI drew on that frame.
			case "show": break;
			// Prints the command list and returns before any frame runs.
			default: Console.WriteLine("commands: move X Y, press, release, touch began|moved|ended X Y, key Escape, type TEXT, wait SECONDS, show"); return;
		}
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
		// EndFrame keeps the held-key set, so it is emptied here instead. Otherwise a key would
		// stay held for the rest of the game.
		Input.keys.Clear();
		if (word[0] == "show") Show();
	}

	/// <summary>What is on the screen, each with the point to press it at, y counted from the bottom as the commands take it.</summary>
	static void Show() {
		Console.WriteLine("scene " + Engine.scene);
		// Rects of every button drawn this frame, so Point can suggest a spot that no other button
		// covers.
		var buttons = GUI.drawn.Where(d => d.what.StartsWith("button")).Select(d => d.rect).ToList();
		foreach (var (what, rect) in GUI.drawn) Console.WriteLine("gui " + what + " at " + Point(rect, what.StartsWith("button") ? buttons : new List<Rect>()));
		var camera = Camera.main;
		foreach (var g in Engine.Objects) {
			var line = "object " + g.name + " " + g.transform.position;
			var picture = g.GetComponent<GUITexture>();
			// A GUITexture's inset already counts y from the bottom, so its point is printed
			// without flipping.
			if (picture != null) line += " picture " + picture.texture?.name + " at " + Point(picture.pixelInset, new List<Rect>(), false);
			if (g.GetComponent<GUIText>() != null) line += " text \"" + g.GetComponent<GUIText>().text + "\"";
			if (g.renderer != null) line += " wears " + g.renderer.material.mainTexture?.name;
			// Without a camera, seen is null and nothing is added. Only points ahead of the
			// camera, where depth z is above 0, get a screen position.
			var seen = camera?.WorldToScreenPoint(g.transform.position);
			if (seen?.z > 0) line += $" seen at ({seen?.x:0}, {seen?.y:0})";
			Console.WriteLine(line);
		}
	}

	// The centre, or else the first point of a 5 x 5 grid on the screen and clear of the other buttons.
	static string Point(Rect r, List<Rect> buttons, bool fromTop = true) {
		// Index 0 is the centre. Indexes 1 to 25 are the centres of a 5 x 5 grid of cells, at
		// tenths 1, 3, 5, 7 and 9 across and down. For r = (140, 680, 200, 60) and i = 7, the
		// column is 1 and the row is 1, which gives x = 140 + 200 * 3 / 10 = 200 and y = 680 + 60
		// * 3 / 10 = 698.
		var grid = Enumerable.Range(0, 26).Select(i => i == 0 ? new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0)
			: new Vector3(r.x + r.width * ((i - 1) % 5 * 2 + 1) / 10, r.y + r.height * ((i - 1) / 5 * 2 + 1) / 10, 0));
		// The rect's own entry in the list is skipped through Equals. If no point is on screen and
		// clear, the centre is used anyway.
		var p = grid.FirstOrDefault(q => q.x < Screen.width && q.y < Screen.height && buttons.All(b => b.Equals(r) || !b.Contains(q)), grid.First());
		// GUI rects count y from the top, but commands count it from the bottom. A button centred
		// 130 px from the top prints as y 670.
		return $"({p.x:0}, {(fromTop ? Screen.height - p.y : p.y):0})";
	}

	/// <summary>
	/// A bare object of type T with only a name, so the printed output shows which asset was used.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	/// <summary>
	/// The GameObject constructor puts the object into the current scene, so every Make adds to
	/// what the next frame sees.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A box of that size centred on the object. It is solid unless trigger is set.
	/// </summary>
	static Collider Box(GameObject g, float width, float height, float depth, bool trigger = false) {
		var c = g.AddComponent<Collider>();
		c.size = new Vector3(width, height, depth);
		c.isTrigger = trigger;
		return c;
	}

	static AudioSource Audio(GameObject g, string clip) {
		var a = g.AddComponent<AudioSource>();
		a.clip = clip == null ? null : Asset<AudioClip>(clip);
		return a;
	}

	/// <summary>
	/// Index 0 is the normal picture and index 1 the pressed one, both named after the object, such
	/// as "Play" and "Play pressed".
	/// </summary>
	static Texture2D[] Images(string name) => new[] { Asset<Texture2D>(name), Asset<Texture2D>(name + " pressed") };

	/// <summary>
	/// The rect counts pixels from the bottom left of the 480 x 800 screen.
	/// </summary>
	static GUITexture Picture(GameObject g, float x, float y, float width, float height, Texture image) {
		var t = g.AddComponent<GUITexture>();
		t.pixelInset = new Rect(x, y, width, height);
		t.texture = image;
		return t;
	}

	static GUIText Text(string name) => Make(name).AddComponent<GUIText>();

	/// <summary>
	/// The styles carry only names. Asking the skin for a name not listed throws.
	/// </summary>
	static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

	static void StartMenu() {
		var music = Make("MenuAudio");
		Audio(music, "menu music");
		var g = Make("StartMenu");
		Audio(g, null);
		var m = g.AddComponent<main>();
		m.buttonClick = Asset<AudioClip>("click");
		m.MenuAudio = music;
		m.mySkin = Skin("yes no", "play", "rank", "more games", "music on", "music off");
	}

	static void MainMenu() {
		var click = Asset<AudioClip>("click");
		var window = Make("ScoreWindow");
		Picture(window, 60, 130, 360, 450, Asset<Texture2D>("score window"));
		// Starts hidden: GameObject.Find, Engine.Objects and GUITexture hit tests skip it until
		// something sets it active.
		window.active = false;
		// The four buttons share x 140 and a size of 200 x 60, and are placed at different heights
		// counted from the bottom.
		foreach (var (name, type, y) in new[] { ("SelectLevel", Btn.SelectLevel, 680), ("Score", Btn.Score, 590), ("MoreGamesGernal", Btn.MoreGamesGernal, 50), ("ScorePlay", Btn.Play, 150) }) {
			var g = Make(name);
			Audio(g, null);
			var b = g.AddComponent<menubtns>();
			b.BtnType = type;
			b.level_tex2d = Images(name);
			b.level_guitexture = Picture(g, 140, y, 200, 60, b.level_tex2d[0]);
			b.click_BtnSound = click;
			b.gameobject = window;
		}
		var gallery = Make("Gallery");
		// Three pictures at x = 150 * i - 130, that is 20, 170 and 320, each 140 wide, so they sit
		// side by side without overlapping.
		gallery.AddComponent<Gallery>().level_tex2d = new[] { 1, 2, 3 }.Select(i => Picture(Make("Level" + i), 150 * i - 130, 330, 140, 200, Asset<Texture2D>("level " + i))).ToArray();
		foreach (var (name, type, x) in new[] { ("Prv", stageBtn.prv, 20), ("Play", stageBtn.Play, 190), ("Next", stageBtn.next, 360) }) {
			var g = Make(name);
			Audio(g, null);
			var b = g.AddComponent<playbutton>();
			b.BtnType = type;
			b.level_tex2d = Images(name);
			b.level_guitexture = Picture(g, x, 230, 100, 80, b.level_tex2d[0]);
			b.click_BtnSound = click;
			b.curntgameobject = gallery;
		}
		var music = Make("Music");
		Audio(music, "menu music");
		music.AddComponent<musicplay>();
	}

	static void QuitMenu() {
		var m = Make("QuitMenu").AddComponent<menu>();
		m.quitBG = Asset<Texture2D>("quit background");
		m.yesBtn = new GUIStyle { name = "yes" };
		m.noBtn = new GUIStyle { name = "no" };
	}

	static void Terrain1() {
		// The MainCamera tag is what Camera.main searches for. The camera looks along +z, toward
		// the ball at z 5.
		var camera = Make("Main Camera", 0, 5, -10, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<touchonfootball>();
		var thrower = camera.AddComponent<throwball>();
		thrower.power = 20;
		thrower.speed = 8;
		// The 1 x 1 x 1 ball has its centre at y 0.5. Its bottom meets the top of the ground at y
		// 0 without overlapping, so the first frame does not count it as a hit.
		thrower.basketballObject = Make("Basketball_2", 0, 0.5f, 5);
		Box(thrower.basketballObject, 1, 1, 1);
		thrower.basketballObject.AddComponent<Rigidbody>();
		Box(Make("Ground", 0, -0.5f, 20), 60, 1, 80);
		Box(Make("Wall", 0, 20, 50), 60, 40, 1);
		Box(Make("Goal", 0, 3, 45), 10, 6, 2, true).gameObject.AddComponent<FootballTrigger>();
	}

	static void GamePlay() {
		var click = Asset<AudioClip>("click");
		var camera = Make("Main Camera", 0, 10, -10, "MainCamera");
		camera.AddComponent<Camera>().fieldOfView = 90;
		Audio(camera, "game music");
		var room = Make("Room");
		room.AddComponent<Renderer>();
		// The floor's top is at y 0. The side walls' inner faces are at x -8 and x 8, and the back
		// wall's is at z 20.
		Box(Make("Floor", 0, -0.5f, 0, "Room"), 20, 1, 60);
		// A bounciness of 0.5 sends a ball back at half its speed along the axis that hit the
		// wall. The other walls stop it dead.
		Box(Make("BackWall", 0, 15, 20.5f, "Room"), 20, 30, 1).bounciness = 0.5f;
		Box(Make("LeftWall", -8.5f, 20, 0, "Room"), 1, 40, 60);
		Box(Make("RightWall", 8.5f, 20, 0, "Room"), 1, 40, 60);
		// Balls are 1 apart and 1 wide, so their boxes touch without overlapping. The physics step
		// does not block a body on another body's box, so the balls never push each other.
		var balls = new[] { -1.5f, -0.5f, 0.5f, 1.5f }.Select((x, i) => {
			var ball = Make("Ball" + (i + 1), x, 0.5f, 5, "basketball_1");
			Box(ball, 1, 1, 1);
			ball.AddComponent<Rigidbody>();
			Audio(ball, null);
			ball.AddComponent<RoomColider>().collsionsound = Asset<AudioClip>("wall hit");
			return ball;
		}).ToArray();
		var basket = Make("Basket", 0, 8, 11.5f);
		// A trigger, so the balls pass through it and only the trigger messages report them.
		Box(basket, 6, 4, 3, true);
		Audio(basket, null);
		var net = basket.AddComponent<CountScore>();
		net.simpleNet = Make("SimpleNet", 0, 8, 11.5f);
		net.expalndNet = Make("ExpandedNet", 0, 8, 11.5f);
		net.expalndNet.active = false;
		net.scoreSound = Asset<AudioClip>("score");
		net.comboSound = Asset<AudioClip>("combo");
		Make("comboText").AddComponent<Animation>();
		var window = Make("MenuWindow");
		var menu = window.AddComponent<GUI_GamePlay>();
		menu.bgTexture = Asset<Texture2D>("menu background");
		menu.mainSkin = menu.mainSkinSmall = Skin("resume", "retry", "mainmenu", "soundOn", "soundOff");
		menu.buttonSound = Audio(window, "click");
		var pause = Make("PauseButton");
		Audio(pause, null);
		var button = pause.AddComponent<gamePlayBtns>();
		button.btn_type = "replay";
		button.normalBtnImage = Asset<Texture2D>("pause");
		button.SelecterBtnImage = Asset<Texture2D>("pause pressed");
		// 64 x 64 at (400, 720) from the bottom left, near the top right corner of the 480 x 800
		// screen.
		button.BtnGuiTexture = Picture(pause, 400, 720, 64, 64, button.normalBtnImage);
		button.ActiveWindow = window;
		button.BtnSound = click;
		var clock = camera.AddComponent<TimeController>();
		clock.room = room;
		clock.roomTextres = new[] { 1, 2, 3 }.Select(i => Asset<Texture2D>("room level " + i)).ToArray();
		clock.Balls = balls;
		clock.basketObject = basket;
		clock.gameover_guiwindow = window;
		clock.time = Text("Time");
		clock.stage = Text("Stage");
		clock.score = Text("Score");
		clock.clockSound = Asset<AudioClip>("clock");
		clock.looseSound = Asset<AudioClip>("loose");
		clock.passSound = Asset<AudioClip>("pass");
		var thrower = camera.AddComponent<throwAllBall>();
		thrower.power = 21;
		thrower.speed = 9;
		thrower.basketballObject1 = balls[0];
		thrower.basketballObject2 = balls[1];
		thrower.basketballObject3 = balls[2];
		thrower.basketballObject4 = balls[3];
	}
}
