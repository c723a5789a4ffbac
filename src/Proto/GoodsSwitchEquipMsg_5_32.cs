/*
 * Decodes message 1312: read takes a ushort code followed by a one-byte set, so the byte is read
 * only after the code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsSwitchEquipMsg_5_32 : BaseProto
	{
		public ushort code;
		public byte set;
		
		public GoodsSwitchEquipMsg_5_32()
		{
		}
		
		/// <summary>
		/// 5*256 + 32 = 1312.
		/// </summary>
		public static int getCode()
		{
			return 1312;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.set = proto_util.readUByte(msdata);
		}
	}
}
