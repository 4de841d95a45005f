/*
 * Serializes a position as two floats, x then y, which is the layout ClickManager.OnData reads
 * back.
 */
using UnityEngine;

public class ObjectCreatePackage : BasePackage {
	
	public ObjectCreatePackage(float x, float y){
		initWriter();
		
		writeFloat(x);
		writeFloat(y);
	}
	
	public override int getId() {
		return 1;
	}
	
}
