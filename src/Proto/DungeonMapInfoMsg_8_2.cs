/*
 * Decodes a message carrying one PDungeonMapInfo; read has the already-created info object consume
 * its fields from the stream.
 */
using System.IO;

namespace Proto
{
	public class DungeonMapInfoMsg_8_2 : BaseProto
	{
		public PCustomDataType.PDungeonMapInfo info = new PCustomDataType.PDungeonMapInfo();

		public DungeonMapInfoMsg_8_2()
		{

		}

		public static int getCode()
		{
			return 2050; 
		} 
		
		public void read(MemoryStream msdata)
		{
			info.read(msdata);
			
		}
	}
}
