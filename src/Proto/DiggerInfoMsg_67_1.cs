/*
 * Decodes the message whose code 17153 equals 67*256+1, matching the class name, into PDiggerPos
 * entries.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class DiggerInfoMsg_67_1:BaseProto
	{
		public List<PCustomDataType.PDiggerPos> list = new List<PCustomDataType.PDiggerPos>();
		public static int getCode()
		{
			return 17153;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDiggerPos.readLoop(msdata,list);
		}
	}
}
