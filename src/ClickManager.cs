/*
 * On a left click, places a green sphere at the clicked world point and sends its x and y to all
 * peers as two floats. Incoming packets are decoded in that same x-then-y order, and each one
 * places a red sphere.
 */
using UnityEngine;
 
 public class ClickManager : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		GameCenterMultiplayer.instance.addEventListener("data_recived", OnData);
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(0) ) {
			Vector3 worldPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Fixing z at 1 puts every local and remote sphere on the same depth.
			worldPos.z = 1;
			PTPGameController.instance.createGreenSphere(worldPos);
			
			ObjectCreatePackage pack = new ObjectCreatePackage(worldPos.x, worldPos.y);
			pack.send();
		} 
	}
	
	void OnData(CEvent e) {
		
		GameCenterDataPackage pack = e.data as GameCenterDataPackage;
		ByteByffer buffer =  new ByteByffer(pack.buffer);
		
		Vector3 worldPos = new Vector3(0,0,1);
		worldPos.x = buffer.readFloat();
		worldPos.y = buffer.readFloat();
		
		PTPGameController.instance.createRedSphere(worldPos);
		
	}
}
