/*
 * Decodes message 43523 from four fields read back to back: ushort code, uint onId, uint offId and
 * a signed pos, the only field read through readInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuarderOnOffMsg_170_3 : BaseProto
	{
		public ushort code;
		public uint onId;
		public uint offId;
		public int pos;
		
		public GuarderOnOffMsg_170_3()
		{
		}
		
		/// <summary>
		/// 170*256 + 3 = 43523.
		/// </summary>
		public static int getCode()
		{
			return 43523;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.onId = proto_util.readUInt(msdata);
			this.offId = proto_util.readUInt(msdata);
			this.pos = proto_util.readInt(msdata);
		}
	}
}
