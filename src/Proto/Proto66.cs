/*
 * Mount message classes where getCode gives 66*256 plus the class name's last number (16905 =
 * 66*256+9), and read passes the stream and list to the entry type's readLoop.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class MountEvolveAddRateMsg_66_9:BaseProto
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode()
		{
			return 16905;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata,list);
		}
	}
	public class MountInfoMsg_66_1:BaseProto
	{
		public List<PCustomDataType.PMount> list = new List<PCustomDataType.PMount>();
		public static int getCode()
		{
			return 16897;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMount.readLoop(msdata,list);
		}
	}
}
