/*
 * Decodes message 35842: read takes a one-byte state, a uint id and the isBoss flag through
 * readBool, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InvasionNpcUpdateMsg_140_2 : BaseProto
	{
		public byte state;
		public uint id;
		public bool isBoss;
		
		public InvasionNpcUpdateMsg_140_2()
		{
		}
		
		/// <summary>
		/// 140*256 + 2 = 35842.
		/// </summary>
		public static int getCode()
		{
			return 35842;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
			this.id = proto_util.readUInt(msdata);
			this.isBoss = proto_util.readBool(msdata);
		}
	}
}
