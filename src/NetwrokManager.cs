/*
 * Sends a package's serialized bytes to every connected Game Center peer.
 */
using UnityEngine;

public class NetwrokManager {

	public static void send(BasePackage pack) {
		GameCenterMultiplayer.instance.SendDataToAll(pack.getBytes(), 0);
	}
}
