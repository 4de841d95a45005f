/*
 * Base for network packages: subclasses write fields into an in-memory stream, and getBytes
 * returns everything written so far. initWriter must run before any write call, or the writer is
 * still null and the write throws NullReferenceException.
 */
using UnityEngine;
using System.IO;

public abstract class BasePackage {
	
	protected MemoryStream buffer = new MemoryStream();
	protected BinaryWriter writer;
	
	public abstract int getId();
	
	public  void initWriter(){
		writer = new BinaryWriter(buffer);
	}
	
	public byte[] getBytes() {
		return buffer.ToArray();
	}
	
	public void send() {
		NetwrokManager.send(this);
	}
	
	public void writeInt(int val) {
		writer.Write(val);
	}
	
	public void writeString(string val) {
	}
	
	public void writeFloat(float val) {
		writer.Write(val);
	}
	
}
