/*
 * Decodes message 34052 as two uints, opType and then bossId, read one after the other from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleFocusMsg_133_4 : BaseProto
	{
		public uint opType;
		public uint bossId;
		
		public AdamTempleFocusMsg_133_4()
		{
		}
		
		/// <summary>
		/// 133*256 + 4 = 34052.
		/// </summary>
		public static int getCode()
		{
			return 34052;
		}

		public void read(MemoryStream msdata)
		{
			this.opType = proto_util.readUInt(msdata);
			this.bossId = proto_util.readUInt(msdata);
		}
	}
}
