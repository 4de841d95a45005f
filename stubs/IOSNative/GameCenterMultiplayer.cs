// Stand-in for the iOS plug-in's Game Center peer-to-peer match. The match has one player, G:1; the
// data it sends to all comes back as an echo to its own "data_recived" listeners, standing in for
// the other player.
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
	private static GameCenterMultiplayer _instance;

	static GameCenterMultiplayer()
	{
		Player.Resetting += delegate { _instance = null; };
	}

	public static GameCenterMultiplayer instance
	{
		get { return _instance ?? (_instance = new GameCenterMultiplayer()); }
	}

	public void SendDataToAll(byte[] data, int dataMode)
	{
		Debug.Log("[GameCenter] G:1 sends " + data.Length + " bytes");
		dispatch("data_recived", new GameCenterDataPackage(data));
	}
}
