/*
 * Scene controller of the peer-to-peer click demo: places a green sphere where this player
 * clicked and a red one where a peer did.
 */
using UnityEngine;

public class PTPGameController : MonoBehaviour {

	public static PTPGameController instance;

	void Awake () {
		instance = this;
	}

	public void createGreenSphere (Vector3 pos) {
		createSphere("GreenSphere", pos);
	}

	public void createRedSphere (Vector3 pos) {
		createSphere("RedSphere", pos);
	}

	private void createSphere (string sphereName, Vector3 pos) {
		GameObject sphere = new GameObject(sphereName);
		sphere.transform.position = pos;
		Debug.Log(sphereName + " created at " + pos);
	}
}
