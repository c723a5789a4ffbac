/*
 * Decodes message 20-1 into a 16-bit code, a 16-bit type, a signed 32-bit pos and a list of PRank
 * entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RankInfoMsg_20_1 : BaseProto
	{
		public ushort code;
		public ushort type;
		public int pos;
		public List<PCustomDataType.PRank> info = new List<PCustomDataType.PRank>();
		
		public RankInfoMsg_20_1()
		{
		}
		
		/// <summary>
		/// 20*256 + 1 = 5121.
		/// </summary>
		public static int getCode()
		{
			return 5121;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUShort(msdata);
			// pos is signed, unlike code and type, so negative values come through as they are
			// rather than wrapping to large numbers.
			this.pos = proto_util.readInt(msdata);
			PCustomDataType.PRank.readLoop(msdata, this.info);
		}
	}
}
