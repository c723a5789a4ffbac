/*
 * Decodes message 34817 as a uint type followed by a list of uints, read in that order from one
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BossFocusInfoMsg_136_1 : BaseProto
	{
		public uint type;
		public List<uint> list = new List<uint>();
		
		public BossFocusInfoMsg_136_1()
		{
		}
		
		/// <summary>
		/// 136*256 + 1 = 34817.
		/// </summary>
		public static int getCode()
		{
			return 34817;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
