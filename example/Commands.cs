// The start's commands, one a line: they set the host's input and let frames pass, then print what changed.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// The GUI listing last printed; Frames prints a frame's listing only when it differs, so a
	/// first frame with no controls prints nothing.
	/// </summary>
	static string shown = "";

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var rest = words.Skip(1).ToArray();
		try
		{
			switch (words[0])
			{
			case "wait": Frames(int.Parse(rest[0])); break;
			case "key":
				var (key, times) = KeyAndCount(rest);
				// Each repeat spends one frame held and one released, so both the press and the
				// release are seen: "key e 3" runs six frames.
				for (int i = 0; i < times; i++) { Input.Press(key); Frames(1); Input.Release(key); Frames(1); }
				break;
			// down and up run no frame; the next command that does, such as wait, lets scripts see
			// the change.
			case "down": Input.Press(Input.Key(string.Join(" ", rest))); break;
			case "up": Input.Release(Input.Key(string.Join(" ", rest))); break;
			case "mouse": Input.mousePosition = new Vector3(float.Parse(rest[0]), float.Parse(rest[1]), 0); break;
			case "look": Input.Move("Mouse X", float.Parse(rest[0])); Input.Move("Mouse Y", float.Parse(rest[1])); Frames(1); break;
			case "scroll": Input.Move("Mouse ScrollWheel", float.Parse(rest[0])); Frames(1); break;
			case "click": Press(rest, false); break;
			case "hold": Press(rest, true); break;
			case "show": Show(string.Join(" ", rest)); break;
			case "quit": Application.Quit(); Frames(1); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// A missing argument, a malformed number or an unknown key name ends here, and the
			// command is skipped.
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.Quit; i++)
		{
			Engine.Frame();
			string now = string.Join("\n", GUI.Controls.Select(c => "  " + c));
			if (now != shown) Console.WriteLine(now.Length > 0 ? "gui\n" + now : "gui (none)");
			shown = now;
		}
	}

	// A key name may hold spaces ("left ctrl", "mouse 0"); a trailing number is the count.
	static (KeyCode, int) KeyAndCount(string[] words)
	{
		// "key left ctrl" reads as LeftControl once; "key e 3" fails as the name "e3" and falls
		// back to E three times.
		try { return (Input.Key(string.Join(" ", words)), 1); }
		catch (ArgumentException) when (words.Length > 1) { return (Input.Key(string.Join(" ", words[..^1])), int.Parse(words[^1])); }
	}

	static string Squash(string s) => Regex.Replace(s, @"\s", "").ToLowerInvariant();

	// Clicks (or holds for N frames) the N-th control drawn last frame with that text, spaces and case aside.
	static void Press(string[] words, bool hold)
	{
		int n = 1;
		var found = GUI.Controls.Where(c => Squash(c.text) == Squash(string.Join(" ", words))).ToList();
		// For hold, a trailing number counts frames; for click, it is an ordinal, read only when
		// the full text matched nothing. If it doesn't parse, TryParse sets n to 0 and the else
		// restores 1.
		if ((hold || found.Count == 0) && words.Length > 1 && int.TryParse(words[^1], out n))
			found = GUI.Controls.Where(c => Squash(c.text) == Squash(string.Join(" ", words[..^1]))).ToList();
		else n = 1;
		if (found.Count < (hold ? 1 : n)) { Console.WriteLine("no control: " + string.Join(" ", words)); return; }
		var r = found[hold ? 0 : n - 1].rect;
		// GUI rects measure y from the top and the mouse from the bottom: a rect at 100,200 sized
		// 80x40 is clicked at (140, 548) on a 768-high screen.
		Input.mousePosition = new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0);
		Input.Press(KeyCode.Mouse0);
		Frames(hold ? n : 1);
		Input.Release(KeyCode.Mouse0);
		Frames(1);
	}

	static void Show(string name)
	{
		var go = Engine.Find(name);
		if (go == null) Console.WriteLine("no object: " + name);
		else Console.WriteLine(name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles);
	}
}
