// The example plays the engine's part: it starts in car selection, reads one command a line from
// standard input, runs frames through the stand-in's player loop and prints what happens.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Session keeps no state of its own; every command works on PlayerLoop's static state, so each
/// command sees what the earlier ones left behind.
/// </summary>
public static class Session
{
	/// <summary>Runs frames for that many seconds of game time.</summary>
	public static void Wait(float seconds)
	{
		// The seconds are rounded to a whole count of frames. If a frame lasts 0.02 s, 'wait 1.5'
		// runs 75 frames. Less than half a frame, or a negative time, runs none.
		for (int i = (int)Math.Round(seconds / PlayerLoop.frameTime); i > 0; i--) PlayerLoop.Frame();
	}

	/// <summary>
	/// The invariant culture makes the decimal point '.' on any machine. A malformed word throws
	/// FormatException, which Main prints as that command's error.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>A point in pixels from the top left: "X Y", an object as the main camera sees it, or a drawn texture or button by the end of its name.</summary>
	static Vector2 Point(string[] words, int at)
	{
		// When at least two words follow from 'at' on, they are read as X and Y. A single word is
		// a name, tried first as a scene object and then as a drawn item.
		if (words.Length > at + 1) return new Vector2(Number(words[at]), Number(words[at + 1]));
		GameObject o = GameObject.Find(words[at]);
		if (o != null)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
			// WorldToScreenPoint counts y up from the bottom, so y is flipped to count from the
			// top. On a 480-high screen, y 100 becomes 380.
			return new Vector2(p.x, Screen.height - p.y);
		}
		// Labels are left out. The name only has to end with the word, and when several items
		// match, the last one in PlayerLoop.screen is taken.
		Drawn d = PlayerLoop.screen.LastOrDefault(s => s.kind != "label" && s.name.EndsWith(words[at]));
		if (d == null) throw new ArgumentException("nothing named " + words[at] + " is in the scene or on the screen");
		return d.center;
	}

	public static void Do(string line)
	{
		// Empty entries are dropped, so runs of spaces between words make no empty words.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing, so command input can carry comments.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Vector2 p;
		switch (w[0])
		{
			case "scene":
				int index;
				string name = string.Join(" ", w.Skip(1));
				// The rest of the line names the scene. An integer is a build index, and anything
				// else is a scene name, which may hold spaces, as 'Main Menu' does.
				if (int.TryParse(name, out index)) PlayerLoop.LoadLevel(index); else PlayerLoop.LoadLevel(name);
				PlayerLoop.Frame();
				break;
			case "wait": Wait(Number(w[1])); break;
			// Each input command runs one frame afterwards, so the scripts see the input before
			// the next command is read.
			case "press": p = Point(w, 1); PlayerLoop.Press(p.x, p.y); PlayerLoop.Frame(); break;
			case "move": p = Point(w, 1); PlayerLoop.Move(p.x, p.y); PlayerLoop.Frame(); break;
			case "release": PlayerLoop.Release(); PlayerLoop.Frame(); break;
			// A click is a press and a release in two separate frames, so the frame where the
			// button goes down and the frame where it comes up are each seen.
			case "click":
				p = Point(w, 1);
				PlayerLoop.Press(p.x, p.y);
				PlayerLoop.Frame();
				PlayerLoop.Release();
				PlayerLoop.Frame();
				break;
			// 'touch ID X Y' puts the finger id first, so the point starts at the third word.
			case "touch": p = Point(w, 2); PlayerLoop.Touch(int.Parse(w[1]), p.x, p.y); PlayerLoop.Frame(); break;
			case "untouch": PlayerLoop.Untouch(int.Parse(w[1])); PlayerLoop.Frame(); break;
			case "key": PlayerLoop.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); PlayerLoop.Frame(); break;
			case "platform": PlayerLoop.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); break;
			// 'put NAME X Y Z' takes the last three words as the position and everything between
			// them and the command as the name. 'put Main Camera 0 1 2' takes Skip(1).Take(2),
			// which is 'Main Camera'.
			case "put": Find(string.Join(" ", w.Skip(1).Take(w.Length - 4))).transform.position = new Vector3(Number(w[w.Length - 3]), Number(w[w.Length - 2]), Number(w[w.Length - 1])); break;
			case "prefs":
				foreach (var pref in PlayerLoop.prefs.OrderBy(k => k.Key)) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
				break;
			case "set":
				int i;
				float f;
				string value = string.Join(" ", w.Skip(2));
				// The value is tried as an int, then as an invariant float, then kept as a string.
				// So '3' stores an int, '2.5' a float and 'on' a string.
				if (int.TryParse(value, out i)) PlayerPrefs.SetInt(w[1], i);
				else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(w[1], f);
				else PlayerPrefs.SetString(w[1], value);
				break;
			case "screen":
				Console.WriteLine("  scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\", " + Screen.width + "x" + Screen.height + ", time " + Time.timeSinceLevelLoad.ToString("0.0") + " s");
				foreach (Drawn d in PlayerLoop.screen) Console.WriteLine("  " + d);
				// With no main camera, sprites are not listed, because their positions are
				// projected through it. These positions count from the bottom left, unlike the
				// top-left points that Point takes.
				foreach (SpriteRenderer r in Camera.main == null ? new SpriteRenderer[0] : UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
					Console.WriteLine("  sprite " + r.sprite.name + " at " + (Vector2)Camera.main.WorldToScreenPoint(r.transform.position) + " from the bottom left");
				break;
			case "show": Show(Find(string.Join(" ", w.Skip(1)))); break;
			// This loads the name 'dialog NAME', which Scenes.Build turns into a scene holding
			// that one dialog class.
			case "dialog": PlayerLoop.LoadLevel("dialog " + w[1]); PlayerLoop.Frame(); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static GameObject Find(string name)
	{
		// When GameObject.Find returns null, the search falls back to PlayerLoop.objects by exact
		// name.
		GameObject o = GameObject.Find(name) ?? PlayerLoop.objects.FirstOrDefault(g => g.name == name);
		if (o == null) throw new ArgumentException("no object named " + name);
		return o;
	}

	static string Text(object v)
	{
		// Collections other than strings print as bracketed lists, recursively, so nested arrays
		// show nested brackets. Without the string check, a string would be listed character by
		// character.
		if (v is IEnumerable && !(v is string)) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Text)) + "]";
		return v == null ? "null" : v.ToString();
	}

	static void Show(GameObject o)
	{
		Console.WriteLine("  " + o.name + " at " + o.transform.position + (o.activeSelf ? ", active" : ", inactive") + ", tag " + o.tag);
		foreach (Component c in o.GetComponents<Component>())
		{
			// DeclaredOnly limits the listing to members of the component's own class, leaving out
			// what its base classes declare.
			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			var values = c.GetType().GetFields(flags).Select(f => f.Name + " = " + Text(f.GetValue(c)))
				.Concat(c.GetType().GetProperties(flags).Where(q => q.GetIndexParameters().Length == 0).Select(q => q.Name + " = " + Text(q.GetValue(c))));
			Console.WriteLine("    " + c.GetType().Name + ": " + string.Join("; ", values));
		}
	}

	public static void Main()
	{
		// The level list and the scene builder must be set before the first load. One frame then
		// runs so car selection starts before any input is read.
		Scenes.Install();
		PlayerLoop.LoadLevel(Scenes.CarSelection);
		PlayerLoop.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Each command is echoed, so the output reads as a transcript of input and results.
			Console.WriteLine("> " + line);
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				// An error ends only the current command, and the loop reads on. Reflection wraps
				// exceptions in TargetInvocationException, so the inner message is the one
				// printed.
				Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}
}
