/*
 * Serializes one entry of a recharge gift day: state, index and value as unsigned values, followed
 * by a PKeyValue reward list, in the same order for read and write. It is the element type of
 * PRechargeGiftDay's list.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRechargeGiftIndex : BaseProto
	{
		public uint state;
		public uint index;
		public uint value;
		public List<PKeyValue> reward = new List<PKeyValue>();
		
		public PRechargeGiftIndex()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUInt(msdata);
			index = proto_util.readUInt(msdata);
			value = proto_util.readUInt(msdata);
			// The reward list is read last and appended to, so reusing an instance keeps earlier
			// rewards.
			PKeyValue.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, index);
			proto_util.writeUInt(msdata, value);
			PKeyValue.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRechargeGiftIndex> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRechargeGiftIndex _v = new PRechargeGiftIndex();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRechargeGiftIndex> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRechargeGiftIndex _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
