/*
 * The game's scene, built in code as the engine's scene file would hold it: the manager with its
 * controllers, the splash, the menu, the language screen, the rate dialog and the level. Sprites
 * are plain named sizes and sounds plain named clips: no art.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// One word list per language, in the order of Languages.Language, so row i is cast to that
	/// enum in the loops below: row 0 is Russian, row 1 German, row 2 English.
	/// </summary>
	static readonly string[][] Words = {
		new[] { "ЛЁД", "ЁЛКА", "ЗВЕЗДА" },
		new[] { "EIS", "BAUM", "STERN" },
		new[] { "ICE", "TREE", "STAR" },
	};
	/// <summary>
	/// Each string holds every letter used by the same row's words, once each; every character
	/// becomes a letter sprite named by that letter.
	/// </summary>
	static readonly string[] Alphabets = { "ЛЁДКАЗВЕ", "EISBAUMTRN", "ICETRSA" };

	/// <summary>
	/// One clip shared by every button made here.
	/// </summary>
	static AudioClip click = new AudioClip("Click");

	/// <summary>
	/// The position is set after the parent, on transform.position, so x and y are world
	/// coordinates and the parent's place is not added to them.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Makes a new object that carries one component of type T and returns that component.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// The sorting order decides which collider wins when several lie under one point: Program.Tap
	/// and InputManager both take the highest.
	/// </summary>
	static SpriteRenderer Art(GameObject go, string sprite, float w = 1, float h = 1, int order = 0)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite, w, h);
		r.sortingOrder = order;
		return r;
	}

	/// <summary>
	/// The object and its sprite share a name, so a tap by either name finds it.
	/// </summary>
	static SpriteRenderer Art(string name, Transform parent, float x, float y, float w = 1, float h = 1, int order = 0)
	{
		return Art(Make(name, parent, x, y), name, w, h, order);
	}

	/// <summary>
	/// A box collider is what Program.Tap searches for, so an object without one can never be
	/// tapped by name.
	/// </summary>
	static void Tappable(GameObject go, float w, float h)
	{
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
	}

	/// <summary>
	/// Buttons draw at order 20, above backgrounds at -10; a radio button is a switch such as
	/// Sounds or Music.
	/// </summary>
	static ButtonController Button(string name, Transform parent, ButtonController.Button type, float x, float y, bool radio = false)
	{
		GameObject go = Make(name, parent, x, y);
		Art(go, name, 1.2f, 1.2f, 20);
		Tappable(go, 1.2f, 1.2f);
		ButtonController b = go.AddComponent<ButtonController>();
		b.type = type;
		b.radio = radio;
		b.click_sound = click;
		// Four state sprites named after the button with an index, e.g. Sounds0 to Sounds3, the
		// same size as the collider.
		b.sprites = Enumerable.Range(0, 4).Select(i => new Sprite(name + i, 1.2f, 1.2f)).ToArray();
		return b;
	}

	// Builds the whole scene into the stand-in engine, ready for EngineHost.Load.
	public static void Build()
	{
		// The camera sits at z -10 looking at the scene at z 0; GetScreen and InputManager read it
		// as Camera.main.
		Add<Camera>("Main Camera", null, 0, 0).transform.position = new Vector3(0, 0, -10);
		// All controllers live on the one Manager object, and GameManager gets its four screen
		// controllers through the fields set below.
		GameObject manager = Make("Manager");
		manager.AddComponent<GameManager>();
		manager.AddComponent<InputManager>();
		manager.AddComponent<AdmobManager>();
		ManagerGoogle google = manager.AddComponent<ManagerGoogle>();
		RateMeDialog rate = manager.AddComponent<RateMeDialog>();
		GameManager game = manager.GetComponent<GameManager>();
		game.splash = manager.AddComponent<SplashController>();
		MenuController menu = manager.AddComponent<MenuController>();
		LangManager langs = manager.AddComponent<LangManager>();
		PlaygroundController play = manager.AddComponent<PlaygroundController>();
		game.menu = menu;
		game.langMenu = langs;
		game.playground = play;
		// Three sources, handed to the level in BuildLevel in this order: screen, menu and camera.
		AudioSource[] speakers = Enumerable.Range(0, 3).Select(i => manager.AddComponent<AudioSource>()).ToArray();

		game.splash.self = Make("Splash");
		Art("SplashLogo", game.splash.self.transform, 0, 0, 6, 3);

		// Each screen's root is stored as its controller's self, which GameManager hides and
		// shows; the menu's parts are children of it.
		Transform m = (menu.self = Make("Menu")).transform;
		Art("MenuBackground", m, 0, 0, 17.8f, 10, -10);
		Button("Play", m, ButtonController.Button.Play, 0, 0);
		menu.sounds_btn = Button("Sounds", m, ButtonController.Button.Sounds, -3, -3, true);
		menu.music_btn = Button("Music", m, ButtonController.Button.Music, 3, -3, true);
		Button("Language", m, ButtonController.Button.LangButton, 0, -3);
		// Status prints this renderer's sprite name as the flag.
		menu.languageSpr = Art("Flag", m, 0, -4.3f, 1, 0.6f, 21);
		// Flags in the same order as Languages.Language.
		menu.Langs = new List<Sprite> { new Sprite("Russian", 1, 0.6f), new Sprite("German", 1, 0.6f), new Sprite("English", 1, 0.6f) };
		google.purchase_btn = Button("Purchase", m, ButtonController.Button.Purchase, 7.5f, 4).gameObject;

		rate.dialog = Make("RateDialog");
		rate.package_name = "org.example.christmaswords";
		Art("RatePanel", rate.dialog.transform, 0, 0, 6, 4, 30);
		// Raised to 31 so both rate buttons draw above the panel at 30.
		Button("RateNow", rate.dialog.transform, ButtonController.Button.RateNow, -1.5f, -1).GetComponent<SpriteRenderer>().sortingOrder = 31;
		Button("RateLater", rate.dialog.transform, ButtonController.Button.RateLater, 1.5f, -1).GetComponent<SpriteRenderer>().sortingOrder = 31;

		Transform l = (langs.self = Make("LangMenu")).transform;
		// One ray per word list, so three; the rays start at y -12 and their tiles at y -16, and
		// Program.Tap only considers colliders whose centre lies inside the camera's view.
		GameObject[] rays = Words.Select((w, i) => Make("Ray" + (i + 1), l, 0, -12)).ToArray();
		for (int i = 0; i < 3; i++)
		{
			GameObject tile = Make("Tile", rays[i].transform, 0, -16);
			// The tile's sprite is the language's name, e.g. i 1 gives German, which is what a tap
			// German command matches.
			Art(tile, ((Languages.Language)i).ToString(), 2, 2, 5);
			Tappable(tile, 2, 2);
			tile.AddComponent<LangPlatform>();
		}
		langs.Ray1 = rays[0];
		langs.Ray2 = rays[1];
		langs.Ray3 = rays[2];

		BuildLevel(play, speakers);
	}

	static void BuildLevel(PlaygroundController play, AudioSource[] speakers)
	{
		// The Playground root holds the level, the words, the hint, the interface and the win and
		// game over screens.
		Transform self = (play.self = Make("Playground")).transform;
		Transform level = (play.Playground = Make("Level", self)).transform;
		play.Background = Art("Background", level, 0, 0, 17.8f, 10, -10).gameObject;
		Art("Moon", level, 6, 3.5f).gameObject.AddComponent<Levitate>();
		play.Bubles = Add<ParticleSystem>("Bubles", level);
		play.Bubles.gameObject.AddComponent<Particle>();
		play.Smoke = Add<ParticleSystem>("Smoke", level);
		// Two small walking Santas start at the same point below the centre.
		play.Santa = Art("SantaMini1", level, 0, -3).gameObject.AddComponent<Garry>();
		play.Santa1 = Art("SantaMini2", level, 0, -3).gameObject.AddComponent<Garry>();
		play.SantaMini1 = play.Santa.gameObject;
		play.SantaMini2 = play.Santa1.gameObject;
		play.ScrSource = speakers[0];
		play.MenuSource = speakers[1];
		play.CamSource = speakers[2];
		play.PlaygroundSound = new AudioClip("LevelMusic");
		play.MenuSound = new AudioClip("MenuMusic");
		play.LangMenuSteam = new AudioClip("LanguageMusic");
		play.SantaHoHoHo = new AudioClip("HoHoHo");
		play.GameOverSound = new AudioClip("GameOverMusic");
		play.GameStartSound = new AudioClip("GameStart");
		play.WinGift = new AudioClip("WinGift");
		play.Phrases = new[] { "Great", "Super" };
		play.GoodWords = new[] { "Great", "Super" };

		SpongeBobController elf = Art("Elf", level, -6, -2, 1, 1.5f, 6).gameObject.AddComponent<SpongeBobController>();
		elf.gameObject.AddComponent<Animator>();
		elf.Table = Art("Table", level, -6, -3.5f, 2, 1).gameObject;
		elf.Gift = Art("Gift", level, -6, -3).gameObject;
		// The gift starts hidden.
		elf.Gift.SetActive(false);
		elf.Bang = Make("Bang", level, -6, -3);
		elf.Bang.AddComponent<Animator>();
		elf.SnowGun = Add<ParticleSystem>("SnowGun", level, -6, 4);
		elf.Burger = new Sprite("Present", 1, 1);
		elf.Boom = new AudioClip("Boom");
		elf.JumpSound = new AudioClip("Jump");

		// The word controller's object sits under the Playground root, not under the level.
		WordController words = Make("Words", self).AddComponent<WordController>();
		words.Conveer = Art("Conveyor", level, -1, -4, 4, 0.5f, 3).gameObject;
		words.LetterPile = Make("LetterPile", level, 0, -6);
		GameObject hinter = play.Hinter = Make("Hinter", self, 0, 4);
		words.ImageCanvas = Make("HintCanvas", hinter.transform, 0, 4);
		// A RectTransform gives the hint canvas a size of 400 by 100.
		words.ImageCanvas.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
		words.LettersHint = Make("LettersHint", hinter.transform, 0, 4);
		words.Pritcel = Art("Pointer", hinter.transform, 0, 3.3f, 0.5f, 0.5f, 12).gameObject;
		// Built without a parent and shrunk to 0.3 of its size.
		words.LetterOnTopPrefab = Art("HintLetter", null, 0, 0).gameObject;
		words.LetterOnTopPrefab.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		words.LetterPrefab = LetterPrefab();
		EngineHost.KeepOut(words.LetterOnTopPrefab);
		EngineHost.KeepOut(words.LetterPrefab);
		words.Balls = new List<Sprite> { new Sprite("RedBall", 1.4f, 1.4f), new Sprite("GreenBall", 1.4f, 1.4f), new Sprite("BlueBall", 1.4f, 1.4f) };
		// For i 2 this gives English with ICE, TREE and STAR and letter sprites I, C, E, T, R, S
		// and A at size 1.6, so tap E matches a floating E by its sprite name.
		for (int i = 0; i < Words.Length; i++)
			words.BaseWords.Add(new WordController.WordBase { lang = (Languages.Language)i, WordsList = Words[i].ToList(), AllLetters = Alphabets[i].Select(c => new Sprite(c.ToString(), 1.6f, 1.6f)).ToList() });

		Transform ui = (play.Interface = Make("Interface", self)).transform;
		play.ScoreT = Add<Text>("Score", ui, 6, 4.5f);
		// Status reports the pause button while it is shown, and the pause menu while
		// MenuFromPause is shown too.
		play.ButtonPause = Button("Pause", ui, ButtonController.Button.Pause, 8, 4.2f).gameObject;
		play.ButtonReplay = Button("Replay", ui, ButtonController.Button.RestartLevel, -2, 0).gameObject;
		play.ButtonMenu = Button("MenuFromPause", ui, ButtonController.Button.Menu, 0, 0).gameObject;
		play.ButtonMusic = Button("MusicInPause", ui, ButtonController.Button.Music, 2, 0, true).gameObject;
		// The fade masks draw at 15 and 16, below the buttons at 20, and have no colliders, so
		// they never take a tap.
		play.FadeMask = Art("FadeMask", self, 0, 0, 17.8f, 10, 15).gameObject;
		play.FadeMaskPause = Art("FadeMaskPause", self, 0, 0, 17.8f, 10, 15).gameObject;
		play.MiniFade = Art("MiniFade", self, 0, 0, 8, 3, 16).gameObject;

		GameObject win = play.WinScreen = Make("WinScreen", self);
		play.WinStars = Add<Animator>("WinStars", win.transform, 0, 2);
		// The win buttons are also the shark's Buttons, which Status reports as win buttons.
		GameObject winButtons = Make("WinButtons", win.transform);
		Button("NextWord", winButtons.transform, ButtonController.Button.RestartWin, 0, -2);

		// The game over screen starts at y -9; Status only reports it once it is shown and its y
		// is above -5, that is after it has been moved up.
		GameObject over = play.GameOver = Make("GameOver", self, 0, -9);
		Art("GameOverPanel", over.transform, 0, -9, 8, 6, 25);
		play.Stars = Add<Animator>("Stars", over.transform, 0, -7);
		play.GameOverScore = Add<Text>("GameOverScore", over.transform, 0, -9);
		// At 26 the restart and menu buttons draw above the panel at 25.
		Button("Restart", over.transform, ButtonController.Button.Restart, -1.5f, -11).GetComponent<SpriteRenderer>().sortingOrder = 26;
		Button("Menu", over.transform, ButtonController.Button.Menu, 1.5f, -11).GetComponent<SpriteRenderer>().sortingOrder = 26;

		BuildSled(play, ui, winButtons);
	}

	/// <summary>
	/// The letter sprite starts as a placeholder named A at order 5, above its ball at 4, with a
	/// collider the letter's size.
	/// </summary>
	static GameObject LetterPrefab()
	{
		GameObject letter = Make("Letter");
		Art(letter, "A", 1.6f, 1.6f, 5);
		Tappable(letter, 1.6f, 1.6f);
		LetterScript script = letter.AddComponent<LetterScript>();
		script.Jelly = letter.AddComponent<Animator>();
		letter.AddComponent<CloudLevitateScr>().Ball = Art("Ball", letter.transform, 0, 0, 1.4f, 1.4f, 4);
		return letter;
	}

	static void BuildSled(PlaygroundController play, Transform ui, GameObject winButtons)
	{
		// The shark starts far left at x -13.3 with a 3 by 1.5 collider; its parts below are
		// placed around that point in world coordinates.
		SharkScript shark = Make("Shark", play.self.transform, -13.3f, 2.82f).AddComponent<SharkScript>();
		Tappable(shark.gameObject, 3, 1.5f);
		Transform t = shark.transform;
		shark.Sled = Art("Sled", t, -13.3f, 2.82f, 3, 1.5f, 11).gameObject;
		shark.Sled.AddComponent<SharkLevitateSc>();
		shark.SantaHand = Art("SantaHand", t, -13, 3, 0.5f, 0.5f).gameObject;
		shark.SantaMouse = Art("SantaMouth", t, -13, 3.3f, 0.3f, 0.3f).gameObject;
		shark.Santa = Add<Animator>("Santa", t, -13, 3.2f);
		shark.SantaBag = Art("SantaBag", t, -15, 2.8f, 1.2f, 1.2f, 10).gameObject;
		shark.SantaBag.AddComponent<Animator>();
		// The shark's root has no renderer, so Program.Tap counts it as order 0 and InputManager
		// as the lowest order, while the bag at 10 wins wherever both lie under the point.
		Tappable(shark.SantaBag, 1.2f, 1.2f);
		shark.Presents = Art("Presents", shark.SantaBag.transform, -15, 2.8f, 0.8f, 0.8f, 9).gameObject;
		shark.Buttons = winButtons;
		shark.WinnerText = Add<Text>("WinnerText", play.WinScreen.transform, 0, 1);
		shark.LifeGuI = Add<Image>("LifeBar", ui, -5, 4.3f).gameObject;
		shark.SharckScale = Make("LifeFrame", ui, -5, 4.3f);
		shark.SharckScale.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 50);
		shark.Clock = Art("Clock", ui, -6.5f, 4.3f, 0.8f, 0.8f).gameObject;
		// The clock's animator starts turned off.
		shark.Clock.AddComponent<Animator>().enabled = false;
		shark.ScoreAdd = Add<Animator>("ScoreAdd", ui, 6, 3.8f);
		// A Text on the ScoreAdd object, beside its animator.
		shark.Adder = shark.ScoreAdd.gameObject.AddComponent<Text>();
	}
}
