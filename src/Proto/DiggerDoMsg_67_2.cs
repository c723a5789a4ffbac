/*
 * Decodes a digger dig reply: a ushort result code, a looped PDiggerTreasure list, then a uint
 * goods that is read only after every list entry.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerDoMsg_67_2 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PDiggerTreasure> list = new List<PCustomDataType.PDiggerTreasure>();
		public uint goods;
		
		public DiggerDoMsg_67_2()
		{
		}
		
		/// <summary>
		/// 67*256 + 2 = 17154.
		/// </summary>
		public static int getCode()
		{
			return 17154;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PDiggerTreasure.readLoop(msdata, this.list);
			this.goods = proto_util.readUInt(msdata);
		}
	}
}
