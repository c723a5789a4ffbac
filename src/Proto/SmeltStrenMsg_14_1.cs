/*
 * Decodes five fields in sequence: code, result, pos, star and strenBless.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltStrenMsg_14_1 : BaseProto
	{
		public ushort code;
		public uint result;
		public byte pos;
		public ushort star;
		public uint strenBless;
		
		public SmeltStrenMsg_14_1()
		{
		}
		
		/// <summary>
		/// 14*256 + 1 = 3585.
		/// </summary>
		public static int getCode()
		{
			return 3585;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.result = proto_util.readUInt(msdata);
			// pos is a single byte read with readUByte, unlike the uint pos in
			// SmeltRefineMsg_14_3; if the width changes, star and strenBless are misread.
			this.pos = proto_util.readUByte(msdata);
			this.star = proto_util.readUShort(msdata);
			this.strenBless = proto_util.readUInt(msdata);
		}
	}
}
