// The host: builds a scene, then runs the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Storage;
using Com.Cyvotix.FlipTheBoard.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static int Main(string[] args)
	{
		// Without options the game scene is built on the Android platform, and its data goes to a
		// folder under the system temp path, which is created if missing.
		string scene = "game", data = Path.Combine(Path.GetTempPath(), "flip-the-board-example");
		RuntimePlatform platform = RuntimePlatform.Android;
		bool flip = false;
		// Each option that takes a value reads it by pre-incrementing i, so the value is consumed
		// and skipped by the loop. Enum.Parse matches platform names case-sensitively and throws
		// on an unknown one, which ends the program.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--flip-rotator") flip = true;
			else { Console.Error.WriteLine("usage: example [--scene game|tests|p2p|iad] [--platform Android|IPhonePlayer|LinuxPlayer] [--data DIR] [--flip-rotator]"); return 2; }
		}
		// Build activates the scene and runs one frame; the half second that follows lets the
		// objects' start-up work settle before the first command is read.
		Scene.Build(scene, platform, data, flip);
		Player.Run(0.5f);
		string line;
		while (Player.Running && (line = Console.ReadLine()) != null) Commands.Run(line);
		// Quit is called here only when input ran out, so a script that already ended with quit
		// does not quit twice.
		if (Player.Running) Player.Quit();
		return 0;
	}
}

public static class Commands
{
	/// <summary>
	/// Runs one script line: blank lines and lines starting with # are ignored, anything else is
	/// echoed with "&gt; " and dispatched on its first word. Any exception, from a bad number, a
	/// missing argument or the command itself, is reported as "cannot run" and the line ends there.
	/// Commands that do not return early are followed by half a second of play so the game reacts
	/// before the next line.
	/// </summary>
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// rest keeps everything after the first word with its inner spaces, so "gui Main Menu"
		// passes "Main Menu" whole to the GUI button lookup.
		string rest = line.Substring(a[0].Length).Trim();
		try
		{
			switch (a[0])
			{
				// The optional count picks the n-th active match, 1-based; "click ButtonToMainMenu
				// 2" takes the second one met in traversal order.
				case "click": Click(a[1], a.Length > 2 ? int.Parse(a[2]) : 1); break;
				case "drag": Drag(a.Skip(1).ToArray()); break;
				case "swipe": Swipe(Num(a[1])); break;
				case "scroll":
					// Scrolling drags the first draggable panel found by dx along x; with the
					// level grid closed there is none and only a message is printed.
					if (Object.FindObjectOfType<UIDraggablePanel>() == null) Console.WriteLine("no level grid shown");
					else Object.FindObjectOfType<UIDraggablePanel>().Drag(new Vector3(Num(a[1]), 0f, 0f));
					break;
				case "tap": Tap(new Vector2(Num(a[1]), Num(a[2]))); break;
				case "back": Player.KeyUp(KeyCode.Escape); break;
				case "gui": Player.PressGuiButton(rest); break;
				case "answer":
					if (IOSDialog.Current == null) Console.WriteLine("no dialog open");
					else IOSDialog.Current.Answer(rest == "yes" ? IOSDialogResult.YES : IOSDialogResult.NO);
					break;
				// wait, quit, show and unknown commands return before the trailing half-second
				// run; wait has already advanced the game by itself.
				case "wait": Wait(Num(a[1])); return;
				case "pause": Player.Pause(true); break;
				case "resume": Player.Pause(false); break;
				case "quit": Player.Quit(); return;
				case "show": Console.Write(Show()); return;
				default: Console.WriteLine("unknown command: " + a[0]); return;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot run: " + line + " (" + e.GetType().Name + ": " + e.Message + ")");
			return;
		}
		Player.Run(0.5f);
	}

	// Game time and the wall clock pass together, so the game's stopwatches see the wait too.
	static void Wait(float seconds)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		// The game advances 60 frames per second of waiting, rounded: "wait 0.5" gives 30 frames.
		// After frame i it sleeps until i/60 s of wall time have passed, so after frame 30 the
		// clock stands near 500 ms. When frames run slower than that, ahead is not positive and no
		// sleep happens.
		for (int i = 1; i <= Math.Round(seconds * 60) && Player.Running; i++)
		{
			Player.Frame();
			int ahead = (int)(i * 1000 / 60f - clock.ElapsedMilliseconds);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
		}
	}

	static float Num(string s)
	{
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Every object, depth first over the roots in creation order.
	static IEnumerable<GameObject> All(Transform t = null)
	{
		// Without an argument the roots are listed via ToList before the walk; with a transform
		// the walk starts at that object and yields it first.
		foreach (GameObject root in t == null ? Player.Roots.ToList() : new List<GameObject> { t.gameObject })
		{
			yield return root;
			for (int i = 0; i < root.transform.childCount; i++)
				foreach (GameObject go in All(root.transform.GetChild(i))) yield return go;
		}
	}

	static IEnumerable<GameObject> Active(Transform t = null)
	{
		// Destroyed objects compare equal to null in Unity, so they are dropped along with objects
		// that are inactive themselves or under an inactive parent.
		return All(t).Where(go => go != null && go.activeInHierarchy);
	}

	static void Click(string name, int n)
	{
		// The "(Clone)" form matches objects made by Instantiate from a prefab, such as level
		// tiles.
		GameObject go = Active().Where(g => g.name == name || g.name == name + "(Clone)").Skip(n - 1).FirstOrDefault();
		if (go == null) Console.WriteLine("no active " + name + (n > 1 ? " #" + n : ""));
		else if (!UICamera.Click(go)) Console.WriteLine(name + " cannot be clicked");
	}

	static void Drag(string[] steps)
	{
		var points = new List<Vector2>();
		foreach (string step in steps)
		{
			// A step is a side letter and an id, as "f4" or "r12": 'r' means rear, any other first
			// letter means front.
			BoardSides side = step[0] == 'r' ? BoardSides.Rear : BoardSides.Front;
			int id = int.Parse(step.Substring(1));
			BoardElementApplied e = Elements().FirstOrDefault(x => x.side == side && x.id == id);
			// One unknown step cancels the whole drag before the pointer is pressed.
			if (e == null) { Console.WriteLine("no board element " + step); return; }
			BoxCollider box = e.GetComponent<BoxCollider>();
			// The point aimed at is the centre of the element's box collider, projected to the
			// screen by the main camera.
			points.Add(Camera.main.WorldToScreenPoint(e.transform.TransformPoint(box.center)));
		}
		Stroke(points);
	}

	// Press on the first point, pass through the others a few frames each, release on the last.
	static void Stroke(List<Vector2> points)
	{
		// The pointer stays down throughout, held three frames on each point, so the game sees the
		// press on the first point and a move to every later one.
		foreach (Vector2 p in points)
		{
			Player.SetPointer(p, true);
			for (int i = 0; i < 3; i++) Player.Frame();
		}
		Player.SetPointer(points[points.Count - 1], false);
		Player.Frame();
	}

	// Press below the board (at the finger-position marker), move sideways, hold, release.
	static void Swipe(float dx)
	{
		GameObject marker = GameObject.FindGameObjectWithTag("SlidePositionMarker");
		Vector2 start = marker != null ? (Vector2)Camera.main.WorldToScreenPoint(marker.transform.position) : new Vector2(Screen.width / 2f, Screen.height * 0.2f);
		var points = new List<Vector2>();
		// Eleven points step evenly from the start to start+dx: dx 300 gives steps of 30 px. Four
		// more copies of the end point then hold the finger there for 12 frames before the
		// release.
		for (int i = 0; i <= 10; i++) points.Add(start + new Vector2(dx * i / 10f, 0f));
		for (int i = 0; i < 4; i++) points.Add(points[10]);
		Stroke(points);
	}

	static void Tap(Vector2 p)
	{
		Player.SetPointer(p, true);
		// Press and release are one frame apart; the release itself is seen during the half-second
		// run that follows the command.
		Player.Frame();
		Player.SetPointer(p, false);
	}

	static List<BoardElementApplied> Elements()
	{
		if (Scene.Board == null) return new List<BoardElementApplied>();
		return Active(Scene.Board.transform).Select(go => go.GetComponent<BoardElementApplied>()).Where(e => e != null).ToList();
	}

	// The screen as text: panels, labels, level tiles, dialogs, board, tubes and clickable buttons.
	public static string Show()
	{
		var s = new StringBuilder();
		List<GameObject> active = Active().ToList();
		s.AppendLine("panels: " + string.Join(", ", active.Where(g => g.GetComponent<UIPanel>() != null).Select(g => g.name)));
		foreach (GameObject g in active)
		{
			UILabel label = g.GetComponent<UILabel>();
			// Labels under a level tile are left out here because each tile is printed as one
			// token below. A label named "Label" is a button caption, so it is shown under its
			// button's name.
			if (label != null && label.enabled && Ancestor<DisplayAchievementController>(g) == null)
				s.AppendLine("  " + (g.name == "Label" ? g.transform.parent.name : g.name) + ": " + label.text);
		}
		foreach (GameObject g in active.Where(g => g.GetComponent<LevelSetController>() != null))
		{
			// levelSetIndex counts from 0, so the first page prints as "page 1".
			s.Append("  page " + (g.GetComponent<LevelSetController>().levelSetIndex + 1) + ":");
			foreach (DisplayAchievementController t in Active(g.transform).Select(x => x.GetComponent<DisplayAchievementController>()).Where(x => x != null))
				s.Append(" " + Tile(t));
			s.AppendLine();
		}
		List<PaginatorItemController> pages = active.Select(g => g.GetComponent<PaginatorItemController>()).Where(p => p != null).ToList();
		if (pages.Count > 0) s.AppendLine("  paginator: " + string.Concat(pages.Select(p => p.pageOn.activeSelf ? "O" : "-")));
		foreach (ShowLevelCompleteController c in active.Select(g => g.GetComponent<ShowLevelCompleteController>()).Where(c => c != null))
			s.AppendLine("  won: " + string.Concat(c.achievementItemParents.Select((p, i) => p.transform.childCount == 0 ? "" : i < 3 ? "*" : "+")));
		var dialogs = new List<string>();
		// Only direct children of the dialog holder count as dialogs, so the labels and buttons
		// inside them are not listed.
		if (Scene.Dialogs != null) dialogs.AddRange(Active(Scene.Dialogs.transform).Where(g => g.transform.parent == Scene.Dialogs.transform).Select(g => g.name));
		if (IOSDialog.Current != null) dialogs.Add("iOS dialog \"" + IOSDialog.Current.Title + "\": " + IOSDialog.Current.Message);
		if (Chartboost.CBBinding.OpenInterstitial != null) dialogs.Add("ad (" + Chartboost.CBBinding.OpenInterstitial + ")");
		if (dialogs.Count > 0) s.AppendLine("dialogs: " + string.Join("; ", dialogs));
		List<BoardElementApplied> elements = Elements();
		// Skip(1) drops the Backgrounds object itself, which Active yields first.
		if (Scene.Backgrounds != null) s.AppendLine("background: " + string.Join(", ", Active(Scene.Backgrounds.transform).Skip(1).Select(g => g.name)));
		if (elements.Count > 0)
		{
			s.AppendLine("board, rotation " + Scene.Board.transform.eulerAngles + " (h hydrant, e tile, o hole, # obstacle; colour R G B C M Y, . none):");
			// Both sides hold size×size elements and the count is divided by 2 in integers first:
			// 18 elements give 9 and size 3, 32 give 16 and size 4.
			int size = (int)Math.Round(Math.Sqrt(elements.Count / 2));
			s.AppendLine("  front" + new string(' ', size * 3 - 2) + "rear (by id)");
			for (int row = 0; row < size; row++)
			{
				s.Append(" ");
				foreach (BoardSides side in new[] { BoardSides.Front, BoardSides.Rear })
				{
					for (int col = 0; col < size; col++)
					{
						BoardElementApplied e = elements.FirstOrDefault(x => x.side == side && x.id == row * size + col);
						// Cell ids run row by row, id = row × size + col. The type picks its
						// letter from "eho#" by the enum's value, and the colour is the first
						// letter of the colour's name.
						s.Append(" " + (e == null ? "??" : "eho#"[(int)e.type] + (e.color == BubbleColors.NoColor ? "." : e.color.ToString().Substring(0, 1))));
					}
					s.Append("  ");
				}
				s.AppendLine();
			}
			// For each hydrant, its side letter and id are followed by the directions of its
			// currently active exit objects.
			s.AppendLine("  exits: " + string.Join(", ", elements.Where(e => e.IsHydrant()).Select(e => (e.IsFront() ? "f" : "r") + e.id + " "
				+ string.Join("/", e.GetComponent<HydrantExitsController>().exits.Where(x => x.exitGO.activeSelf).Select(x => x.direction)))));
			s.AppendLine("  wheel " + Scene.Wheel.transform.eulerAngles + ", camera at " + Camera.main.transform.position);
			List<string> tubes = active.Where(g => g.GetComponent<TubeApplied>() != null).Select(g => g.GetComponent<TubeApplied>().type.ToString()).ToList();
			s.AppendLine("tubes (" + tubes.Count + "): " + string.Join(", ", tubes));
		}
		if (Scene.UiRoot != null)
		{
			IEnumerable<string> buttons = Active(Scene.UiRoot.transform).Where(g => g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).Select(g => g.name);
			// Buttons sharing a name are merged into one entry with a count, as "ButtonToMainMenu
			// x2".
			s.AppendLine("buttons: " + string.Join(", ", buttons.GroupBy(b => b).Select(b => b.Count() > 1 ? b.Key + " x" + b.Count() : b.Key)));
		}
		return s.ToString();
	}

	// A level tile: its number, then L (locked) or its stars (* gold, - grey, . not yet won) and + for perfect.
	static string Tile(DisplayAchievementController t)
	{
		// A locked tile shows its grey label's text followed by L and no stars.
		if (t.locked.gameObject.activeSelf) return t.greyLabel.text + "L";
		string stars = "";
		foreach (UISprite[] pair in new[] { new[] { t.goldStar1, t.greyStar1 }, new[] { t.goldStar2, t.greyStar2 }, new[] { t.goldStar3, t.greyStar3 } })
			stars += pair[0].gameObject.activeSelf ? "*" : pair[1].alpha > 0f ? "-" : ".";
		return t.blueLabel.text + stars + (t.superAchievement.gameObject.activeSelf ? "+" : "");
	}

	static T Ancestor<T>(GameObject g) where T : Component
	{
		// The search starts at g itself, so a component on g counts as its own ancestor.
		for (Transform t = g.transform; t != null; t = t.parent)
			if (t.GetComponent<T>() != null) return t.GetComponent<T>();
		return null;
	}
}
