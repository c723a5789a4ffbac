/*
 * Holds one day's entry of a login activity: a day number, its PGoodsSimple rewards and a state
 * value. Both read and write take day first, then the framed reward list, then state.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLoginActivityState : BaseProto
	{
		public int day;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		public uint state;
		
		public PLoginActivityState()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			day = proto_util.readInt(msdata);
			PGoodsSimple.readLoop(msdata, reward);
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// day is signed and goes out through writeUInt. The cast keeps the bits, so day 3 is
			// written as 3 and -1 becomes 4294967295. read restores it with readInt.
			proto_util.writeUInt(msdata, (uint)day);
			PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLoginActivityState> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLoginActivityState _v = new PLoginActivityState();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLoginActivityState> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLoginActivityState _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
