// The scenes, built in code with what the scripts in src/ find, read or are handed: names, tags,
// child order, components and inspector values. Art and sound are blank placeholders named for what
// they stand for; "Desaturate_M" is the locked or disabled material that the scripts check by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register is the only public method; the rest run later, inside the builders it hands to
/// Engine.RegisterScene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Twenty-four levels fill the main menu's three pages of eight buttons exactly.
	/// </summary>
	public const int LevelCount = 24;

	// Object, price, capacity; the object buttons follow this order.
	static readonly (string name, int price, int capacity)[] s_Objects =
	{
		("Seesaw", 100, 2), ("Bench", 50, 2), ("Swing", 150, 2), ("Slide", 200, 3),
		("Sandbox", 80, 4), ("Fountain", 250, 4), ("Caffe", 500, 6), ("Theater", 600, 6),
	};

	// Visitor, gate, start x; they leave in this order.
	static readonly (string name, int gate, float x)[] s_Visitors =
	{
		("Boy", 0, -30), ("Girl", 1, 30), ("Dad", 0, -34), ("Mom", 1, 26), ("Granny", 0, -26), ("Punk", 1, 34),
	};

	/// <summary>
	/// One instance is shared by the menu and by every level's GUI.
	/// </summary>
	static readonly Material s_Desaturate = new Material { name = "Desaturate_M" };

	public static void Register()
	{
		// The build indices are Splash 0, MainMenu 1, Level_n 1 + n (Level_1 is 2, Level_24 is 25)
		// and the tutorial 26; Application.LoadLevel(int) resolves these.
		Engine.RegisterScene("Splash", 0, () => Make("LevelLoader").AddComponent<LevelLoader>());
		Engine.RegisterScene("MainMenu", 1, MainMenuScene);
		for (int n = 1; n <= LevelCount; n++)
		{
			// Each pass takes a copy, because the for variable is shared by all iterations, and
			// without the copy every lambda would see its final value, 25.
			int level = n;
			Engine.RegisterScene("Level_" + n, 1 + n, () => Level(level));
		}
		Engine.RegisterScene("Level_Tutorial", 2 + LevelCount, () => Level(0));
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set first so that x, y and z are relative to it.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Image Picture(string name, Transform parent, bool desaturated)
	{
		Image image = Make(name, parent).AddComponent<Image>();
		if (desaturated)
			image.material = s_Desaturate;
		return image;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, Transform parent, UnityAction onClick, bool desaturated = false)
	{
		GameObject go = Picture(name, parent, desaturated).gameObject;
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	static Sprite Art(string name) { return new Sprite { name = name }; }
	/// <summary>
	/// The clip is mono at 8000 samples a second, with its length truncated to whole samples: 60
	/// seconds gives 480000.
	/// </summary>
	static AudioClip Clip(string name, float seconds = 1) { return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false); }

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		// The centre is raised by half the height so the box stands on the object's origin, from y
		// 0 up to y.
		box.center = new Vector3(0, y / 2, 0);
		box.isTrigger = trigger;
		return box;
	}

	// Every AudioSource field gets a source of its own and its "Clip" array two silent clips.
	static SoundManager Sounds()
	{
		GameObject go = Make("Sounds");
		SoundManager sounds = go.AddComponent<SoundManager>();
		foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
		{
			// The sound name drops the first two and last five characters of the field name, so a
			// field called m_PopAudio would give Pop.
			string sound = field.Name.Substring(2, field.Name.Length - 7);
			field.SetValue(sounds, Make(sound, go.transform).AddComponent<AudioSource>());
			// Each AudioSource field needs a companion AudioClip[] field named with Clip appended;
			// GetField returns null for a missing one, and calling SetValue on that throws.
			typeof(SoundManager).GetField(field.Name + "Clip").SetValue(sounds, new[] { Clip(sound + "_1"), Clip(sound + "_2") });
		}
		sounds.m_EmotionPopUpSound = new[] { Clip("EmotionPopUp_1"), Clip("EmotionPopUp_2") };
		sounds.m_ScoreCounterCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(2, 2));
		return sounds;
	}

	static void MainMenuScene()
	{
		SoundManager sounds = Sounds();
		GameObject music = Make("GameMusic");
		music.AddComponent<AudioSource>();
		SoundLooper looper = music.AddComponent<SoundLooper>();
		looper.GameMusicAudioSources = Clip("GameMusic", 60);
		looper.LoopStartTime = 4;

		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.m_SoundManger = sounds;
		Transform canvas = Make("Canvas").transform;
		// Page p (0 to 2), named Page_p+1, holds levels 8p + 1 to 8p + 8, so Page_2 holds 9 to 16;
		// the pages join menu.Levels in that order.
		for (int page = 0; page < 3; page++)
		{
			GameObject levels = Make("Page_" + (page + 1), canvas);
			levels.AddComponent<Animator>();
			menu.Levels.Add(levels);
			for (int n = page * 8 + 1; n <= page * 8 + 8; n++)
			{
				int level = n;
				// Only level 1 starts without Desaturate_M; every other level button begins with
				// the locked material.
				GameObject button = Button(n.ToString(), levels.transform, () => menu.LoadLevel(level), n != 1);
				Transform stars = Make("Stars", button.transform).transform;
				for (int s = 1; s <= 3; s++)
					Hidden(Make("Star_" + s, stars));
			}
		}
		// The lambda reads menu.PrevButton and menu.NextButton only when clicked, after the
		// statements that follow have assigned them.
		menu.PlayButton = Button("Play_Button", canvas, () =>
		{
			menu.OnButtonClick("Play_Button");
			menu.PlayButton.SetActive(false);
			menu.PrevButton.SetActive(true);
			menu.NextButton.SetActive(true);
		});
		menu.PrevButton = Hidden(Button("Prev_Button", canvas, () => menu.OnButtonClick("Prev_Button")));
		menu.NextButton = Hidden(Button("Next_Button", canvas, () => menu.OnButtonClick("Next_Button")));
		// These buttons have empty handlers, so clicking them changes nothing.
		Button("GooglePlay_Button", canvas, () => { });
		Button("GC_Button", canvas, () => { });
		Button("Rate Us", canvas, menu.RateUs_Clicked);
		Button("Leaderboard", canvas, menu.OpenLeaderboard_Clicked);
		menu.LoadingScreen = Hidden(Label("LoadingScreen", canvas, "Loading...").gameObject);
	}

	/// <summary>
	/// Tables are read from a Data folder beside the program; a missing file makes File.ReadAllText
	/// throw out of the scene's builder.
	/// </summary>
	static TextAsset Table(string file) { return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))); }

	// One layout for every level; level 0 is the tutorial. Budget and happiness follow n.
	static void Level(int n)
	{
		GameLogic logic = Make("GameLogic").AddComponent<GameLogic>();
		logic.DB_Family = Table("DB_Family.csv");
		logic.DB_Object = Table("DB_Object.csv");
		logic.ParkObjects = s_Objects.Select(o => Prefab(o.name, o.price, o.capacity)).ToList();
		// Level n needs 14 + n, so level 6 needs 20; the tutorial needs 8.
		logic.LevelCompleteHappiness = n == 0 ? 8 : 14 + n;
		logic.LevelLoseHappiness = -8;
		int complete = logic.LevelCompleteHappiness;
		// The stars come at a third, two thirds and all of it, with integer division: 20 gives 6,
		// 13 and 20, and the tutorial's 8 gives 2, 5 and 8.
		logic.HappinessToGetStars = new[] { complete / 3, complete * 2 / 3, complete };
		// The tutorial gets 200, and level n gets 500 + 100n, so level 6 gets 1100.
		logic.Budget = n == 0 ? 200 : 500 + 100 * n;
		// The tutorial gets 1; otherwise it is 4 + n/4, capped at the 8 objects: levels 1 to 3 get
		// 4, level 6 gets 5, and level 16 and above get 8.
		logic.ActiveButtonsCount = n == 0 ? 1 : Math.Min(s_Objects.Length, 4 + n / 4);

		GameObject cameraPoint = Make("CameraPoint");
		CameraDragZoom drag = cameraPoint.AddComponent<CameraDragZoom>();
		drag.minX = -100; drag.maxX = 100; drag.minZ = -100; drag.maxZ = 100;
		// The camera sits fifty units above CameraPoint and is turned 90 degrees about x so it
		// looks straight down; Program.PixelAbove maps this view to pixels.
		GameObject eye = Make("Main Camera", cameraPoint.transform, 0, 50, 0);
		eye.transform.localRotation = Quaternion.Euler(90, 0, 0);
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();
		Make("PS_Excellent", eye.transform).AddComponent<ParticleSystem>();
		Make("PS_GameOver", eye.transform).AddComponent<ParticleSystem>();

		Transform gates = Make("Gates").transform;
		GameObject[] gate = new GameObject[2];
		for (int g = 0; g < 2; g++)
		{
			// Gate_1 is at x -30 and Gate_2 at x 30, both at z -40; the gate index 0 or 1 in
			// s_Visitors picks from this array.
			gate[g] = Make("Gate_" + (g + 1), gates, g == 0 ? -30 : 30, 0, -40);
			gate[g].tag = "Gate";
			Box(gate[g], 6, 4, 2, false);
			Animator animator = gate[g].AddComponent<Animator>();
			animator.Play("Closed");
			animator.SetFollowOn("Open", "Gate_Open_Idle", 1);
			animator.SetFollowOn("ReOpen", "Gate_Open_Idle", 1);
		}

		GameObject humans = Make("Humans");
		humans.AddComponent<Human_Container>();
		foreach ((string name, int g, float x) in s_Visitors)
			Visitor(name, humans.transform, x, gate[g]);

		Sounds();
		GUIController gui = Gui(logic.ParkObjects);

		Transform zones = Make("Zones").transform;
		GameObject firstSlot = null;
		for (int z = 0; z < 3; z++)
		{
			// The zones are at x -30, 0 and 30; the middle one sits further back at z 25, the
			// others at z 10.
			GameObject zone = Make("Zone_" + (z + 1), zones, (z - 1) * 30, 0, z == 1 ? 25 : 10);
			Zone area = zone.AddComponent<Zone>();
			Transform slots = Make("Slots", zone.transform).transform;
			for (int s = 0; s < 6; s++)
			{
				// Each zone has six hidden slots on a 3 by 2 grid 6 units apart: s % 3 picks x -6,
				// 0 or 6, and s / 3 picks z 0 or 6, so Slot_1_5 sits at local (0, 0, 6).
				GameObject slot = Hidden(Make("Slot_" + (z + 1) + "_" + (s + 1), slots, (s % 3 - 1) * 6, 0, s / 3 * 6));
				slot.AddComponent<Slot>();
				Box(slot, 4, 1, 4, true);
				// The first slot made, Slot_1_1, is the one the tutorial is handed.
				firstSlot = firstSlot ?? slot;
			}
			// Each zone's trigger sits 10 units in front of it, toward the gates at negative z.
			GameObject trigger = Make("Trigger", zone.transform, 0, 0, -10);
			trigger.tag = "ZoneTrigger";
			Box(trigger, 8, 2, 4, true);
			area.TheaterSpawnPoint = Make("TheaterSpawnPoint", zone.transform, 0, 0, 3);
			area.CaffeSpawnPoint = Make("CaffeSpawnPoint", zone.transform, 0, 0, 3);
			area.CaffeSpawnPoint.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}

		Transform goals = Make("DefaultGoal").transform;
		for (int g = 0; g < 2; g++)
		{
			GameObject goal = Make("Goal_" + (g + 1), goals, g == 0 ? -60 : 60, 0, -10);
			goal.tag = "DefaultGoal";
			Box(goal, 4, 2, 4, true);
		}

		Make("Tree", null, -70, 0, 30).AddComponent<Bilbord>();
		GameObject flower = Make("Flower", null, 70, 0, 30);
		flower.AddComponent<Flower>();
		Make("Petals", flower.transform).AddComponent<Animator>().enabled = false;
		Make("Birds", null, 0, 10, 60).AddComponent<SwarmCenter>().speed = 30;
		Make("FPS").AddComponent<FPS>();
		GameObject ambience = Make("Ambience");
		SoundPlayer player = ambience.AddComponent<SoundPlayer>();
		player.SourceForPlaying = ambience.AddComponent<AudioSource>();
		player.SoundsToPlay = new[] { Clip("Birds_1", 3), Clip("Birds_2", 2) };
		player.DelayBetweenEachSounds = new Vector2(2, 5);
		player.VolumeValue = new Vector2(0.3f, 0.6f);
		player.m_ShouldLoop = true;

		// Only level 0 gets the tutorial objects.
		if (n == 0)
			Tutorial(cameraPoint, gui, firstSlot);
	}

	static ParkObject Prefab(string name, int price, int capacity)
	{
		GameObject go = Make(name);
		go.tag = "ParkObject";
		ParkObject park = go.AddComponent<ParkObject>();
		park.m_ObjectName = name;
		park.m_Price = price;
		park.m_Capacity = capacity;
		park.SoundVolumeDelta = new Vector2(0.5f, 1);
		park.SoundPlayTimeDelta = new Vector2(3, 6);
		// Capacity 6 marks the Caffe and the Theater, which get a 10 by 8 box instead of 3 by 3.
		bool big = capacity == 6;
		Box(go, big ? 10 : 3, 2, big ? 8 : 3, true);
		go.AddComponent<AudioSource>().clip = Clip(name + "_Sound", 2);
		go.AddComponent<Animator>();
		Transform seats = Make("Seats", go.transform).transform;
		// The seats are one unit apart and centred on the object: capacity 3 gives x -1, 0 and 1,
		// and capacity 2 gives -0.5 and 0.5.
		for (int s = 0; s < capacity; s++)
			Make("Seat_" + (s + 1), seats, s - (capacity - 1) / 2f, 0.5f, 0);
		// The whole tree leaves the scene through MakePrefab before its ParkObject is returned for
		// GameLogic's list.
		return Engine.MakePrefab(go).GetComponent<ParkObject>();
	}

	static void Visitor(string name, Transform humans, float x, GameObject gate)
	{
		// Visitors start at z -44, four units behind the gates at z -40, each within four units of
		// its gate's x.
		GameObject go = Make(name, humans, x, 0, -44);
		go.tag = "Human";
		AI ai = go.AddComponent<AI>();
		// The icons follow s_Objects, so icon i belongs to object i and to button i.
		ai.ObjectIcons = s_Objects.Select(o => Art(o.name)).ToList();
		ai.BadEmotion = new[] { Art("Annoyed"), Art("Angry"), Art("Furious") };
		// There is one colour per BadEmotion sprite, in the same order.
		ai.BadEmotionColor = new[] { Color.yellow, new Color(1, 0.5f, 0), Color.red };
		ai.FightSprite = Art("Fight");
		ai.PlaySprite = Art("Play");
		ai.CurrentGate = gate;
		go.AddComponent<NavMeshAgent>();
		Box(go, 2, 2, 2, true);
		go.AddComponent<AudioSource>();
		Make("Poses", go.transform).AddComponent<Animator>();
		GameObject emotion = Make("Emotion", go.transform, 0, 3, 0);
		emotion.AddComponent<Animator>();
		Make("Icon", emotion.transform).AddComponent<SpriteRenderer>();
		GameObject mood = Make("Mood_PS", go.transform);
		mood.AddComponent<Renderer>();
		mood.AddComponent<ParticleSystem>();
	}

	static GUIController Gui(List<ParkObject> prefabs)
	{
		GameObject go = Make("GUI");
		go.AddComponent<Canvas>();
		go.AddComponent<GraphicRaycaster>();
		GUIController gui = go.AddComponent<GUIController>();
		gui.DesaturatedMaterials = s_Desaturate;
		gui.m_ButtonSelectedColor = Color.yellow;
		Transform root = go.transform;

		gui.EditModeMenu = Make("EditModeMenu", root);
		gui.InGameMenu = Hidden(Make("InGameMenu", root));
		gui.LevelCompleteMenu = Hidden(Make("LevelCompleteMenu", root));
		gui.GameOverMenu = Hidden(Make("GameOverMenu", root));
		gui.LoadingMenu = Hidden(Label("LoadingMenu", root, "Loading...").gameObject);
		gui.Alert_NotificationButton = Hidden(Button("Alert_NotificationButton", root, gui.ShowBadMoodHuman));
		gui.Budget_Text = Label("Budget_Text", root, "0");
		gui.M_LevelName = Label("M_LevelName", root, "");
		// PauseMenu has no GUIController field; the pause and Resume closures here are the only
		// code in this file that toggles it.
		GameObject pauseMenu = Hidden(Make("PauseMenu", root));
		Button("Resume", pauseMenu.transform, () => { pauseMenu.SetActive(false); gui.UnPause(); });
		// Pause hides both menus and shows PauseMenu before pausing, and this one action serves
		// both Pause buttons.
		UnityAction pause = () => { gui.EditModeMenu.SetActive(false); gui.InGameMenu.SetActive(false); pauseMenu.SetActive(true); gui.Pause(); };

		Transform edit = gui.EditModeMenu.transform;
		Button("Delete", edit, gui.DeleteMode);
		// Start swaps the edit menu for the in-game one after starting the simulation, and Restart
		// swaps them back.
		Button("Start", edit, () => { gui.StartSimulation(); gui.EditModeMenu.SetActive(false); gui.InGameMenu.SetActive(true); });
		Button("Pause", edit, pause);
		Transform panel = Make("ObjectPanel", edit).transform;
		Picture("Panel_Background", panel, false);
		Label("Panel_Title", panel, "Park objects");
		Transform buttons = Make("Buttons", panel).transform;
		foreach (ParkObject prefab in prefabs)
		{
			GameObject button = null;
			// The variable is declared first so that the lambda captures it and passes this very
			// button to ShowSlots when clicked.
			button = Button(prefab.name, buttons, () => gui.ShowSlots(button), true);
			Picture("Icon", button.transform, true);
			Label("Price", button.transform, prefab.m_Price.ToString());
			Transform capacity = Make("Capacity", button.transform).transform;
			// Every button gets three person pictures, whatever the capacity.
			for (int p = 1; p <= 3; p++)
				Picture("Person_" + p, capacity, true);
		}

		Transform play = gui.InGameMenu.transform;
		Transform bar = Make("Happy_Bar", play).transform;
		Transform stars = Make("Stars", bar).transform;
		for (int s = 1; s <= 3; s++)
			Hidden(Make("Star_" + s, stars));
		gui.HappyIndicator = Make("HappyIndicator", bar);
		Button("Pause", play, pause);
		Transform speed = Button("Speed", play, gui.SpeedUp).transform;
		// Speed_x1 is the only visible child at first.
		Make("Speed_x1", speed);
		Hidden(Make("Speed_x1.5", speed));
		Hidden(Make("Speed_x2", speed));
		Button("Restart", play, () => { gui.InGameMenu.SetActive(false); gui.EditModeMenu.SetActive(true); gui.RestartSimulation(); });
		// The button starts with the locked material, as does its icon.
		gui.LevelComplateButton = Button("LevelComplateButton", play, gui.LevelComplateClicked, true);
		Picture("Icon", gui.LevelComplateButton.transform, true);

		Transform complete = gui.LevelCompleteMenu.transform;
		gui.LevelCompleteMenu.AddComponent<Animator>();
		Label("Score", Make("Score_Board", complete).transform, "0");
		Button("Next", complete, gui.LoadNextLevel);
		Button("Main Menu", complete, gui.LoadMainMenu);
		Button("Retry", complete, gui.LoadCurrentLevel);
		Button("Share", complete, gui.ShareButtonClicked);

		Transform over = gui.GameOverMenu.transform;
		Label("Score", Make("Score_Board", over).transform, "0");
		Button("Main Menu", over, gui.LoadMainMenu);
		Button("Retry", over, gui.LoadCurrentLevel);
		return gui;
	}

	static void Tutorial(GameObject cameraPoint, GUIController gui, GameObject slot)
	{
		GameObject go = Make("Tutorial");
		TutorialManager tutorial = go.AddComponent<TutorialManager>();
		tutorial.m_Animator = Make("Hint", go.transform).AddComponent<Animator>();
		// The camera's tutorial animator lives on CameraPoint and starts disabled.
		tutorial.m_CameraTutorial = cameraPoint.AddComponent<Animator>();
		tutorial.m_CameraTutorial.enabled = false;
		// The path depends on creation order in Gui: EditModeMenu's fourth child is ObjectPanel
		// (after Delete, Start and Pause), and its third child is Buttons (after Panel_Background
		// and Panel_Title); reordering those children breaks this lookup.
		tutorial.m_Seesaw = gui.EditModeMenu.transform.GetChild(3).GetChild(2).FindChild("Seesaw").gameObject;
		tutorial.Slot = slot;
		tutorial.LevelComplateMenu = gui.LevelCompleteMenu;
		// These buttons expose the tutorial's steps so that the host can click them by name.
		Button("Tutorial_ShowSlots", go.transform, tutorial.ShowSlots);
		Button("Tutorial_Spawn", go.transform, tutorial.SpawnObject);
		Button("Tutorial_Start", go.transform, tutorial.StartSimulation);
		Button("Tutorial_Camera", go.transform, tutorial.EnableCameraMovement);
		Button("Load Level", go.transform, tutorial.LoadLevel);
	}
}
