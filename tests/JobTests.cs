using Xunit;

// One short test a job of ../shared/JOBS.md, through the start's scenes and commands.
public class JobTests
{
	[Fact]
	public void J1_SplashToMenu()
	{
		string output = Session.Run("", "wait 0.9", "show LevelLoader", "wait 0.6");
		Assert.Contains("scene Splash\n> wait 0.9\n> show LevelLoader\nscene Splash\nLevelLoader\n> wait 0.6\nscene MainMenu\n", output);
	}
}
