/*
 * Decodes a run of PDungeonDailyInfo entries first, then a ushort remain and a uint type. Because
 * the list comes first, the two scalars sit at an offset that depends on how many bytes the list
 * took.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonInfoDailyMsg_8_51 : BaseProto
	{
		public List<PCustomDataType.PDungeonDailyInfo> list = new List<PCustomDataType.PDungeonDailyInfo>();
		public ushort remain;
		public uint type;
		
		public DungeonInfoDailyMsg_8_51()
		{
		}
		
		/// <summary>
		/// 8*256 + 51 = 2099.
		/// </summary>
		public static int getCode()
		{
			return 2099;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDungeonDailyInfo.readLoop(msdata, this.list);
			this.remain = proto_util.readUShort(msdata);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
