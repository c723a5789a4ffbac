/*
 * Decodes a campfire roll reply: a ushort result code, then a looped list of unsigned bytes that
 * readLoopUByte fills into rollNum.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireRollMsg_142_8 : BaseProto
	{
		public ushort code;
		public List<byte> rollNum = new List<byte>();
		
		public CampfireRollMsg_142_8()
		{
		}
		
		/// <summary>
		/// 142*256 + 8 = 36360.
		/// </summary>
		public static int getCode()
		{
			return 36360;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata, this.rollNum);
		}
	}
}
