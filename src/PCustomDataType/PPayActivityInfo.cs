/*
 * Decodes and encodes one activity record field by field in a fixed order, with a nested PPayData
 * list between value and desc. PPayData's own loops read or write that list behind its own short
 * count. readLoop and writeLoop handle lists of these records the same way.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayActivityInfo : BaseProto
	{
		public uint showType;
		public uint endTime;
		public uint startTime;
		public uint id;
		public uint value;
		public List<PPayData> data = new List<PPayData>();
		public uint desc;
		public int type;
		
		public PPayActivityInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			showType = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			value = proto_util.readUInt(msdata);
			// readLoop appends to data without clearing it, so reading into an instance that
			// already holds entries keeps the old entries ahead of the new ones.
			PPayData.readLoop(msdata, data);
			desc = proto_util.readUInt(msdata);
			type = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, showType);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, value);
			PPayData.writeLoop(msdata, data);
			proto_util.writeUInt(msdata, desc);
			// The unchecked cast keeps the bits of a negative type.
			proto_util.writeUInt(msdata, (uint)type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayActivityInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayActivityInfo _v = new PPayActivityInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayActivityInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayActivityInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
