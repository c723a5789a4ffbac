/*
 * Decodes message 4/64 as a uint id followed by a byte state, so state is limited to values 0
 * through 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MapNpcUpdateMsg_4_64 : BaseProto
	{
		public uint id;
		public byte state;
		
		public MapNpcUpdateMsg_4_64()
		{
		}
		
		/// <summary>
		/// 4*256 + 64 = 1088.
		/// </summary>
		public static int getCode()
		{
			return 1088;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.state = proto_util.readUByte(msdata);
		}
	}
}
