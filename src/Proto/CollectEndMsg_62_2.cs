/*
 * Decodes the end of a collect action: id and result code, a looped goods list, then elemId and
 * type. These last two land correctly only after every goods entry has been read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CollectEndMsg_62_2 : BaseProto
	{
		public uint id;
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();
		public uint elemId;
		public byte type;
		
		public CollectEndMsg_62_2()
		{
		}
		
		/// <summary>
		/// 62*256 + 2 = 15874.
		/// </summary>
		public static int getCode()
		{
			return 15874;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
			this.elemId = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
