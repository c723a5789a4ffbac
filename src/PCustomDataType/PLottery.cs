/*
 * Holds a lottery's timing, type and id, two PKeyValue reward lists and a single PKeyValue cost.
 * read takes the scalars, then drawReward, then finalReward, then cost, and write mirrors that
 * order. cost has no count in front of it and is read in place.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLottery : BaseProto
	{
		public int expire;
		public int type;
		public uint id;
		public List<PKeyValue> drawReward = new List<PKeyValue>();
		public List<PKeyValue> finalReward = new List<PKeyValue>();
		/// <summary>
		/// Created up front because read calls cost.read directly and never allocates it. If this
		/// were set to null, both read and write would throw a NullReferenceException.
		/// </summary>
		public PKeyValue cost = new PKeyValue();
		
		public PLottery()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			expire = proto_util.readInt(msdata);
			type = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, drawReward);
			PKeyValue.readLoop(msdata, finalReward);
			cost.read(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, (uint)expire);
			proto_util.writeUInt(msdata, (uint)type);
			proto_util.writeUInt(msdata, id);
			PKeyValue.writeLoop(msdata, drawReward);
			PKeyValue.writeLoop(msdata, finalReward);
			cost.write(msdata);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLottery> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLottery _v = new PLottery();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLottery> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLottery _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
