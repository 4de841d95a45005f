// Stand-in for the iOS plug-in's Game Center peer-to-peer match. The peers are the endpoints in
// this process: data sent to all reaches every other endpoint's "data_recived" listeners, and with
// no other endpoint it comes back to the sender's own, as from a peer on this machine.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterDataPackage
{
	public byte[] buffer;

	public GameCenterDataPackage(byte[] buffer)
	{
		this.buffer = buffer;
	}
}

public class GameCenterMultiplayer : EventDispatcherBase
{
	private static readonly List<GameCenterMultiplayer> _peers = new List<GameCenterMultiplayer>();
	private static GameCenterMultiplayer _instance;
	public readonly string playerId;

	static GameCenterMultiplayer()
	{
		Player.Resetting += delegate { _peers.Clear(); _instance = null; };
	}

	public GameCenterMultiplayer()
	{
		playerId = "G:" + (_peers.Count + 1);
		_peers.Add(this);
	}

	public static GameCenterMultiplayer instance
	{
		get { return _instance ?? (_instance = new GameCenterMultiplayer()); }
	}

	public void SendDataToAll(byte[] data, int dataMode)
	{
		Debug.Log("[GameCenter] " + playerId + " sends " + data.Length + " bytes");
		List<GameCenterMultiplayer> to = _peers.FindAll(p => p != this);
		if (to.Count == 0) to.Add(this);
		foreach (GameCenterMultiplayer p in to) p.dispatch("data_recived", new GameCenterDataPackage(data));
	}
}
