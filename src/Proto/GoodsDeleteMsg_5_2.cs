/*
 * Decodes message 1282: a byte repos followed by a list of uint values stored in id, which is a
 * list even though its name is singular.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsDeleteMsg_5_2 : BaseProto
	{
		public byte repos;
		public List<uint> id = new List<uint>();
		
		public GoodsDeleteMsg_5_2()
		{
		}
		
		/// <summary>
		/// 5*256 + 2 = 1282.
		/// </summary>
		public static int getCode()
		{
			return 1282;
		}

		public void read(MemoryStream msdata)
		{
			this.repos = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, this.id);
		}
	}
}
