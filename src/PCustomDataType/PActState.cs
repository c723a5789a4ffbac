/*
 * Pairs an actId with a state, both uint, written and read in that order. readLoop and writeLoop
 * move whole lists behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActState : BaseProto
	{
		public uint actId;
		public uint state;
		
		public PActState()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			actId = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, actId);
			proto_util.writeUInt(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActState> p )
		{
			// Appends to p rather than replacing it, so a caller who wants a fresh list must clear
			// it first.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActState _v = new PActState();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActState> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActState _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
