/*
 * Decodes a nested PFlowerRole sender first, through its own read, then a signed int type, uint
 * times, uint presentTime and a signed int code. sender is created with the message so it can be
 * filled in place.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerReadMsg_52_6 : BaseProto
	{
		public PCustomDataType.PFlowerRole sender = new PCustomDataType.PFlowerRole();
		public int type;
		public uint times;
		public uint presentTime;
		public int code;
		
		public FlowerReadMsg_52_6()
		{
		}
		
		/// <summary>
		/// 52*256 + 6 = 13318.
		/// </summary>
		public static int getCode()
		{
			return 13318;
		}

		public void read(MemoryStream msdata)
		{
			this.sender.read(msdata);
			this.type = proto_util.readInt(msdata);
			this.times = proto_util.readUInt(msdata);
			this.presentTime = proto_util.readUInt(msdata);
			this.code = proto_util.readInt(msdata);
		}
	}
}
