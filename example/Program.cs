// The start: it does the host's part and no more. It registers the scenes that Scenes.cs builds in
// code, starts at Splash, and drives the engine stand-in's frames from commands typed one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// The default file sits in a ParkGame folder under local application data;
		// SpecialFolderOption.Create makes the base folder if it is missing.
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ParkGame", "prefs.txt");
		// Stopping at i + 1 keeps the value in range, so a trailing --prefs with nothing after it
		// is ignored, and if the flag appears twice the later path wins.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[i + 1];
		Run(Console.In, prefs);
	}

	public static void Run(TextReader input, string prefsPath)
	{
		// Invariant culture makes the floats that Show prints, such as positions and colours, use
		// a dot whatever the machine's settings are.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// GetFullPath gives a bare file name such as prefs.txt its directory, because
		// GetDirectoryName of the bare name is empty and CreateDirectory rejects an empty path.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefsPath)));
		PlayerPrefs.path = prefsPath;
		PlayerPrefs.Reload();
		Engine.Reset();
		Scenes.Register();
		// Register must come before Load, which needs the builder; Splash is built and woken here,
		// and its Start runs on the first frame a command steps.
		Engine.Load("Splash");
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			Execute(line);
		}
		if (Engine.QuitRequested)
			Console.WriteLine("quit");
	}

	public static void Execute(string line)
	{
		// The first word is the command, and rest keeps everything after it, spaces included, so
		// names such as Rate Us or Main Menu reach Find whole.
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Words that are not numbers become NaN: tap 400 300 gives [400, 300], and tap Gate_1
		// gives [NaN].
		float[] numbers = words.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (command)
		{
			case "wait":
				// Without exactly one number the wait is 0 seconds, and a wait of 0 or NaN runs no
				// frame, because the loop test in RunSeconds fails at once.
				Engine.RunSeconds(numbers.Length == 1 ? numbers[0] : 0);
				break;
			case "click":
				GameObject target = GameObject.Find(rest);
				Button button = target == null ? null : target.GetComponent<Button>();
				if (button == null)
				{
					Console.WriteLine("no button " + rest + " on screen");
					return;
				}
				// The listener is invoked directly, not through a pointer hit, and one frame
				// follows so that Start, Update and any requested scene load happen.
				button.onClick.Invoke();
				Engine.Frame();
				break;
			case "tap":
				// Two numeric words are a pixel, and anything else is an object name for
				// PixelAbove; adding the two numbers catches a NaN in either one.
				Vector3? pixel = words.Length == 2 && !float.IsNaN(numbers[0] + numbers[1]) ? new Vector3(numbers[0], numbers[1], 0) : PixelAbove(rest);
				if (pixel == null)
					return;
				Input.Mouse(pixel.Value, true, false);
				Engine.Frame();
				break;
			case "drag":
				Drag(numbers.Length == 2 ? numbers[0] : 0, numbers.Length == 2 ? numbers[1] : 0);
				break;
			case "scroll":
				Input.Scroll(numbers.Length == 1 ? numbers[0] : 0);
				Engine.Frame();
				break;
			case "pinch":
				// The touches sit 100 + d/2 pixels either side of the centre, each moving d/2
				// outward: with d = 40 they are at x 280 and 520, and a negative d moves them
				// inward.
				float d = numbers.Length == 1 ? numbers[0] : 0;
				Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
				Input.SetTouches(
					new Touch { position = centre - new Vector2(100 + d / 2, 0), deltaPosition = new Vector2(-d / 2, 0) },
					new Touch { position = centre + new Vector2(100 + d / 2, 0), deltaPosition = new Vector2(d / 2, 0) });
				Engine.Frame();
				break;
			case "key":
				if (!Enum.TryParse(rest, out KeyCode key))
				{
					Console.WriteLine("no key " + rest);
					return;
				}
				Input.PressKey(key);
				Engine.Frame();
				break;
			case "show":
				Console.Write(Show(rest));
				break;
			default:
				Console.WriteLine("unknown command " + command + " (wait, click, tap, drag, scroll, pinch, key, show)");
				break;
		}
	}

	// The pixel above a live object, in the camera's top-down view.
	static Vector3? PixelAbove(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null || Camera.main == null)
		{
			Console.WriteLine("no " + name + " on screen");
			return null;
		}
		// The camera looks straight down, so world x and z map to screen x and y at one unit a
		// pixel around the centre: an object at (-30, 0, -40) under a camera at (0, 50, 0) is
		// tapped at (370, 260).
		Vector3 p = target.transform.position, eye = Camera.main.transform.position;
		return new Vector3((float)Math.Round(p.x - eye.x + Screen.width / 2f), (float)Math.Round(p.z - eye.z + Screen.height / 2f), 0);
	}

	static void Drag(float dx, float dy)
	{
		Vector3 at = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		// There is one move per 10 pixels of the longer axis, and at least one move: drag 35 -10
		// makes 4 steps of (8.75, -2.5).
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 10));
		Input.Mouse(at, true, true);
		Engine.Frame();
		for (int i = 0; i < steps; i++)
		{
			at += new Vector3(dx / steps, dy / steps, 0);
			Input.Mouse(at, false, true);
			Engine.Frame();
		}
		Input.Mouse(at, false, false);
		Engine.Frame();
	}

	// The screen as text: the live objects indented, with what a player would see of each.
	public static string Show(string name)
	{
		var text = new StringBuilder("scene " + Engine.LoadedScene + "\n");
		GameObject root = name.Length > 0 ? GameObject.Find(name) : null;
		if (name.Length > 0 && root == null)
			return text.Append("no " + name + " on screen\n").ToString();
		foreach (GameObject go in root != null ? new[] { root } : Engine.Roots())
			Show(go, 0, text);
		return text.ToString();
	}

	static void Show(GameObject go, int depth, StringBuilder text)
	{
		if (!go.activeSelf)
			return;
		text.Append(new string(' ', depth * 2)).Append(go.name);
		foreach (Component c in go.GetComponents<Component>())
			text.Append(Describe(c));
		if (go.transform.position != Vector3.zero)
			text.Append(" at ").Append(go.transform.position);
		// A w near 1 or -1 is close to no rotation, since q and -q are the same turn, so only real
		// turns are printed.
		if (go.transform.localRotation.w < 0.99999f && go.transform.localRotation.w > -0.99999f)
			text.Append(" turned ").Append(go.transform.localRotation.eulerAngles);
		text.Append('\n');
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1, text);
	}

	static string Describe(Component c)
	{
		switch (c)
		{
			case Text t: return " text \"" + t.text.Replace("\n", "\\n") + "\"";
			case Image i: return (i.material.name == "Default UI Material" ? "" : " image " + i.material.name) + (i.color == Color.white ? "" : " " + i.color);
			case SpriteRenderer s: return s.sprite == null ? "" : " sprite " + s.sprite.name + " " + s.color;
			case Animator a: return " animator " + a.state + (a.enabled ? "" : " (off)");
			case AudioSource a: return a.isPlaying ? " playing " + a.clip.name : "";
			case ParticleSystem p: return p.isPlaying ? " particles" : "";
			case GUIText g: return " guitext \"" + (g.text ?? "").Replace("\n", "\\n") + "\"";
			case Camera cam: return " fov " + cam.fieldOfView;
			default: return "";
		}
	}
}
