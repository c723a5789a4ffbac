namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A new red packet that can be grabbed from the main view (pushed; id 0 when none is left).
	/// </summary>
	public class RedPacketNewMsg_27_2 : BaseProto
	{
		public uint id;

		public RedPacketNewMsg_27_2()
		{
		}

		/// <summary>
		/// 27*256 + 2 = 6914.
		/// </summary>
		public static int getCode()
		{
			return 6914;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
		}
	}
}
