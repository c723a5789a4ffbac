/*
 * Decodes a message whose payload is a sequence of PAllstarInfo records; read hands the stream and
 * the info list to PAllstarInfo.readLoop to fill.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class DungeonAllstarsInfoMsg_8_28 : BaseProto
	{
		public List<PCustomDataType.PAllstarInfo> info = new List<PCustomDataType.PAllstarInfo>();

		public DungeonAllstarsInfoMsg_8_28()
		{

		}

		public static int getCode()
		{
			return 2076; 
		} 
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAllstarInfo.readLoop(msdata, info);
			
		}
	}
}
