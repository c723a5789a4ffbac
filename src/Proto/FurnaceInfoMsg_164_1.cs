/*
 * Decodes a ushort level followed by a uint exp. The two widths differ, so the read order is
 * binding: a swap would misalign both values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FurnaceInfoMsg_164_1 : BaseProto
	{
		public ushort level;
		public uint exp;
		
		public FurnaceInfoMsg_164_1()
		{
		}
		
		/// <summary>
		/// 164*256 + 1 = 41985.
		/// </summary>
		public static int getCode()
		{
			return 41985;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
		}
	}
}
