/*
 * Decodes message 34819 as a list of uints followed by one byte. The byte is read only after the
 * list reader has finished.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BossNoticeMsg_136_3 : BaseProto
	{
		public List<uint> list = new List<uint>();
		public byte type;
		
		public BossNoticeMsg_136_3()
		{
		}
		
		/// <summary>
		/// 136*256 + 3 = 34819.
		/// </summary>
		public static int getCode()
		{
			return 34819;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
