// The start: does Unity's part. Reads the project's layers and the saves, registers the level
// builder, loads the boot level, then runs frames from typed commands and prints a status line
// after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game headless from typed commands. Main reads lines until quit or end of input, and
/// each line goes through Execute and Run, which set input state, advance Engine frames and then
/// clear that input again. After each command, Status prints one line of state. Status remembers
/// the selected object, every label's last text and the last camera view, so it reports only what
/// changed, and it empties the HUDText, MasterAudio, GA and Engine.Log collections after reading
/// them. Init has to run before any level is loaded, because it registers the builder that
/// Application.LoadLevel uses.
/// </summary>
public static class Program
{
	/// <summary>
	/// Also returned for an empty command and appended to the message for an unknown one.
	/// </summary>
	const string Usage = "commands: Horizontal=1 x30 | Jump | Melee x5 | Onehanded | Twohanded | touch X,Y xN | click <object> <method> | frames N | quit";

	static readonly string[] ButtonNames = { "Jump", "Melee", "Onehanded", "Twohanded" };
	/// <summary>
	/// Keyed by label object; entries are added or overwritten but never removed.
	/// </summary>
	static readonly Dictionary<UILabel, string> labelTexts = new Dictionary<UILabel, string>();
	static GameObject selected;		// the NGUI selection last printed

	public static int Main(string[] args)
	{
		// Returns before Init, so nothing is loaded or saved.
		if (args.Contains("--help"))
		{
			Console.WriteLine(Usage);
			Console.WriteLine("  Name=V xN      hold an input axis at V for N frames, then release it");
			Console.WriteLine("  Jump, Melee, Onehanded, Twohanded [xN]   hold that button N frames (default 1), then release it one frame");
			Console.WriteLine("  touch X,Y xN   a touch held N frames at screen point X,Y (screen " + Screen.width + "x" + Screen.height + "), then lifted");
			Console.WriteLine("                 joystick: " + string.Join(", ", Levels.TouchButtons.Select(b => b.use + " " + b.x + "," + b.y)));
			Console.WriteLine("  click O M      call method M on the active object named O, as its NGUI button would (O#2: the second of that name)");
			Console.WriteLine("  frames N       run N frames of 1/60 s");
			Console.WriteLine("  quit           stop (so does the end of input); the saves are written to " + PlayerPrefs.FilePath);
			return 0;
		}

		Init();
		// The saves are read before the boot level loads, so code run during that load sees them.
		PlayerPrefs.Load(PlayerPrefs.FilePath);
		Application.LoadLevel("Boot");
		Console.WriteLine(Status());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # print nothing, not even a status line.
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line == "quit")
				break;
			Console.WriteLine(Execute(line));
		}
		// Reached on quit and at end of input alike, so the saves are written either way.
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>Reads the project's layers and registers the level builder, as Unity does at start.</summary>
	public static void Init()
	{
		Engine.LoadLayers(FindLayers());
		Application.SetLevelBuilder(Levels.Names, Levels.Build);
	}

	/// <summary>Runs one typed command and returns the line printed for it: the status, or a short message.</summary>
	public static string Execute(string line)
	{
		// Run returns null when a command succeeded, and then the status line is printed instead.
		return Run(line.Trim()) ?? Status();
	}

	// ProjectSettings/Layers.txt from the working folder, or from a folder above the program.
	static string FindLayers()
	{
		string path = Path.Combine("ProjectSettings", "Layers.txt");
		if (File.Exists(path))
			return path;
		// Climbs from the program's folder up to the root, checking ProjectSettings/Layers.txt in
		// each folder.
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			string candidate = Path.Combine(dir.FullName, path);
			if (File.Exists(candidate))
				return candidate;
		}
		// If no file is found, the relative path is returned anyway.
		return path;
	}

	// Runs one command; returns a message in place of the status line, or null.
	static string Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return Usage;
		int count = 1;
		// A trailing xN with N above 0 becomes the repeat count and is removed: "Melee x5" gives
		// count 5 and words ["Melee"]. "Jump x0" keeps both words, fails the one-word button test
		// and ends as an unknown command.
		if (words.Length > 1 && words[words.Length - 1].StartsWith("x") && int.TryParse(words[words.Length - 1].Substring(1), out int n) && n > 0)
		{
			count = n;
			words = words.Take(words.Length - 1).ToArray();
		}
		string head = words[0];

		// Any repeat count is ignored here: "frames 10 x2" runs 10 frames.
		if (words.Length == 2 && head == "frames" && int.TryParse(words[1], out int frames) && frames >= 0)
		{
			Engine.Frames(frames);
			return null;
		}
		// "Horizontal=1 x30" holds the axis at 1 for 30 frames, then sets it to 0 without running
		// another frame. A value with a second '=' fails the check below and ends as unknown.
		if (words.Length == 1 && head.Contains('='))
		{
			string[] parts = head.Split('=');
			if (parts.Length == 2 && parts[0].Length > 0 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			{
				Input.SetAxis(parts[0], value);
				Engine.Frames(count);
				Input.SetAxis(parts[0], 0f);
				return null;
			}
		}
		// Only button names match case-insensitively; the other command words are compared
		// exactly.
		string button = ButtonNames.FirstOrDefault(b => string.Equals(b, head, StringComparison.OrdinalIgnoreCase));
		if (words.Length == 1 && button != null)
		{
			Input.SetButton(button, true);
			Engine.Frames(count);
			Input.SetButton(button, false);
			// One more frame with the button released, so the release is seen; a button command
			// runs count + 1 frames.
			Engine.Frame();
			return null;
		}
		if (words.Length == 2 && head == "touch")
		{
			string[] xy = words[1].Split(',');
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			{
				Vector2 point = new Vector2(x, y);
				// "touch 100,200 x3" gives the phases Began, Stationary, Stationary, then an Ended
				// frame: 4 frames in all. The touches are then cleared without running a frame.
				for (int i = 0; i < count; i++)
				{
					Input.SetTouches(new Touch { position = point, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
					Engine.Frame();
				}
				Input.SetTouches(new Touch { position = point, phase = TouchPhase.Ended });
				Engine.Frame();
				Input.SetTouches();
				return null;
			}
		}
		if (words.Length == 3 && head == "click")
		{
			GameObject target = FindActive(words[1]);
			if (target == null)
				return "no active object named " + words[1];
			// One frame is run after the message so its effects show in the status.
			target.SendMessage(words[2]);
			Engine.Frame();
			return null;
		}
		return "unknown command '" + line + "'; " + Usage;
	}

	// The first active scene object of that name; "Name#2" is the second of that name in scene
	// order (active or not), which must be active.
	static GameObject FindActive(string name)
	{
		int index = 0;
		int hash = name.LastIndexOf('#');
		// The index starts at 1. A '#' at position 0, or a non-numeric suffix, keeps the whole
		// text as the name.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int i) && i > 0)
		{
			index = i;
			name = name.Substring(0, hash);
		}
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (go == null || go.name != name)
				continue;
			// Without an index, returns the first active match. With one, every object of that
			// name counts; at the i-th the search stops and returns it only if it is active.
			// Example: "Door#2" with an inactive Door before an active one returns the active one.
			if (index == 0 ? go.activeInHierarchy : --index == 0)
				return go.activeInHierarchy ? go : null;
		}
		return null;
	}

	// One line: level, hero, money, ammo, mode, weapons (name and level), then what changed or was fired since the last line.
	public static string Status()
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		List<string> parts = new List<string> { Application.loadedLevelName };
		GameObject controller = GameObject.FindWithTag("GameController");
		GameManager gm = controller != null ? controller.GetComponent<GameManager>() : null;
		if (gm != null)
		{
			if (gm.currentPlayerChar != null)
			{
				Vector3 p = gm.currentPlayerChar.transform.position;
				// Adding 0.0 turns a rounded -0 into +0, so "-0.0" is never printed.
				parts.Add(string.Format(inv, "hero {0:0.0},{1:0.0} hp {2}", Math.Round(p.x, 1) + 0.0, Math.Round(p.y, 1) + 0.0, gm.currentPlayerChar.GetComponent<Player>().GetCurrentHealth()));
			}
			parts.Add("money " + gm.money);
			if (gm.currentOneHanded != null && gm.currentTwoHanded != null)
				parts.Add("ammo " + gm.currentOneHanded.currentAmmountOfBullets + "/" + gm.currentTwoHanded.currentAmmountOfBullets);
			parts.Add("mode " + gm.mode);
			if (gm.currentMelee != null && gm.currentOneHanded != null && gm.currentTwoHanded != null)
				parts.Add("weapons " + string.Join(", ", new Weapon[] { gm.currentMelee, gm.currentOneHanded, gm.currentTwoHanded }.Select(w => w.weaponName + " " + w.weaponLevel)));
			if (gm.isPlayerInSafehouse)
				parts.Add("in safe house");
		}
		if (Time.timeScale == 0f)
			parts.Add("paused");
		// A selection is printed only when it changes; a change to none updates the stored value
		// silently.
		if (UICamera.selectedObject != selected)
		{
			selected = UICamera.selectedObject;
			if (selected != null)
				parts.Add("selected " + selected.name);
		}

		List<string> changed = new List<string>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			UILabel label = (UILabel)o;
			string text = label.text ?? "";
			bool known = labelTexts.TryGetValue(label, out string old);
			// A label seen for the first time is printed only if its text is not empty; a known
			// label is printed only when its text differs.
			if (known ? old != text : text.Length > 0)
				changed.Add(label.name + "=" + text);
			labelTexts[label] = text;
		}
		Add(parts, "labels", changed);
		Add(parts, "gui", Engine.GuiLabels);
		Add(parts, "text", HUDText.Shown);
		Add(parts, "sound", MasterAudio.Fired);
		Add(parts, "ga", GA.Events);
		// Only the first line of each log entry is kept.
		Add(parts, "log", Engine.Log.Select(l => l.Split('\n')[0].Trim()));
		string view = View();
		// The view is printed only when it differs from the previous one, and lastView is updated
		// even when the view is null.
		if (view != null && view != lastView)
			parts.Add(view);
		lastView = view;
		// Emptied after reading, so the next status line reports only new items.
		HUDText.Shown.Clear();
		MasterAudio.Fired.Clear();
		GA.Events.Clear();
		Engine.Log.Clear();
		return string.Join(" | ", parts);
	}

	// The game camera's view (position, zoom, tilt) and the parallax background's x, printed when they change.
	static string lastView;
	static string View()
	{
		Camera cam = Camera.main;
		if (cam == null)
			return null;
		Func<float, string> f = v => (Math.Round(v, 1) + 0.0).ToString("0.0", CultureInfo.InvariantCulture);
		// Maps the angle to between -180 and 180: 350 gives (530 % 360) - 180 = -10. A tilt under
		// 0.05 in either direction is left out.
		float tilt = (cam.transform.eulerAngles.z + 180f) % 360f - 180f;
		string view = "cam " + f(cam.transform.position.x) + "," + f(cam.transform.position.y) + " size " + f(cam.orthographicSize);
		if (Math.Abs(tilt) >= 0.05f)
			view += " tilt " + f(tilt);
		UnityEngine.Object[] backgrounds = UnityEngine.Object.FindObjectsOfType(typeof(BackgroundParallaxAlt));
		// Only the first background object found is reported.
		if (backgrounds.Length > 0)
			view += " bg " + f(((Component)backgrounds[0]).transform.position.x);
		return view;
	}

	// "title a, b x3": repeated items are counted, in the order they first came.
	static void Add(List<string> parts, string title, IEnumerable<string> items)
	{
		// A null or empty sequence adds nothing, not even the title.
		if (items == null || !items.Any())
			return;
		// GroupBy keeps the order of first appearance: ["a","b","a"] gives "a x2, b".
		IEnumerable<string> counted = items.GroupBy(item => item).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
		parts.Add(title + " " + string.Join(", ", counted));
	}
}
