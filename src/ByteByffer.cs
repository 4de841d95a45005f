 
 	/// <summary>
 	/// Reads 4-byte ints and floats in sequence from a byte array. The public pointer moves forward
 	/// 4 bytes per read, so fields must be read in the order they were written.
 	/// </summary>
 	public class ByteByffer {
		
		private byte[] buffer;
		public int pointer=0;
		
		public ByteByffer(byte[] buf){
			buffer = buf;
		}
		public int readInt(){
			int result = System.BitConverter.ToInt32(buffer, pointer);
			
			pointer +=4;
			return result;
		}
		public float readFloat(){
			float result = System.BitConverter.ToSingle(buffer, pointer);
			
			pointer +=4;
			return result;
		}
	}
