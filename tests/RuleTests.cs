/*
 * Checks the rules the jobs rest on: how the relation tables are parsed, where visitors head and
 * what two visitors do when they meet. It also checks how happiness drives the stars, the gauge
 * and the final menu. Most tests open level 1 through Session.Level, set fields or call
 * GUIController and AI directly, and advance time with Then before reading the results.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests
{
	[Fact]
	public void TablesAreReadDownEachCharactersColumnToTheLastRow()
	{
		// Objects is static, so it is cleared afterwards even when an assertion fails.
		try
		{
			// Each table's first row names the characters, and each later row names a person or an
			// object. A character's values come from its own column: Ann's gives Bob -3 and Slide
			// 1, and Bob's gives Ann 7 and Slide 9.
			Game_Props.SetAllBihaviour(",Ann,Bob\nAnn,0,7\nBob,-3,0\n", "Object,Ann,Bob\nSwing,4,-2\nSlide,1,9\n");
			Game_Props.GetInterests("Ann", out Dictionary<string, int> people, out Dictionary<string, int> things);
			Assert.Equal(-3, people["Bob"]);
			Assert.Equal(1, things["Slide"]);
			Game_Props.GetInterests("Bob", out people, out things);
			Assert.Equal(7, people["Ann"]);
			Assert.Equal(9, things["Slide"]);
			// An unknown name still gets values, here Ann's Swing value of 4.
			Game_Props.GetInterests("Zed", out people, out things);
			Assert.Equal(4, things["Swing"]);

			// Without a closing newline the Slide row is not read, which leaves Objects with Swing
			// alone.
			Game_Props.SetAllBihaviour(",Ann,Bob\nAnn,0,7\nBob,-3,0\n", "Object,Ann,Bob\nSwing,4,-2\nSlide,1,9");
			Assert.Equal(new[] { "Swing" }, Game_Props.Objects);
		}
		finally { Game_Props.Objects = null; }
	}

	[Fact]
	public void VisitorsGoToTheMostLikedFirstAndAvoidAZoneSummingBelowZero()
	{
		// Granny: Zone_1 sums Seesaw -4, Bench 5, Slide -5 = -4; Zone_3 sums Bench 5, Slide -5 = 0.
		Level(1, "click Seesaw", "tap Slot_1_1", "click Bench", "tap Slot_1_2", "tap Slot_3_1", "click Slide", "tap Slot_1_3", "tap Slot_3_2", "click Start", "wait 6");
		AI boy = Find<AI>("Boy");
		// Boy's interest list holds the seesaw before both slides, and he heads for Zone_1.
		Assert.Equal(new[] { "Seesaw", "Slide", "Slide" }, boy.m_InterestParkObjects.Select(o => o.GetComponent<ParkObject>().m_ObjectName));
		Assert.Equal("Zone_1", boy.ObjectToMoveTo.transform.parent.name);

		AI granny = Find<AI>("Granny");
		SpriteRenderer icon = granny.transform.FindChild("Emotion").GetChild(0).GetComponent<SpriteRenderer>();
		// Polls for up to 60 seconds, in 300 steps of 0.2, until Granny's icon turns red.
		for (int i = 0; i < 300 && icon.color != Color.red; i++)
			Then("wait 0.2");
		Assert.Equal("Slide", icon.sprite.name);
		// The slide leaves her mood at -1; 2.5 seconds later she heads for Zone_3 and ends up on
		// its bench.
		Assert.Equal(-1, granny.Mood);
		Then("wait 2.5");
		Assert.Equal("Zone_3", granny.ObjectToMoveTo.transform.parent.name);
		for (int i = 0; i < 60 && granny.AI_Aniamtor.state != "Bench"; i++)
			Then("wait 0.5");
		Assert.Equal("Bench", granny.AI_Aniamtor.state);
	}

	[Theory]
	[InlineData("Boy", "Punk", -10, 10, "Fight", -1)]
	[InlineData("Boy", "Punk", -12, 10, "Idle", -6)]
	[InlineData("Dad", "Mom", -10, 10, "Play", 6)]
	[InlineData("Dad", "Mom", -10, 12, "Idle", 6)]
	[InlineData("Boy", "Girl", -10, 10, "Idle", 5)]
	[InlineData("Granny", "Boy", -10, 10, "Idle", 0)]
	public void MeetingsFightPlayOrPassByTheSumOfRelations(string one, string other, int fighting, int playing, string pose, int mood)
	{
		// Puts both visitors into the simulation 1 unit apart with the given thresholds, so a 0.1
		// second step decides their meeting.
		Level(1);
		AI first = Find<AI>(one), second = Find<AI>(other);
		foreach (AI ai in new[] { first, second })
		{
			ai.IsInSimulation = true;
			ai.m_StartFightingDelta = fighting;
			ai.m_StartPlayingDelta = playing;
		}
		first.GetComponent<NavMeshAgent>().Warp(new Vector3(0, 0, -20));
		second.GetComponent<NavMeshAgent>().Warp(new Vector3(1, 0, -20));
		Then("wait 0.1");
		// Boy and Punk fight at a threshold of -10 but not at -12, and Dad and Mom play at 10 but
		// not at 12. Each pair's sum therefore lies between its two thresholds, and pairs whose
		// sums stay inside both pass by.
		Assert.Equal(pose, first.AI_Aniamtor.state);
		Assert.Equal(pose, second.AI_Aniamtor.state);
		Assert.Equal(mood, first.Mood);
	}

	[Fact]
	public void StarsAndGaugeFollowHappiness()
	{
		Level(1);
		GUIController gui = Find<GUIController>("GUI");
		Transform stars = gui.InGameMenu.transform.FindChild("Happy_Bar").FindChild("Stars");
		gui.m_Mode = GUIController.EditorMode.E_PlayMode;
		// With bounds of 15 and -8, a happiness of 4 leaves the first star dark. A value of 1
		// lights it but not the second, and the gauge then settles near 355.5 degrees.
		gui.UpdateHappinessLevel(4, 15, -8);
		Assert.False(stars.GetChild(0).gameObject.activeSelf);
		gui.UpdateHappinessLevel(1, 15, -8);
		Assert.True(stars.GetChild(0).gameObject.activeSelf);
		Assert.False(stars.GetChild(1).gameObject.activeSelf);
		Then("wait 2");
		Assert.InRange(gui.HappyIndicator.transform.eulerAngles.z, 355.45f, 355.55f);

		// Going below the -8 bound puts the first star out and swings the gauge to about 6.75
		// degrees.
		gui.UpdateHappinessLevel(-9, 15, -8);
		Assert.False(stars.GetChild(0).gameObject.activeSelf);
		Then("wait 3");
		Assert.InRange(gui.HappyIndicator.transform.eulerAngles.z, 6.7f, 6.8f);
	}

	[Theory]
	[InlineData(15, false, "LevelCompleteMenu", "15000")]
	[InlineData(5, true, "LevelCompleteMenu", "5000")]
	[InlineData(4, true, "GameOverMenu", "4000")]
	[InlineData(-8, false, "GameOverMenu", "0")]
	public void OutcomesFollowTheThresholdsAndTheScoreCountsUp(int happiness, bool everyoneHappy, string menu, string score)
	{
		Level(1);
		GUIController gui = Find<GUIController>("GUI");
		// Every visitor's isHappy is set, because 5 ends in the complete menu only with everyone
		// happy, while 4 ends in the game over menu either way.
		Game_Props.m_GameLogic.HumanContainer.Humans.ForEach(h => h.GetComponent<AI>().isHappy = everyoneHappy);
		gui.UpdateHappinessLevel(happiness, 15, -8);
		// No menu opens in the first 3.9 seconds, and the chosen one shows within six more; -8
		// scores 0 rather than -8000.
		Then("wait 3.9");
		Assert.False(Shown("LevelCompleteMenu") || Shown("GameOverMenu"));
		Then("wait 6");
		Assert.True(Shown(menu));
		Assert.Equal(score, GameObject.Find(menu).transform.FindChild("Score_Board").FindChild("Score").GetComponent<UnityEngine.UI.Text>().text);
		// Retry reloads Level_1 from either menu.
		Assert.Contains("scene Level_1", Then("click Retry"));
	}
}
