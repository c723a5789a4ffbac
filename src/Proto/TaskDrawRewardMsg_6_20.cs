/*
 * Decodes a block of PGoodsSimple entries into list, followed by a one-byte type.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TaskDrawRewardMsg_6_20 : BaseProto
	{
		public List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();
		public byte type;
		
		public TaskDrawRewardMsg_6_20()
		{
		}
		
		/// <summary>
		/// 6*256 + 20 = 1556.
		/// </summary>
		public static int getCode()
		{
			return 1556;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.list);
			// type is read last, with readUByte, after the goods block has been fully consumed.
			this.type = proto_util.readUByte(msdata);
		}
	}
}
