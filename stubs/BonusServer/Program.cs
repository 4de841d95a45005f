// Command-line start of the bonus server replacement: dotnet run --project stubs -- [PORT]
using System;
using System.Threading;

public static class BonusServerProgram
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		new BonusServer(port).Start();
		Console.WriteLine("Bonus server on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
		Thread.Sleep(Timeout.Infinite);
	}
}
