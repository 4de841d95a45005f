// Shared helpers: a fresh data folder, a fresh scene and the captured log for each test.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;
using Xunit;
using Status = Com.Cyvotix.FlipTheBoard.Model.AchievementUtils.LevelCompletionStatus;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected static readonly int BonusPort;
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "ftb-test-" + Guid.NewGuid().ToString("N"));
	private readonly TextWriter _out = Console.Out;
	private readonly StringWriter _log = new StringWriter();

	// The game pings its bonus partner on every Android start; the process's HTTP goes through a
	// local bonus server, set before the first request fixes the proxy.
	static GameTest()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		BonusPort = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		new BonusServer(BonusPort).Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + BonusPort);
	}

	protected GameTest()
	{
		Console.SetOut(TextWriter.Synchronized(_log));
	}

	public void Dispose()
	{
		Console.SetOut(_out);
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}

	protected string Log { get { return _log.ToString(); } }

	protected void Start(RuntimePlatform platform = RuntimePlatform.Android, string scene = "game", bool flip = false)
	{
		Scene.Build(scene, platform, Data, flip);
		Player.Run(0.5f);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	protected static string Screen { get { return Commands.Show(); } }

	protected static string Panels { get { return Line("panels: "); } }

	protected static string Buttons { get { return Line("buttons: "); } }

	// The rest of the first screen line that starts (after indent) with the given text.
	protected static string Line(string start)
	{
		string line = Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(start));
		return line == null ? null : line.Substring(start.Length);
	}

	protected static BoardElementApplied El(string step)
	{
		BoardSides side = step[0] == 'r' ? BoardSides.Rear : BoardSides.Front;
		return Scene.Board.GetComponentsInChildren<BoardElementApplied>().First(e => e.side == side && e.id == int.Parse(step.Substring(1)));
	}

	protected static bool RearShown { get { return Mathf.Abs(Scene.Board.transform.eulerAngles.y - 180f) < 10f; } }

	// Drags each pipe of a solution ("f0 f1 | f2 f5 f4 r4 r1"), flipping the board to the face each run of steps is on.
	protected static void Solve(string solution)
	{
		foreach (string pipe in solution.Split('|'))
		{
			string[] steps = pipe.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0, j; i < steps.Length; i = j)
			{
				for (j = i; j < steps.Length && steps[j][0] == steps[i][0]; j++) { }
				if (RearShown != (steps[i][0] == 'r')) Do("swipe -400");
				Do("drag " + string.Join(" ", steps.Skip(i).Take(j - i)));
			}
		}
	}

	// Saved progress as earlier sessions would leave it: the game already played and the City
	// story seen, and the first levels of a pack won with the given rating.
	protected static void Played()
	{
		PlayerPrefsStorage.MarkAlreadyPlayedGame();
		PlayerPrefsStorage.MarkBeginStoryAsShown("City");
	}

	protected static void Won(string pack, int levels, Status status = Status.Perfect)
	{
		var storage = new ProgressStorageManager();
		storage.LoadProgress(pack);
		for (int i = 0; i < levels; i++) storage.SaveProgress(pack, i, new LevelAchievement(status));
		UnlockLevelUtils.UpdateCollectedStarsToUnlockLab();
	}

	protected static LevelPack Progress(string pack)
	{
		return new ProgressStorageManager().LoadProgress(pack);
	}

	public const string City1 = "f1 f2 f5 f4 r4 r3 r6 r7 r8 r5 r2 r1 | f0 f3 f6 f7 f8";
	public const string Factory35 = "r9 r10 r6 r5 r4 r0 r1 r2 r3 r7 r11 r15 r14 f14 f13 f12 | f6 f5 f1 f0 f4 f8 f9 f10 f11 f15 | f7 f3 f2";
	public const string City62 = "f4 f3 r3 r4 r9 r8 r7 r2 r1 r0 r5 r6 r11 r10 | f2 f1 f0 f5 f10 f15 f16 r16 r15 r20 r21 r22 r17 r12 r13 r18 r19 | f20 f21 f22 f17 f12 f11 f6 f7 f8 f9 | f24 f23 f18 f13 f14 f19";
	public const string City63 = "r4 r9 r8 f8 f3 f4 f9 f14 f13 | r3 r2 r7 f7 f2 f1 f0 f5 f6 f11 f10 f15 | f12 f17 f16 f21 f20 | f22 f23 f24 f19 f18 | r20 r21 r22 r23 r24 r19 r14 r13 r18 r17 r12 r11 r16 r15 r10 r5 r6 r1 r0";
}
