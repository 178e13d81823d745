/*
 * Drives the game through Session's typed commands, with one test for each job. The jobs run from
 * the splash and main menu through level setup, placing and deleting objects, the visitor
 * simulation and outcomes, then the camera, tutorial, sound and scenery. Each test starts a fresh
 * run with Run or Level, which leave the scene loaded. It then adds commands with Then and reads
 * objects, animator states, PlayerPrefs and the printed log.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

// One short test a job of ../shared/JOBS.md, through the start's scenes and commands.
public class JobTests
{
	[Fact]
	public void J1_SplashToMenu()
	{
		// After 0.9 seconds the splash is still up and LevelLoader can be shown; the next 0.6
		// seconds bring MainMenu, so the expected log pins the change between 0.9 and 1.5 seconds.
		string output = Run("", "wait 0.9", "show LevelLoader", "wait 0.6");
		Assert.Contains("scene Splash\n> wait 0.9\n> show LevelLoader\nscene Splash\nLevelLoader\n> wait 0.6\nscene MainMenu\n", output);
	}

	[Fact]
	public void J2_MenuPages()
	{
		Run("", "wait 1.5", "click Play_Button");
		// Play opens the level pages: Page_1 animates in, the paging buttons appear and
		// Play_Button goes away.
		Assert.Equal("Show", State("Page_1"));
		Assert.True(Shown("Prev_Button") && Shown("Next_Button") && !Shown("Play_Button"));

		// Two quick clicks move only one page: after 0.4 seconds Page_1 has hidden, Page_2 shows
		// and Page_3 is still untouched.
		Then("click Next_Button", "click Next_Button", "wait 0.4");
		Assert.Equal("Hide", State("Page_1"));
		Assert.Equal("Show", State("Page_2"));
		Assert.Equal("Idle", State("Page_3"));

		// On the last page the Next button is gone, and stepping back brings it back.
		Then("click Next_Button", "wait 0.4");
		Assert.Equal("Show", State("Page_3"));
		Assert.False(Shown("Next_Button"));

		Then("click Prev_Button", "wait 0.4");
		Assert.Equal("Show", State("Page_2"));
		Assert.True(Shown("Next_Button"));

		// Going back from Page_1 hides every button at once; Play_Button returns only after the
		// 0.4 second animation.
		Then("click Prev_Button", "wait 0.4", "click Prev_Button");
		Assert.Equal("Hide", State("Page_1"));
		Assert.False(Shown("Prev_Button") || Shown("Next_Button") || Shown("Play_Button"));
		Then("wait 0.4");
		Assert.True(Shown("Play_Button"));
	}

	[Fact]
	public void J3_MenuProgress()
	{
		// The prefs text holds one key=value per line. Ten unlocked levels leave button 10 in the
		// normal material and button 11 desaturated, and two stars for level 2 light its first two
		// star images.
		Run("UnlockedLevelCount=10\nLevel_2_Stars=2\n", "wait 1.5");
		// Neither online service button shows on this start.
		Assert.False(Shown("GooglePlay_Button") || Shown("GC_Button"));
		Assert.Equal("Default UI Material", Find<Image>("10").material.name);
		Assert.Equal("Desaturate_M", Find<Image>("11").material.name);
		Transform stars = GameObject.Find("2").transform.GetChild(0);
		Assert.True(stars.GetChild(0).gameObject.activeSelf && stars.GetChild(1).gameObject.activeSelf);
		Assert.False(stars.GetChild(2).gameObject.activeSelf);
	}

	[Fact]
	public void J4_StartALevel()
	{
		// With only two levels unlocked, clicking level 3 starts no loading screen.
		Run("ShouldPlayTutorial=1\nUnlockedLevelCount=2\n", "wait 1.5", "click Play_Button", "click 3");
		Assert.False(Shown("LoadingScreen"));

		Then("click 2");
		Assert.True(Find<AudioSource>("LevelSelect").isPlaying);
		Assert.True(Shown("LoadingScreen"));
		// Ten seconds into loading, the level music plays at a volume between 0.21 and 0.9.
		Then("wait 10");
		float volume = Find<AudioSource>("GameMusic").volume;
		Assert.InRange(volume, 0.21f, 0.9f);

		// The level scene itself opens within the next 30 seconds.
		Assert.Contains("scene Level_2", Then("wait 30"));
	}

	[Fact]
	public void J5_MenuExtras()
	{
		// Rate Us goes out through an ExternalEval call that appears in the log.
		string output = Run("", "wait 1.5", "click Rate Us");
		Assert.Contains("ExternalEval: window.open('https://social.example/ourgame','Peace Park')", output);
		// The click sound is stopped first, so isPlaying can only come from the Leaderboard click.
		Find<AudioSource>("ButtonClick").Stop();
		Then("click Leaderboard");
		Assert.True(Find<AudioSource>("ButtonClick").isPlaying);

		// Escape on the main menu quits, and the trailing show command prints nothing, so the run
		// ends at quit.
		Assert.EndsWith("> key Escape\nquit\n", Run("", "wait 1.5", "key Escape", "show"));
	}

	[Fact]
	public void J6_LevelStart()
	{
		// Level 3 sets up an eight-object table, a budget of 800, three zones and two gates; Slide
		// is unlocked while Sandbox stays desaturated.
		Level(3);
		Assert.Equal(8, Game_Props.Objects.Length);
		Assert.Equal("800", Find<Text>("Budget_Text").text);
		Assert.Equal("Level 3", Find<Text>("M_LevelName").text);
		Assert.Equal("Default UI Material", Find<Image>("Slide").material.name);
		Assert.Equal("Desaturate_M", Find<Image>("Sandbox").material.name);
		GameLogic logic = Game_Props.m_GameLogic;
		Assert.Equal(3, logic.Zones.Count);
		Assert.Equal(2, logic.Gates.Count);
		Assert.NotNull(logic.LevelComplate_PS);
		// RelationToParkObjects is private, so Granny's likes are read by reflection: Bench 5,
		// Slide -5.
		var likes = (Dictionary<string, int>)typeof(AI).GetField("RelationToParkObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<AI>("Granny"));
		Assert.Equal(5, likes["Bench"]);
		Assert.Equal(-5, likes["Slide"]);
	}

	[Fact]
	public void J7_PlacingObjects()
	{
		// Selecting Caffe after Theater moves the yellow highlight to Caffe and returns Theater to
		// white.
		Level(12, "click Theater", "click Caffe");
		Assert.Equal(Color.white, Find<Image>("Theater").color);
		Assert.Equal(Color.yellow, Find<Image>("Caffe").color);

		// The Caffe on Slot_2_1 takes every Zone_2 slot, so once Slide is selected Zone_2 shows no
		// slots while Zone_1 still does.
		Then("tap Slot_2_1", "click Slide");
		Assert.Equal("1200", Budget);
		Assert.Equal(0, Find<Zone>("Zone_2").AvailableSlotCount());
		Assert.False(Shown("Slot_2_6"));
		Assert.True(Shown("Slot_1_1"));

		// Six slides use the rest of the 1200 budget, 200 each, and take every Zone_1 slot.
		Then("tap Slot_1_1", "tap Slot_1_2", "tap Slot_1_3", "tap Slot_1_4", "tap Slot_1_5", "tap Slot_1_6");
		Assert.Equal("0", Budget);
		Assert.Equal(6, Find<Zone>("Zone_1").m_SpawnedObject.Count);
		// With a budget of 0 the Seesaw is refused with a log message, and its slot stays visible.
		string output = Then("click Seesaw", "tap Slot_3_1");
		Assert.Contains("Not enough badget", output);
		Assert.True(Shown("Slot_3_1"));
	}

	[Fact]
	public void J8_DeletingObjects()
	{
		// Delete mode puts each placed object into its Delete animation.
		Level(12, "click Caffe", "tap Slot_2_1", "click Seesaw", "tap Slot_1_1", "click Delete");
		Assert.Equal("Delete", State("Seesaw(Clone)"));

		// Tapping the Caffe and then the point 0 0 removes it: the budget rises to 1600 and Zone_2
		// is empty again with six free slots.
		Then("tap Caffe(Clone)", "tap 0 0", "wait 0.1");
		Assert.Equal("1600", Budget);
		Assert.Empty(Find<Zone>("Zone_2").m_SpawnedObject);
		Assert.Equal(6, Find<Zone>("Zone_2").AvailableSlotCount());
		Assert.False(Shown("Caffe(Clone)"));

		// Clicking Delete a second time returns the editor to idle mode.
		Then("click Delete");
		Assert.Equal(GUIController.EditorMode.E_IdleMode, Find<GUIController>("GUI").m_Mode);
		Assert.Equal("Idle", State("Seesaw(Clone)"));
	}

	[Fact]
	public void J9_Simulation()
	{
		// Start opens Gate_1 and hides the slots even though Seesaw is still selected.
		Level(1, "click Seesaw", "tap Slot_1_1", "click Slide", "tap Slot_1_2", "click Seesaw", "click Start");
		Assert.Equal("Open", State("Gate_1"));
		Assert.False(Shown("Slot_1_3"));

		// Visitors enter one at a time: after six seconds Boy is in the simulation and Girl is
		// not.
		Then("wait 6");
		Assert.True(Find<AI>("Boy").IsInSimulation);
		Assert.False(Find<AI>("Girl").IsInSimulation);

		// By 24 seconds Boy sits on Seat_1 and plays the seesaw with a mood of 5, shown by a green
		// seesaw icon.
		Then("wait 18");
		AI boy = Find<AI>("Boy");
		Assert.Equal("Seesaw", boy.AI_Aniamtor.state);
		Assert.Equal("Seat_1", boy.transform.parent.name);
		Assert.Equal("Play", State("Seesaw(Clone)"));
		Assert.Equal(5, boy.Mood);
		SpriteRenderer icon = boy.transform.FindChild("Emotion").GetChild(0).GetComponent<SpriteRenderer>();
		Assert.Equal("Seesaw", icon.sprite.name);
		Assert.Equal(Color.green, icon.color);
	}

	[Fact]
	public void J10_HappinessAndOutcome()
	{
		// A park of seesaw, bench, swing and slide that ends level 1 with three stars within 70
		// seconds.
		string[] park = { "click Seesaw", "tap Slot_1_1", "click Bench", "tap Slot_1_4", "click Swing", "tap Slot_3_1", "click Slide", "tap Slot_1_3", "click Start", "wait 70" };
		Level("UnlockedLevelCount=1\n", 1, park);
		GUIController gui = Find<GUIController>("GUI");
		Assert.True(Shown("LevelCompleteMenu"));
		Assert.Equal("Star_03", State("LevelCompleteMenu"));
		// The score text equals the happiness level times 1000, so 15 would show 15000.
		Assert.Equal((gui.m_CurrentHappinessLevel * 1000).ToString(), Find<Text>("Score").text);
		Assert.True(Find<AudioSource>("ScoreCounter").pitch > 1);
		Assert.Equal(3, PlayerPrefs.GetInt("Level_1_Stars"));
		// Finishing level 1 with one level unlocked raises the count to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevelCount"));

		// Share goes out through an ExternalEval call that opens a feed dialog, and Next loads
		// level 2.
		Assert.Contains("ExternalEval: window.open('https://www.facebook.com/dialog/feed?", Then("click Share"));
		Assert.Contains("scene Level_2", Then("click Next", "wait 1.1"));

		// Replaying an early level for more stars keeps the levels unlocked since.
		Level("UnlockedLevelCount=5\nLevel_1_Stars=1\n", 1, park);
		// The replay lifts level 1 from one star to three, while the unlock count stays at 5
		// rather than dropping to 2.
		Assert.Equal(3, PlayerPrefs.GetInt("Level_1_Stars"));
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevelCount"));
	}

	[Fact]
	public void J11_BadMoodAlert()
	{
		// With an empty park the moods fall, so after 20 seconds the alert button shows.
		Level(1, "click Start", "wait 20");
		Assert.True(Shown("Alert_NotificationButton"));
		// The alert moves CameraPoint to within 8 units, on the ground plane, of a visitor with a
		// negative mood.
		Then("click Alert_NotificationButton", "wait 2");
		Vector3 camera = GameObject.Find("CameraPoint").transform.position;
		Assert.Contains(Game_Props.m_GameLogic.HumanContainer.Humans, h => h.GetComponent<AI>().Mood < 0 && Vector3.Distance(camera, new Vector3(h.transform.position.x, 0, h.transform.position.z)) < 8);

		// Once every mood is 0 the alert disappears within 1.1 seconds.
		Game_Props.m_GameLogic.HumanContainer.Humans.ForEach(h => h.GetComponent<AI>().Mood = 0);
		Then("wait 1.1");
		Assert.False(Shown("Alert_NotificationButton"));
	}

	[Fact]
	public void J12_LevelControls()
	{
		// Pause freezes time and hides both level menus; Resume restores time and the edit menu.
		Level(1, "click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("EditModeMenu") || Shown("InGameMenu"));
		Then("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("EditModeMenu"));

		// Speed steps the time scale up, first to 1.5 with its own icon and then to 2.
		Then("click Seesaw", "tap Slot_1_1", "click Start", "wait 20", "click Speed");
		Assert.Equal(1.5f, Time.timeScale);
		Assert.True(Shown("Speed_x1.5") && !Shown("Speed_x1"));
		Then("click Speed");
		Assert.True(Shown("Speed_x2"));
		// Restart puts the run back at its start: normal time, a closed gate, zero happiness, idle
		// mode, a desaturated complete button, Boy at his spawn point and both seesaw seats free.
		Then("click Speed", "click Speed", "click Restart");
		GUIController gui = Find<GUIController>("GUI");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Closed", State("Gate_1"));
		Assert.Equal(0, gui.m_CurrentHappinessLevel);
		Assert.Equal(GUIController.EditorMode.E_IdleMode, gui.m_Mode);
		Assert.Equal("Desaturate_M", gui.LevelComplateButton.GetComponent<Image>().material.name);
		Assert.Equal(new Vector3(-30, 0, -44), GameObject.Find("Boy").transform.position);
		Assert.Equal(2, Find<Zone>("Zone_1").m_SpawnedObject[0].GetComponent<ParkObject>().m_TempCapacity);
		// The restarted run lets visitors out one per check again.
		Then("click Start", "wait 6");
		Assert.Single(Game_Props.m_GameLogic.HumanContainer.Humans, h => h.GetComponent<AI>().IsInSimulation);

		// Escape inside a level returns to the main menu.
		Assert.Contains("scene MainMenu", Then("key Escape", "wait 1.1"));

		// Everyone happy with a star schedules the complete menu; a restart before it opens cancels it.
		Level(12, "click Caffe", "tap Slot_2_1", "click Start", "wait 50", "click Restart", "wait 10");
		Assert.False(Shown("LevelCompleteMenu") || Game_Props.m_IsGameOver);
	}

	[Fact]
	public void J13_Camera()
	{
		// A drag of 30, -60 moves CameraPoint on the ground plane to (10, 0, -20).
		Level(1, "drag 30 -60");
		Transform point = GameObject.Find("CameraPoint").transform;
		Assert.Equal(new Vector3(10, 0, -20), point.position);
		// A much longer drag leaves x at 100.
		Then("drag 400 0");
		Assert.Equal(100, point.position.x);
		// A drag made while paused does not move the camera.
		Then("click Pause", "drag -30 0", "click Resume");
		Assert.Equal(100, point.position.x);

		// Four scroll steps narrow the field of view to 40, and a pinch of -100 widens it to 65.
		Then("scroll 1", "scroll 1", "scroll 1", "scroll 1");
		Assert.Equal(40, Camera.main.fieldOfView);
		Then("pinch -100");
		Assert.Equal(65, Camera.main.fieldOfView);

		// Tapping the open gate during the run sets its state to ReOpen.
		Then("click Start", "tap Gate_1");
		Assert.Equal("ReOpen", State("Gate_1"));
		Then("wait 9");
		Vector3 boy = GameObject.Find("Boy").transform.position;
		// Tapping a visitor glides CameraPoint, within two seconds, to that visitor's position on
		// the ground plane.
		Then("tap Boy", "wait 2");
		Assert.True(Vector3.Distance(point.position, new Vector3(boy.x, 0, boy.z)) <= 1);
		// A second tap while the camera still glides takes it to the new visitor.
		Then("tap Boy", "tap Mom", "wait 3");
		Assert.True(Vector3.Distance(point.position, new Vector3(26, 0, -44)) <= 1);
	}

	[Fact]
	public void J14_Tutorial()
	{
		// Empty prefs mean the tutorial has not been played, so choosing level 1 opens
		// Level_Tutorial with camera dragging off.
		Run("", "wait 1.5", "click Play_Button", "click 1", "wait 30");
		Assert.Equal("Level_Tutorial", Application.loadedLevelName);
		Assert.Equal("Tutorial", Find<Text>("M_LevelName").text);
		Assert.False(Find<CameraDragZoom>("CameraPoint").isEnabled);
		// Three seconds later an animator takes over CameraPoint.
		Then("wait 3");
		Assert.True(Find<Animator>("CameraPoint").enabled);
		Assert.Equal("Idle", State("Hint"));

		// Clicking through the four tutorial steps places a seesaw and starts the run. It then
		// hands the camera back to drag and zoom, leaving a budget of 100.
		Then("wait 9", "click Tutorial_ShowSlots", "click Tutorial_Spawn", "click Tutorial_Start", "click Tutorial_Camera");
		Assert.Equal("Finger", State("Hint"));
		Assert.False(Find<Animator>("CameraPoint").enabled);
		Assert.Equal("100", Budget);
		Assert.Equal("Seesaw(Clone)", Find<Zone>("Zone_1").m_SpawnedObject[0].name);
		Assert.True(Shown("InGameMenu") && !Shown("EditModeMenu"));
		Assert.True(Find<CameraDragZoom>("CameraPoint").isEnabled);

		// The tutorial ends in the complete menu; its Load Level button opens Level_1 and stores
		// ShouldPlayTutorial as 1.
		Then("wait 40");
		Assert.True(Shown("LevelCompleteMenu"));
		Assert.Equal("LoadLevel", State("Hint"));
		Assert.Contains("scene Level_1", Then("click Load Level", "wait 1.1"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShouldPlayTutorial"));
	}

	[Fact]
	public void J15_Sound()
	{
		// After seventy seconds on the menu the music is still playing, at a position between 4
		// and 20 seconds.
		Run("", "wait 70");
		AudioSource music = Find<AudioSource>("GameMusic");
		Assert.True(music.isPlaying);
		Assert.InRange(music.time, 4, 20);

		Level(1, "click Seesaw", "tap Slot_1_1", "click Start", "wait 20");
		// Twenty seconds into a level, Boy's source holds an emotion pop-up clip and the ambience
		// plays birds.
		Assert.StartsWith("EmotionPopUp", Find<AudioSource>("Boy").clip.name);
		Assert.StartsWith("Birds", Find<AudioSource>("Ambience").clip.name);
		AudioSource seesaw = Find<AudioSource>("Seesaw(Clone)");
		// Polls for up to 10 seconds, in 50 steps of 0.2, until the seesaw's sound starts.
		for (int i = 0; i < 50 && !seesaw.isPlaying; i++)
			Then("wait 0.2");
		Assert.True(seesaw.isPlaying);
	}

	[Fact]
	public void J16_SceneDressing()
	{
		Level(1, "wait 0.5");
		Quaternion view = Camera.main.transform.rotation;
		// The tree and flower share the camera's rotation.
		Assert.Equal(view.eulerAngles, GameObject.Find("Tree").transform.rotation.eulerAngles);
		Assert.Equal(view.eulerAngles, GameObject.Find("Flower").transform.rotation.eulerAngles);
		Assert.True(Find<Animator>("Petals").enabled);
		// The FPS display reports a steady 30 frames a second, 1000 / 30 = 33.3 ms each.
		Assert.Equal("ms: 33.3\nfps: 30.00", Find<GUIText>("FPS Display").text);
		float before = GameObject.Find("Birds").transform.eulerAngles.y;
		Then("wait 1");
		// The birds turn 30 degrees a second; the modulo keeps the expected angle within 0 to 360,
		// and it is compared to one decimal place.
		Assert.Equal((before + 30) % 360, GameObject.Find("Birds").transform.eulerAngles.y, 1);
	}
}
