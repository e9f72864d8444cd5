// The Player: does what Unity's player does for this game, and no more. It points the engine stand-in at src/, registers the
// Shift-JIS code page (Mono in Unity has it), loads the first scene of the build (LogoScene) and runs frames at a fixed step.
// Input script lines (a file argument, or standard input):
//   wait N                 run N frames (60 a second)
//   key NAME [N]           hold a button, key or axis direction (A, B, X, Start, Up, Down, Left, Right, Escape…) for N frames (1)
//   click PATH             a tap on the object at PATH, through the EventSystem
//   tap X Y                a finger down and up at screen point X Y
//   drag X1 Y1 X2 Y2 [N]   a finger moved from one point to another over N frames (10)
//   slide PATH DX DY [N]   a finger put down on the object at PATH (through the EventSystem), moved by DX DY over N frames (10), lifted
//   text PATH VALUE        types VALUE into the InputField at PATH (the keyboard stays open)
//   submit PATH            closes the keyboard of the InputField at PATH (its end of edit)
//   dump [PATH]            prints the active objects (under PATH) with their texts, scales, tints, the music playing, sprites
//                          and where they stand
//   gamepad off            a device without a gamepad (first in a script, before the game looks for one: its hard keys stay off)
//   quit                   ends the run
// With no script the game runs for 20 seconds, long enough to reach the title, and the run ends.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Player
{
	public static int Main(string[] args)
	{
		Boot(Environment.GetEnvironmentVariable("PLAYER_DATA"));
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.IsInputRedirected ? Console.In : null;
		int commands = 0;
		for (string line; input != null && (line = input.ReadLine()) != null && !Application.QuitRequested;)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			commands++;
			Console.WriteLine("> " + line.Trim());
			if (!Command(w)) break;
		}
		if (commands == 0) Frames(60 * 20);
		EngineHost.Quit();
		Console.WriteLine("[end] frame " + Time.frameCount + ", " + EngineHost.ExceptionCount + " exception(s)");
		return EngineHost.ExceptionCount == 0 ? 0 : 1;
	}

	// what Unity's player does at launch: the engine pointed at src/, the save folder, the first scene of the build
	public static void Boot(string saveFolder)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		EngineHost.Reset();
		EngineHost.DataPath = FindSrc();
		Application.persistentDataPath = saveFolder ?? Path.Combine(EngineHost.DataPath, "..", ".playerdata");
		Directory.CreateDirectory(Application.persistentDataPath);
		UnityEngine.Random.InitState(0);
		Input.JoystickNames = new[] { "Gamepad" };
		EngineHost.SceneLoaded = name => Console.WriteLine("[scene] " + name);
		typeof(LogoScene).Assembly.GetTypes();   // the game's assembly, where the scenes' components are found
		EngineHost.LoadFirstScene("LogoScene");
	}

	// one line of an input script; false ends the run
	public static bool Command(params string[] w)
	{
		switch (w[0])
		{
			case "wait": Frames(int.Parse(w[1])); break;
			case "key":
				Input.HostHold(w[1], true);
				Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
				Input.HostHold(w[1], false);
				Frames(1);
				break;
			case "click":
				GameObject target = Find(w[1]);
				if (target == null || !target.activeInHierarchy) { Console.WriteLine("(nothing active at " + w[1] + ")"); break; }
				EventSystem.HostClick(target);
				Frames(1);
				if (EventSystem.HostDropClicks() > 0) Console.WriteLine("(click lost: no EventSystem enabled)");
				break;
			case "tap":
				Input.HostFinger(true, float.Parse(w[1]), float.Parse(w[2]));
				Frames(1);
				Input.HostFinger(false, float.Parse(w[1]), float.Parse(w[2]));
				Frames(1);
				break;
			case "drag":
				float x1 = float.Parse(w[1]), y1 = float.Parse(w[2]), x2 = float.Parse(w[3]), y2 = float.Parse(w[4]);
				int n = w.Length > 5 ? int.Parse(w[5]) : 10;
				for (int i = 0; i <= n; i++) { Input.HostFinger(true, x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n); Frames(1); }
				Input.HostFinger(false, x2, y2);
				Frames(1);
				break;
			case "slide":
				GameObject held = Find(w[1]);
				if (held == null || !held.activeInHierarchy) { Console.WriteLine("(nothing active at " + w[1] + ")"); break; }
				float sx = held.transform.position.x, sy = held.transform.position.y, dx = float.Parse(w[2]), dy = float.Parse(w[3]);
				int steps = w.Length > 4 ? int.Parse(w[4]) : 10;
				EventSystem.HostPress(held, true);
				for (int i = 0; i <= steps; i++) { Input.HostFinger(true, sx + dx * i / steps, sy + dy * i / steps); Frames(1); }
				EventSystem.HostPress(held, false);
				Input.HostFinger(false, sx + dx, sy + dy);
				Frames(1);
				if (EventSystem.HostDropClicks() > 0) Console.WriteLine("(press lost: no EventSystem enabled)");
				break;
			case "text":
			case "submit":
				InputField field = Find(w[1])?.GetComponent<InputField>();
				if (field == null) { Console.WriteLine("(no InputField at " + w[1] + ")"); break; }
				if (w[0] == "text") field.HostType(string.Join(" ", w.Skip(2)));
				else field.HostSubmit();
				Frames(1);
				break;
			case "dump": Dump(w.Length > 1 ? Find(w[1])?.transform : null); break;
			case "gamepad": Input.JoystickNames = w.Length > 1 && w[1] == "off" ? new string[0] : new[] { "Gamepad" }; break;
			case "quit": return false;
			default: Console.WriteLine("(unknown command " + w[0] + ")"); break;
		}
		return !Application.QuitRequested;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.QuitRequested; i++) EngineHost.RunFrames(1);
	}

	// an object by its path from a scene root, active or not
	public static GameObject Find(string path)
	{
		return EngineHost.Roots().Select(r => r.name == path ? r.transform : path.StartsWith(r.name + "/") ? r.transform.Find(path.Substring(r.name.Length + 1)) : null)
			.FirstOrDefault(t => t != null)?.gameObject;
	}

	static void Dump(Transform under)
	{
		foreach (GameObject root in under != null ? new[] { under.gameObject } : EngineHost.Roots()) Dump(root.transform, "");
	}
	static void Dump(Transform t, string indent)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string text = t.GetComponent<Text>()?.text ?? t.GetComponent<InputField>()?.text;
		var button = t.GetComponent<Button>();
		Console.WriteLine(indent + t.name + (button != null ? (button.IsInteractable() ? " [button]" : " [button, off]") : "") + (string.IsNullOrEmpty(text) ? "" : " \"" + text.Replace("\n", "\\n") + "\"") + State(t));
		foreach (Transform c in t) Dump(c, indent + "  ");
	}

	// what a person sees besides the text: a button grown by its selection, an image tinted by a flash, a slider's knob, the music that plays
	static string State(Transform t)
	{
		string s = "";
		if (Mathf.Abs(t.localScale.x) != 1f) s += " (scale " + Mathf.Abs(t.localScale.x).ToString("0.##") + ")";
		Image image = t.GetComponent<Image>();
		if (image != null && !image.enabled) s += " (image off)";
		else if (image != null && image.color != Color.white) s += " (color " + image.color.r.ToString("0.##") + " " + image.color.g.ToString("0.##") + " " + image.color.b.ToString("0.##") + " " + image.color.a.ToString("0.##") + ")";
		if (image != null && image.enabled && image.sprite != null && image.color.a > 0f && image.sprite.name.Length > 0) s += " (sprite " + image.sprite.name + ")";
		Slider slider = t.GetComponent<Slider>();
		if (slider != null) s += " (value " + slider.value.ToString("0.##") + ")";
		foreach (AudioSource a in t.GetComponents<AudioSource>())
			if (a.isPlaying) s += " (playing " + a.clip.name + ", volume " + a.volume.ToString("0.##") + (a.mute ? ", muted" : "") + ")";
		// on the map: the sprite shown and where it stands, where the camera looks
		SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null && sprite.color.a > 0f) s += " (sprite " + sprite.sprite.name + " at " + At(t) + ")";
		if (t.GetComponent<Camera>() != null) s += " (at " + At(t) + ")";
		return s;
	}

	static string At(Transform t) { return t.position.x.ToString("0.##") + " " + t.position.y.ToString("0.##"); }

	static string FindSrc()
	{
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			if (Directory.Exists(Path.Combine(dir, "src", "Scenes"))) return Path.GetFullPath(Path.Combine(dir, "src"));
		throw new DirectoryNotFoundException("src/Scenes not found above " + AppContext.BaseDirectory);
	}
}
