namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of grabbing a red packet (27-1): the money got.
	/// </summary>
	public class RedPacketTakeMsg_27_1 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint money;
		public uint moneyType;

		public RedPacketTakeMsg_27_1()
		{
		}

		/// <summary>
		/// 27*256 + 1 = 6913.
		/// </summary>
		public static int getCode()
		{
			return 6913;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.money = proto_util.readUInt(msdata);
			this.moneyType = proto_util.readUInt(msdata);
		}
	}
}
