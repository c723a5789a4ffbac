/*
 * Fills lvl through readLoopUByte, then reads a uint exp and a byte vip. Both scalars come after
 * the list, so they depend on the loop consuming exactly its own bytes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class VipInfoMsg_32_1 : BaseProto
	{
		public List<byte> lvl = new List<byte>();
		public uint exp;
		public byte vip;
		
		public VipInfoMsg_32_1()
		{
		}
		
		/// <summary>
		/// 32*256 + 1 = 8193.
		/// </summary>
		public static int getCode()
		{
			return 8193;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, this.lvl);
			this.exp = proto_util.readUInt(msdata);
			this.vip = proto_util.readUByte(msdata);
		}
	}
}
