namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of sending a red packet (27-3).
	/// </summary>
	public class RedPacketDeliverMsg_27_3 : BaseProto
	{
		public ushort code;
		public uint id;

		public RedPacketDeliverMsg_27_3()
		{
		}

		/// <summary>
		/// 27*256 + 3 = 6915.
		/// </summary>
		public static int getCode()
		{
			return 6915;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
