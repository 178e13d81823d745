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
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Program.Run(new StringReader(string.Join("\n", commands)), path); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// More commands on the scene that is loaded now.
	public static string Then(params string[] commands)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in commands)
				Program.Execute(line);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static string State(string name) { return Find<Animator>(name).state; }

	// A level opened from the menu, after the tutorial has been played.
	public static string Level(int n, params string[] commands)
	{
		string[] open = { "wait 1.5", "click Play_Button", n > 8 ? "click Next_Button" : "wait 0", n > 16 ? "wait 0.5" : "wait 0", n > 16 ? "click Next_Button" : "wait 0", "click " + n, "wait 40" };
		return Run("ShouldPlayTutorial=1\nUnlockedLevelCount=24\n", Concat(open, commands));
	}

	static string[] Concat(string[] a, string[] b)
	{
		string[] all = new string[a.Length + b.Length];
		a.CopyTo(all, 0);
		b.CopyTo(all, a.Length);
		return all;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
