namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The red packet pools (the answer to request 27-0, also pushed when they change): grabs left today, the world pool and the family pool.
	/// </summary>
	public class RedPacketPoolMsg_27_0 : BaseProto
	{
		public uint remainTimes;
		public List<PCustomDataType.PRedPacketSimple> worldList = new List<PCustomDataType.PRedPacketSimple>();
		public List<PCustomDataType.PRedPacketSimple> familyList = new List<PCustomDataType.PRedPacketSimple>();

		public RedPacketPoolMsg_27_0()
		{
		}

		/// <summary>
		/// 27*256 + 0 = 6912.
		/// </summary>
		public static int getCode()
		{
			return 6912;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUInt(msdata);
			PCustomDataType.PRedPacketSimple.readLoop(msdata, this.worldList);
			PCustomDataType.PRedPacketSimple.readLoop(msdata, this.familyList);
		}
	}
}
