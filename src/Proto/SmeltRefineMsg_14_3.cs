/*
 * Decodes three fields in order: a ushort code, a ushort star and a uint pos.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltRefineMsg_14_3 : BaseProto
	{
		public ushort code;
		public ushort star;
		public uint pos;
		
		public SmeltRefineMsg_14_3()
		{
		}
		
		/// <summary>
		/// 14*256 + 3 = 3587.
		/// </summary>
		public static int getCode()
		{
			return 3587;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// star is read as a ushort, so it takes the same reader as code and not the uint
			// reader used for pos.
			this.star = proto_util.readUShort(msdata);
			this.pos = proto_util.readUInt(msdata);
		}
	}
}
