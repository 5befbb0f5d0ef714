/*
 * Drives the game from text commands read on standard input. Each line is parsed into an action:
 * synthetic touches, a held key, a tilt or idle frames. The action is pushed into Host around
 * calls to Host.Frame. After every line the current screen is printed, or an error line in its
 * place. Touch positions come from projecting named, on-screen objects through the camera that
 * carries an input manager. Scenes.start runs once before any input is read, and the first screen
 * is printed before the first line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Takes the player's actions, one a line: tap NAME, hold NAME N, swipe DX, key KEY N, tilt X N, wait N;
/// runs the frames for each and prints the screen.
/// </summary>
public static class Player
{
	public static void Main()
	{
		Scenes.start();
		Console.WriteLine(screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank or all-space lines are skipped without running a frame or printing anything,
			// so act always receives at least one word.
			if (line.Trim() == "") continue;
			// run returns null when the action worked, so the screen is printed; otherwise the
			// error line is printed instead of the screen.
			Console.WriteLine(run(line) ?? screen());
		}
	}

	/// <summary>Runs one action, and the first frame of a scene it loaded; returns an error line, or null when it ran.</summary>
	public static string run(string line)
	{
		string error = act(line);
		if (Host.loaded) Host.Frame();
		return error;
	}

	static string act(string line)
	{
		// Runs of spaces produce no empty words, so w[0] is always the verb.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float n = 0;
		// The last word counts as the number only when there are at least two words and it parses
		// with the invariant culture, so "1.5" reads the same under any locale; "hold Play 30"
		// gives n=30 and counted=true.
		bool counted = w.Length > 1 && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		// The name is every word between the verb and the number, or up to the end when there is
		// no number: "hold Play Button 30" gives "Play Button".
		string name = string.Join(" ", w.Skip(1).Take(w.Length - (counted ? 2 : 1)));
		switch (w[0])
		{
			// A tap accepts any name whose last word isn't numeric, or a single numeric word such
			// as "tap 3" for a level tile. It rejoins all the words after the verb so that word
			// stays in the name. "tap Level 3" fails this guard and ends as an error.
			case "tap" when !counted || w.Length == 2:
				name = string.Join(" ", w.Skip(1));
				return touch(name, 1);
			// The count is truncated to an int, so "hold X 2.7" holds for 2 frames; a count below
			// 1 or a missing name falls through to the error line.
			case "hold" when counted && n >= 1 && name != "":
				return touch(name, (int)n);
			case "swipe" when counted && w.Length == 2:
				// The swipe starts on the menu's slide pad or a level's steering wheel, whichever
				// Find returns first, and falls back to the screen centre when neither is on
				// screen.
				GameObject from = new[] { "SlidePad", "SteeringWheel" }.Select(Find).FirstOrDefault(o => o != null);
				Vector2 p = from == null ? new Vector2(Screen.width / 2, Screen.height / 2) : (Vector2)camera().WorldToScreenPoint(from.transform.position);
				frame(TouchPhase.Began, p, new Vector2(0, 0));
				// The distance is spread over 10 Moved frames of n/10 pixels each, so "swipe 200"
				// moves 20 pixels a frame. With Began and Ended that makes 12 frames in all.
				for (int i = 0; i < 10; i++)
				{
					p = new Vector2(p.x + n / 10, p.y);
					frame(TouchPhase.Moved, p, new Vector2(n / 10, 0));
				}
				frame(TouchPhase.Ended, p, new Vector2(0, 0));
				return null;
			// The key name matches a KeyCode ignoring case; the key is held for n frames and then
			// released.
			case "key" when counted && w.Length == 3 && Enum.TryParse(w[1], true, out KeyCode key):
				Host.keys.Add(key);
				frames((int)n);
				Host.keys.Remove(key);
				return null;
			// Only the x axis is tilted; it returns to zero after the n frames so later actions
			// run untilted.
			case "tilt" when counted && w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
				Host.acceleration = new Vector3(x, 0, 0);
				frames((int)n);
				Host.acceleration = Vector3.zero;
				return null;
			case "wait" when counted && w.Length == 2:
				frames((int)n);
				return null;
		}
		// Reached by an unknown verb or by any case whose guard fails; no frame has run in that
		// case.
		return "error: cannot read: " + line.Trim();
	}

	static void frames(int n)
	{
		for (int i = 0; i < n; i++) Host.Frame();
	}

	/// <summary>The camera the player's touches go through: the one holding an input manager.</summary>
	static Camera camera()
	{
		// The first live object holding either input manager supplies its Camera; when there is
		// none, FirstOrDefault gives null.
		return Host.live().Where(o => o.GetComponent<MenuInputManager>() != null || o.GetComponent<InputManager>() != null)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault();
	}

	/// <summary>An active object of that name with a collider, on screen.</summary>
	static GameObject Find(string name)
	{
		Camera cam = camera();
		// The name must match exactly, the object must have a collider, and its centre must
		// project inside the screen in front of the camera. The first match in Host.live order
		// wins.
		return Host.live().FirstOrDefault(o => o.name == name && o.GetComponent<Collider>() != null && onScreen(cam.WorldToScreenPoint(o.transform.position)));
	}

	/// <summary>
	/// The z &gt; 0 test rejects points behind the camera, which can still project to x and y
	/// values inside the screen.
	/// </summary>
	static bool onScreen(Vector3 p) { return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z > 0; }

	/// <summary>A touch that begins on the named object, is held for the frames, and ends there.</summary>
	static string touch(string name, int held)
	{
		GameObject target = Find(name);
		if (target == null) return "error: not on screen: " + name;
		Vector2 p = camera().WorldToScreenPoint(target.transform.position);
		frame(TouchPhase.Began, p, new Vector2(0, 0));
		// held is the total count of frames with the finger down: Began is one, then held-1
		// Stationary frames, then Ended adds one more. So "tap X" runs 2 frames and "hold X 3"
		// runs 4.
		for (int i = 1; i < held; i++) frame(TouchPhase.Stationary, p, new Vector2(0, 0));
		frame(TouchPhase.Ended, p, new Vector2(0, 0));
		return null;
	}

	static void frame(TouchPhase phase, Vector2 p, Vector2 delta)
	{
		// Each touch lives for exactly one frame: it is added, the frame runs, and the list is
		// cleared so the next frame starts without it.
		Host.touches.Add(new Touch { phase = phase, position = p, deltaPosition = delta });
		Host.Frame();
		Host.touches.Clear();
	}

	/// <summary>The scene, the texts, the listed objects, the level list, and one state line.</summary>
	public static string screen()
	{
		StringBuilder s = new StringBuilder("scene: " + Host.scene + "\n");
		var live = Host.live().ToList();
		// Texts inside a level tile are left out here because level() prints them on the levels
		// line; empty texts are skipped.
		var texts = live.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.GetComponentInParent<MissionObjectScript>() == null && t.text != "");
		// A colour is appended only when its string form differs from "#FFFFFF".
		s.Append("texts:").Append(string.Concat(texts.Select(t => " " + t.name + "=\"" + t.text + "\"" + (t.color.ToString() == "#FFFFFF" ? "" : t.color.ToString())))).Append('\n');
		// Only live objects registered in Scenes.listed appear. Bars add their fill width and
		// option selectors add the option nearest to them.
		s.Append("shown:").Append(string.Concat(live.Where(o => Scenes.listed.Contains(o)).Select(o => " " + o.name + bar(o) + marker(o)))).Append('\n');
		// Level tiles are printed only in the menu scene.
		var levels = live.Select(o => o.GetComponent<MissionObjectScript>()).Where(m => m != null && Host.scene == "menu").ToList();
		if (levels.Count > 0) s.Append("levels:").Append(string.Concat(levels.Select(level))).Append('\n');
		// The gui line is printed only when at least one label is non-empty.
		if (Host.labels.Any(l => l != "")) s.Append("gui: ").Append(string.Join(" | ", Host.labels)).Append('\n');
		// currentLevel is a private field, so it is read by reflection; null prints level=-.
		Level current = (Level)typeof(GameManager).GetField("currentLevel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameManager.instance);
		GameManager game = GameManager.instance;
		s.Append($"state: vehicle=\"{Registry.getSelectedVehicle()}\" money={PlayerModel.instance.getTotalMoney()} exp={PlayerModel.instance.getTotalExp()}");
		// Level ids start at 0, so they are shown plus one.
		s.Append(current == null ? " level=-" : $" level={current.id + 1} type={current.gameType}");
		// speed and damage are Registry floats, which read 0 until something sets them.
		s.Append($" timer={TimerUtil.timeToString(game.timerTime)} speed={Registry.getFloat("show_speed"):0.00} damage={Registry.getFloat("damage"):0.00}");
		s.Append($" finished={game.isGameFinished} win={game.isWin} reason=\"{game.failureReason}\" timeScale={Time.timeScale}");
		s.Append(" music=" + (MusicScript.instance == null ? "none" : MusicScript.instance.GetComponent<AudioSource>().isPlaying ? "playing" : "paused"));
		return s.ToString();
	}

	static string bar(GameObject o)
	{
		bool isBar = o.transform.childCount > 0 && o.transform.GetChild(0).name == "Fill";
		return isBar ? "=" + o.transform.GetChild(0).localScale.x.ToString("0.00", CultureInfo.InvariantCulture) : "";
	}

	static string marker(GameObject o)
	{
		OptionSelectorScript m = o.GetComponent<OptionSelectorScript>();
		// The marked option is the one whose position, moved one unit along z, is nearest the
		// selector; OrderBy is stable, so ties keep the options' order.
		return m == null ? "" : "@" + m.options.OrderBy(t => Vector3.Distance(t.position + Vector3.forward, o.transform.position)).First().name;
	}

	static string level(MissionObjectScript m)
	{
		// Finds a direct child by exact name; First throws when none matches, so each tile must
		// carry every child read below.
		Func<string, GameObject> child = n => Enumerable.Range(0, m.transform.childCount).Select(i => m.transform.GetChild(i).gameObject).First(g => g.name == n);
		// A locked tile prints only its 1-based number, parsed from the object name, which is the
		// tile's index.
		if (child("LockIcon").activeSelf) return " " + (int.Parse(m.name) + 1) + "[lock]";
		// The first active icon, checked in jump, car, speed order, gives the type; with none
		// active the tile reads "free".
		string type = new[] { "JumpIcon", "CarIcon", "SpeedIcon" }.Where(n => child(n).activeSelf).Select(n => n.Replace("Icon", "").ToLower()).FirstOrDefault() ?? "free";
		// Price's third child and Number's second child are the TextMesh holders, matching the
		// order in which Scenes.levelItem creates them.
		string price = child("Price").transform.GetChild(2).GetComponent<TextMesh>().text;
		return $" {child("Number").transform.GetChild(1).GetComponent<TextMesh>().text}[{type} {price}$ exp{bar(child("ExpBar"))}]";
	}
}
