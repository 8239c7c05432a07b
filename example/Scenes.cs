// The host's part: builds the game's six scenes in code, with the scripts on their objects, their
// fields wired, blank placeholder textures and sound objects that make no sound.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// In this order: GameScript.gotohighscores loads scene 2.
	public static void Register()
	{
		// This order fixes the indexes for "load N": 0 MainMenu_Scene, 1 Game_Scene1, 2
		// HiScore_Scene, 3 Settings_Scene, 4 GameMode_Scene, 5 Credits_Scene.
		Engine.AddScene("MainMenu_Scene", MainMenu);
		Engine.AddScene("Game_Scene1", Round);
		Engine.AddScene("HiScore_Scene", HiScores);
		Engine.AddScene("Settings_Scene", Settings);
		Engine.AddScene("GameMode_Scene", GameMode);
		Engine.AddScene("Credits_Scene", Credits);
	}

	static void MainMenu()
	{
		// The picture is centred at x 0, y 0.1 with a zero inset, so as built its rect is an empty
		// point at (0, 48).
		Picture("menuBackground", 0, 0.1f, 0, 0).gameObject.AddComponent<BackgroundResize>();
		MainMenuGUI menu = Script<MainMenuGUI>("MainMenu");
		menu.guiFont = new GUISkin();
		// Built on a 320 x 480 screen, PlayNormal's rect is (80, 359, 160 x 50), centred on (160,
		// 384). That is the point "press PlayNormal" taps while the inset is unchanged.
		menu.playNormalButton = Button("PlayNormal", 0.5f, 0.8f, 160, 50);
		menu.playAdvancedButton = Button("PlayAdvanced", 0.5f, 0.68f, 160, 50);
		menu.settingsButton = Button("Settings", 0.5f, 0.56f, 160, 50);
		menu.hiScoresButton = Button("HighScores", 0.5f, 0.44f, 160, 50);
		menu.lockImage = Button("lock", 0.8f, 0.68f, 30, 30);
		menu.blipSound = Sound("blipSound");
		// The ad service's stand-in: an empty object.
		menu.adSpace = new GameObject("adSpace", true);
		Picture("info", 0.92f, 0.05f, 30, 30).gameObject.AddComponent<InfoButton>().guiFont = menu.guiFont;
		Script<ScreenRotation>("ScreenRotation");
	}

	// The camera ends 3.2 units from the middle ball, and a straight 300 pixel swipe up from that
	// ball sends it down through aboveRim, Score1 and Score2 under the hoop at z 38.
	static void Round()
	{
		GameObject camera = Thing("Main Camera", 0, 12, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		j intro = Script<j>("intro");
		intro.scamera = camera;
		intro.firstcamera = Thing("firstcamera", 0, 8, 11.5f);

		// Boxes are placed in world coordinates, then parented; the parent setter keeps the world
		// position, so Score1 at (0, 9.9, 38) ends at offset (0, -0.1, 0) from the hoop.
		GameObject hoop = Thing("hoop", 0, 10, 38);
		Vector3 layer = new Vector3(1.5f, 0.5f, 1.5f);
		// The four trigger layers step 0.6 down and 0.4 back each: y 10.5, 9.9, 9.3 and 8.7 at z
		// 37.6, 38, 38.4 and 38.8.
		Box("aboveRim", hoop, 10.5f, 37.6f, layer, true).gameObject.AddComponent<aboveRim>();
		Box("Score1", hoop, 9.9f, 38, layer, true).gameObject.AddComponent<Score1>();
		Box("Score2", hoop, 9.3f, 38.4f, layer, true).gameObject.AddComponent<Score2>();
		Box("Score3", hoop, 8.7f, 38.8f, layer, true).gameObject.AddComponent<Score3>();
		// Rim, backboard, stand and floor are not triggers. The floor has no parent, spans x -30
		// to 30 and z -20 to 80, and its top is at y 0.
		Box("rim", hoop, 10, 37, new Vector3(1.5f, 0.1f, 0.2f), false);
		Box("backboardCollision", hoop, 11.5f, 40.2f, new Vector3(3, 2, 0.2f), false);
		Box("basketballstand", hoop, 5, 40.6f, new Vector3(0.4f, 10, 0.4f), false);
		Box("floor", null, -0.5f, 30, new Vector3(60, 1, 100), false);
		Script<TestShadow>("shadow").target = hoop.transform;

		GameScript game = Script<GameScript>("GameController");
		game.thehoopmover = hoop.AddComponent<hoopmover>();
		game.playerCube = Thing("playerCube", 0, 0, 12);
		game.exitButtonTexture = Picture("exit", 0.9f, 0.9f, 50, 100);
		game.successSound = Sound("successSound");
		game.whistleSound = Sound("whistleSound");
		game.timeOutSound = Sound("timeOutSound");
		game.balldrop = Thing("balldrop", 0, 7, 14.5f).transform;
		// The holder and each ball are prefabs, so none is in the scene until a script
		// instantiates them. Copying the holder copies its five balls.
		game.balls = new GameObject("balls", true).transform;
		for (int i = 0; i < 5; i++)
		{
			GameObject ball = new GameObject("ball", true);
			ball.tag = "ball";
			// x = i * 0.5 - 1 lines the balls up at -1, -0.5, 0, 0.5 and 1, with the middle one at
			// the holder's origin.
			ball.transform.position = new Vector3(i * 0.5f - 1, 0, 0);
			ball.transform.parent = game.balls;
			ball.AddComponent<Rigidbody>().useGravity = false;
			ball.AddComponent<Collider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			BasketballScript sounds = ball.AddComponent<BasketballScript>();
			sounds.bounceSound1 = Sound("bounceSound1");
			sounds.bounceSound2 = Sound("bounceSound2");
			sounds.backboardSound = Sound("backboardSound");
			sounds.rimSound = Sound("rimSound");
			sounds.shootSound = Sound("shootSound");
		}
		game.hands = Picture("hands", 0.5f, -0.22f, 100, 160);
		// With the inset's y at 0, the hands' rect is (110, -105.6, 100 x 160) on 320 x 480, so
		// only its top 54.4 pixels are on screen.
		game.hands.pixelInset.y = 0;
		game.hands.gameObject.AddComponent<InGameHands>().handTextures = Hands();
		// The six digits are scene objects whose one default material has no texture; the two
		// arrays below hold ten textures each, element i named i.
		game.t3 = Digit("t3");
		game.t2 = Digit("t2");
		game.t1 = Digit("t1");
		game.s3 = Digit("s3");
		game.s2 = Digit("s2");
		game.s1 = Digit("s1");
		game.zzzzzzzzzscore = Digits();
		game.zzzzzzzzzclock = Digits();
	}

	static void HiScores()
	{
		HiScoreGUI scores = Script<HiScoreGUI>("HiScores");
		scores.guiFont = new GUISkin();
		scores.backgroundImages = new[] { Art("normalBackground"), Art("advancedBackground") };
		scores.bgImage = Picture("background", 0.5f, 0.5f, 320, 480);
		scores.backButton = Picture("Back", 0.12f, 0.93f, 60, 40);
		scores.normalScores = Picture("Normal", 0.3f, 0.82f, 120, 40);
		scores.advancedScores = Picture("Advanced", 0.7f, 0.82f, 120, 40);
		scores.leaderBoards = Picture("LeaderBoards", 0.5f, 0.06f, 120, 40);
		// Five rows run from y 0.7 down to 0.3 in steps of 0.1, with names at x 0.1 and scores at
		// x 0.7.
		scores.myScoreRows = Enumerable.Range(0, 5).Select(i => new ScoreRow { myName = Text("name" + i, 0.1f, 0.7f - i * 0.1f), myScore = Text("score" + i, 0.7f, 0.7f - i * 0.1f) }).ToArray();
		// At x 1.5 the bar starts at 1.5 * 320 - 150 = 330 pixels, past the right edge of a 320
		// pixel screen.
		GUITexture bar = Picture("achievmentBar", 1.5f, 0.5f, 300, 80);
		scores.achievmentBar = bar.transform;
		scores.handImage = Picture("handImage", 1.5f, 0.5f, 60, 60);
		// Parented after placing, so the hand keeps its place and follows the bar.
		scores.handImage.transform.parent = bar.transform;
		scores.achvHandImages = Hands().Skip(1).ToArray();
		scores.blipSound = Sound("blipSound");
	}

	static void Settings()
	{
		SettingsGUI settings = Script<SettingsGUI>("Settings");
		settings.guiFont = new GUISkin();
		settings.backButton = Picture("Back", 0.12f, 0.93f, 60, 40);
		settings.clearScores = Picture("ClearScores", 0.5f, 0.06f, 120, 40);
		settings.handTextures = Hands();
		// A plain Texture here, whereas the main menu's lockImage is a GUITexture button.
		settings.lockImage = Art("lock");
	}

	static void GameMode()
	{
		GameModeScript mode = Script<GameModeScript>("GameMode");
		// This AudioSource, with a script beside it, is what look reports as music.
		mode.gameObject.AddComponent<AudioSource>();
		mode.blipSound = Sound("blipSound");
	}

	static void Credits()
	{
		CreditsScript credits = Script<CreditsScript>("Credits");
		credits.gameObject.AddComponent<AudioSource>();
		credits.playerCube = Thing("playerCube", 0, 0, 0);
		credits.ball = Thing("ball", 0, 5, 10);
		credits.textMeshPrefab = new GameObject("creditLine", true);
		credits.textMeshPrefab.AddComponent<TextMesh>();
	}

	static T Script<T>(string name) where T : MonoBehaviour, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Thing(string name, float x, float y, float z)
	{
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y, z);
		return thing;
	}

	static Texture Art(string name)
	{
		return new Texture { name = name };
	}

	static Texture[] Hands()
	{
		return Enumerable.Range(0, 5).Select(i => Art("hand" + i)).ToArray();
	}

	static Texture[] Digits()
	{
		return Enumerable.Range(0, 10).Select(i => Art(i.ToString())).ToArray();
	}

	// A GUITexture at a point of the screen (0 to 1 on each axis), its inset centred on that point.
	static GUITexture Picture(string name, float x, float y, float width, float height)
	{
		// Back at (0.12, 0.93), 60 x 40, gives the rect (8.4, 426.4, 60 x 40) on 320 x 480.
		GUITexture picture = Thing(name, x, y, 0).AddComponent<GUITexture>();
		picture.texture = Art(name);
		picture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return picture;
	}

	static GUITexture Button(string name, float x, float y, float width, float height)
	{
		GUITexture button = Picture(name, x, y, width, height);
		button.gameObject.AddComponent<ResizeButtons>();
		return button;
	}

	static GUIText Text(string name, float x, float y)
	{
		return Thing(name, x, y, 0).AddComponent<GUIText>();
	}

	static MeshRenderer Digit(string name)
	{
		return new GameObject(name).AddComponent<MeshRenderer>();
	}

	// Copies of a sound prefab are the sounds that the scripts make.
	static GameObject Sound(string name)
	{
		GameObject sound = new GameObject(name, true);
		sound.AddComponent<AudioSource>();
		return sound;
	}

	// A box centred at (0, y, z), under the hoop when there is one.
	static Collider Box(string name, GameObject hoop, float y, float z, Vector3 size, bool trigger)
	{
		Collider box = Thing(name, 0, y, z).AddComponent<Collider>();
		box.size = size;
		box.isTrigger = trigger;
		if (hoop != null)
			box.transform.parent = hoop.transform;
		return box;
	}
}
