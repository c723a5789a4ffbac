/*
 * Decodes message 32772 as a single list of bytes, read by readLoopUByte into the list field
 * created with the instance.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BabelTowerSelectHistoryMsg_128_4 : BaseProto
	{
		public List<byte> list = new List<byte>();
		
		public BabelTowerSelectHistoryMsg_128_4()
		{
		}
		
		/// <summary>
		/// 128*256 + 4 = 32772.
		/// </summary>
		public static int getCode()
		{
			return 32772;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, this.list);
		}
	}
}
