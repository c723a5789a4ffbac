/*
 * Decodes count-prefixed arrays of primitives and strings from a MemoryStream, handing each
 * element read to proto_util. Every array, at every nesting level, is preceded by one unsigned
 * byte giving its length, so no array holds more than 255 entries. The two- and three-level
 * readers return jagged arrays and read each inner count just before that inner array's elements.
 * All methods advance the shared stream position, so callers must invoke them in the same order
 * the data was laid out.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Proto;

class DataRead_Ex
{	
    public static bool[] readLoopBool(System.IO.MemoryStream data)
	{
	    // A leading count of 0 yields an empty, non-null array and no element reads.
	    byte len = proto_util.readUByte(data);
		bool[] temp = new bool[len];
		for(int i=0; i<len; ++i)
		{
			temp[i] = proto_util.readBool(data);
		}
		return temp;
	}
	
    public static string[] readLoopString(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		string[] temp = new string[len];
		for(int i=0; i<len; ++i)
		{
			// How many bytes each string consumes is decided by proto_util.readString, so a
			// mismatch there shifts every later read on the stream.
			temp[i] = proto_util.readString(data);
		}
		return temp;
	}
	
    public static byte[] readLoopByte(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		byte[] temp = new byte[len];
		for(int i=0; i<len; ++i)
		{
			// Bytes are read one at a time through readUByte rather than as a block, keeping the
			// same count-then-elements layout as the other readers.
			temp[i] = proto_util.readUByte(data);
		}
		return temp;
	}
	
    public static short[] readLoopShort(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		short[] temp = new short[len];
		for(int i=0; i<len; ++i)
		{
			temp[i] = proto_util.readShort(data);
		}
		return temp;
	}
	
    public static int[] readLoopInt(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		int[] temp = new int[len];
		for(int i=0; i<len; ++i)
		{
			// Width and byte order of each int are set by proto_util.readInt, not here.
			temp[i] = proto_util.readInt(data);
		}
		return temp;
	}
	
    public static ushort[] readLoopUShort(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		ushort[] temp = new ushort[len];
		for(int i=0; i<len; ++i)
		{
			temp[i] = proto_util.readUShort(data);
		}
		return temp;
	}
	
    public static uint[] readLoopUInt(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		uint[] temp = new uint[len];
		for(int i=0; i<len; ++i)
		{
			temp[i] = proto_util.readUInt(data);
		}
		return temp;
	}
	
    public static ulong[] readLoopULong(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		ulong[] temp = new ulong[len];
		for(int i=0; i<len; ++i)
		{
			temp[i] = proto_util.readULong(data);
		}
		return temp;
	}
	
	
    /// <summary>
    /// Rows are read depth-first: the outer count comes first, then each row's own count
    /// immediately followed by that row's elements, so rows may differ in length.
    /// </summary>
    public static bool[][] readLoopBool2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		bool[][] temp = new bool[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new bool[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readBool(data);
			}
		}
		return temp;
	}
	
    public static string[][] readLoopString2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		string[][] temp = new string[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new string[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readString(data);
			}
		}
		return temp;
	}
	
    public static byte[][] readLoopByte2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		byte[][] temp = new byte[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new byte[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readUByte(data);
			}
		}
		return temp;
	}
	
    public static short[][] readLoopShort2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		short[][] temp = new short[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new short[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readShort(data);
			}
		}
		return temp;
	}
	
    public static int[][] readLoopInt2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		int[][] temp = new int[len][];
		for(int i=0; i<len; ++i)
		{
			// For example, an outer count of 2, then an inner count of 1 with one int, then an
			// inner count of 0, yields two rows: one holding that int and one empty.
			byte len2 = proto_util.readUByte(data);
			temp[i] = new int[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readInt(data);
			}
		}
		return temp;
	}
	
    public static ushort[][] readLoopUShort2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		ushort[][] temp = new ushort[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new ushort[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readUShort(data);
			}
		}
		return temp;
	}
	
    public static uint[][] readLoopUInt2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		uint[][] temp = new uint[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new uint[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readUInt(data);
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Three levels deep: one count for the outer array, one for each middle array and one for each
	/// innermost array, each read just before the data it sizes.
	/// </summary>
	public static uint[][][] readLoopUInt3(System.IO.MemoryStream data)
	{
		byte len = proto_util.readUByte(data);
		uint[][][] temp = new uint[len][][];
		for (int i = 0; i < len; ++i)
		{
			byte len1 = proto_util.readUByte(data);
			temp[i] = new uint[len1][];
			for (int j = 0; j < len1; ++j)
			{
				// len2 is read again for every j, so the innermost arrays are sized independently
				// of one another.
				byte len2 = proto_util.readUByte(data);
				temp[i][j] = new uint[len2];
				for (int k = 0; k < len2; k++)
				{
					temp[i][j][k] = proto_util.readUInt(data);
				}
			}
		}
		return temp;
	}
	
    public static ulong[][] readLoopULong2(System.IO.MemoryStream data)
	{
	    byte len = proto_util.readUByte(data);
		ulong[][] temp = new ulong[len][];
		for(int i=0; i<len; ++i)
		{
			byte len2 = proto_util.readUByte(data);
			temp[i] = new ulong[len2];
	        for(int j=0; j<len2; ++j)
			{
				temp[i][j] = proto_util.readULong(data);
			}
		}
		return temp;
	}
	
    public static ulong[][][] readLoopULong3(System.IO.MemoryStream data)
	{
		// Same layout as readLoopUInt3, but each element is read with readULong.
		byte len = proto_util.readUByte(data);
		ulong[][][] temp = new ulong[len][][];
		for (int i = 0; i < len; ++i)
		{
			byte len1 = proto_util.readUByte(data);
			temp[i] = new ulong[len1][];
			for (int j = 0; j < len1; ++j)
			{
				byte len2 = proto_util.readUByte(data);
				temp[i][j] = new ulong[len2];
				for (int k = 0; k < len2; k++)
				{
					temp[i][j][k] = proto_util.readULong(data);
				}
			}
		}
		return temp;
	}
        
}
