// Replacement for the partner bonus server that AndroidBonusManager pings: answers
// GET /google_play_ads/add_bonus?uid=..&game_id=.. on 127.0.0.1, counting the bonuses given to
// each player and game. It also takes proxy-style requests (absolute URL in the request line), so
// the game reaches it with http_proxy=http://127.0.0.1:PORT and its URL unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class BonusServer
{
	private readonly TcpListener _listener;
	private readonly Dictionary<string, int> _bonuses = new Dictionary<string, int>();

	public BonusServer(int port)
	{
		_listener = new TcpListener(IPAddress.Loopback, port);
	}

	public void Start()
	{
		_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	private void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = _listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			catch (ObjectDisposedException) { return; }
			try { Handle(client); }
			catch (IOException) { }
			finally { client.Close(); }
		}
	}

	private void Handle(TcpClient client)
	{
		NetworkStream stream = client.GetStream();
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string requestLine = reader.ReadLine();
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string[] parts = (requestLine ?? "").Split(' ');
		int status;
		string body;
		if (parts.Length < 3 || parts[0] != "GET")
		{
			status = 400;
			body = "bad request";
		}
		else
		{
			Uri uri = new Uri(new Uri("http://127.0.0.1/"), parts[1]);
			body = Answer(uri, out status);
		}
		Console.WriteLine("[BonusServer] " + requestLine + " -> " + status);
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request") +
			"\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(bytes);
	}

	private string Answer(Uri uri, out int status)
	{
		if (uri.AbsolutePath != "/google_play_ads/add_bonus")
		{
			status = 404;
			return "{\"error\":\"not found\"}";
		}
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string pair in uri.Query.TrimStart('?').Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0) query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
		}
		string uid, game;
		if (!query.TryGetValue("uid", out uid) || !query.TryGetValue("game_id", out game) || uid == "" || game == "")
		{
			status = 400;
			return "{\"error\":\"uid and game_id are required\"}";
		}
		int count;
		lock (_bonuses)
		{
			_bonuses.TryGetValue(uid + "/" + game, out count);
			_bonuses[uid + "/" + game] = ++count;
		}
		status = 200;
		return "{\"uid\":\"" + uid + "\",\"game_id\":\"" + game + "\",\"bonuses\":" + count + "}";
	}
}
