/*
 * Serializes one wing: an unsigned wing id followed by its equipment as a nested PGoods list,
 * whose own loop methods frame the count. readLoop and writeLoop handle lists of wings with a
 * short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWingInfo : BaseProto
	{
		public uint wingId;
		public List<PGoods> wingEquips = new List<PGoods>();
		
		public PWingInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			wingId = proto_util.readUInt(msdata);
			// Equipment is appended to wingEquips, which starts empty in a new instance.
			PGoods.readLoop(msdata, wingEquips);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, wingId);
			PGoods.writeLoop(msdata, wingEquips);
		}
		
		public static void readLoop( MemoryStream msdata, List<PWingInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWingInfo _v = new PWingInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWingInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWingInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
