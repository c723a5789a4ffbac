/*
 * Decodes message 51_1, the wing's state: grade byte, an equipped PGoods list, star byte, then
 * grow, talent and exp as unsigned ints.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingInfoMsg_51_1 : BaseProto
	{
		public byte grade;
		public List<PCustomDataType.PGoods> wingEquips = new List<PCustomDataType.PGoods>();
		public byte star;
		public uint grow;
		public uint talent;
		public uint exp;
		
		public WingInfoMsg_51_1()
		{
		}
		
		/// <summary>
		/// 51*256 + 1 = 13057.
		/// </summary>
		public static int getCode()
		{
			return 13057;
		}

		public void read(MemoryStream msdata)
		{
			this.grade = proto_util.readUByte(msdata);
			// The equipment list sits between grade and star, so star is read from the point where
			// readLoop stops.
			PCustomDataType.PGoods.readLoop(msdata, this.wingEquips);
			this.star = proto_util.readUByte(msdata);
			this.grow = proto_util.readUInt(msdata);
			this.talent = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
		}
	}
}
