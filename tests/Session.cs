using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs typed commands through the start, as `dotnet run --project example` does, and returns what it printed.
// The scene stays loaded afterwards, so a test can look at its objects.
static class Session
{
	public static string Run(string prefs, params string[] commands)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, prefs);
		return Capture(() => Program.Run(new StringReader(string.Join("\n", commands)), path));
	}

	// More commands on the scene that is loaded now.
	public static string Then(params string[] commands)
	{
		return Capture(() => Array.ForEach(commands, Program.Execute));
	}

	static string Capture(Action run)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { run(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static string State(string name) { return Find<Animator>(name).state; }

	// A level opened from the menu, after the tutorial has been played, with every level unlocked or
	// with the progress given.
	public static string Level(int n, params string[] commands) { return Level("UnlockedLevelCount=24\n", n, commands); }

	public static string Level(string progress, int n, params string[] commands)
	{
		string[] all = new string[commands.Length + 4];
		new[] { "wait 1.5", "click Play_Button", "click " + n, "wait 40" }.CopyTo(all, 0);
		commands.CopyTo(all, 4);
		return Run("ShouldPlayTutorial=1\n" + progress, all);
	}

	public static string Budget { get { return Find<UnityEngine.UI.Text>("Budget_Text").text; } }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
