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
		string output = Run("", "wait 0.9", "show LevelLoader", "wait 0.6");
		Assert.Contains("scene Splash\n> wait 0.9\n> show LevelLoader\nscene Splash\nLevelLoader\n> wait 0.6\nscene MainMenu\n", output);
	}

	[Fact]
	public void J2_MenuPages()
	{
		Run("", "wait 1.5", "click Play_Button");
		Assert.Equal("Show", State("Page_1"));
		Assert.True(Shown("Prev_Button") && Shown("Next_Button") && !Shown("Play_Button"));

		Then("click Next_Button", "click Next_Button", "wait 0.4");
		Assert.Equal("Hide", State("Page_1"));
		Assert.Equal("Show", State("Page_2"));
		Assert.Equal("Idle", State("Page_3"));

		Then("click Next_Button", "wait 0.4");
		Assert.Equal("Show", State("Page_3"));
		Assert.False(Shown("Next_Button"));

		Then("click Prev_Button", "wait 0.4");
		Assert.Equal("Show", State("Page_2"));
		Assert.True(Shown("Next_Button"));

		Then("click Prev_Button", "wait 0.4", "click Prev_Button");
		Assert.Equal("Hide", State("Page_1"));
		Assert.False(Shown("Prev_Button") || Shown("Next_Button") || Shown("Play_Button"));
		Then("wait 0.4");
		Assert.True(Shown("Play_Button"));
	}

	[Fact]
	public void J3_MenuProgress()
	{
		Run("UnlockedLevelCount=10\nLevel_2_Stars=2\n", "wait 1.5");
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
		Run("ShouldPlayTutorial=1\nUnlockedLevelCount=2\n", "wait 1.5", "click Play_Button", "click 3");
		Assert.False(Shown("LoadingScreen"));

		Then("click 2");
		Assert.True(Find<AudioSource>("LevelSelect").isPlaying);
		Assert.True(Shown("LoadingScreen"));
		Then("wait 10");
		float volume = Find<AudioSource>("GameMusic").volume;
		Assert.InRange(volume, 0.21f, 0.9f);

		Assert.Contains("scene Level_2", Then("wait 30"));
	}

	[Fact]
	public void J6_LevelStart()
	{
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
		var likes = (Dictionary<string, int>)typeof(AI).GetField("RelationToParkObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<AI>("Granny"));
		Assert.Equal(5, likes["Bench"]);
		Assert.Equal(-5, likes["Slide"]);
	}
}
