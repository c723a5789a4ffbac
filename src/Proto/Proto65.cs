/*
 * Message classes that each report a fixed code from getCode and fill their public field from a
 * MemoryStream in read. Each code is 65*256 plus the last number in the class name; for example,
 * 16657 = 65*256+17.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class KingWarEncourageInfoMsg_65_17:BaseProto
	{
		public List<PCustomDataType.PKwFinalActor> list = new List<PCustomDataType.PKwFinalActor>();
		public static int getCode()
		{
			return 16657;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKwFinalActor.readLoop(msdata,list);
		}
	}
	public class KingWarFinalTopMsg_65_20:BaseProto
	{
		public List<PCustomDataType.PKwWinner> list = new List<PCustomDataType.PKwWinner>();
		public static int getCode()
		{
			return 16660;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKwWinner.readLoop(msdata,list);
		}
	}
	public class KingWarRecordUpdateMsg_65_15:BaseProto
	{
		public List<PCustomDataType.PKwUpdate> info = new List<PCustomDataType.PKwUpdate>();
		public static int getCode()
		{
			return 16655;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKwUpdate.readLoop(msdata,info);
		}
	}
	/// <summary>
	/// Unlike the list messages, this reads one PKwWinner into the already created role object
	/// rather than through readLoop.
	/// </summary>
	public class KingWarWinnerMsg_65_21:BaseProto
	{
		public PCustomDataType.PKwWinner role = new PCustomDataType.PKwWinner();
		public static int getCode()
		{
			return 16661;
		}
		public void read(MemoryStream msdata)
		{
			role.read(msdata);
		}
	}
}
