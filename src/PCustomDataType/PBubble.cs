/*
 * Describes a bubble by an id, a disappear time, start and end coordinates, speed, start time,
 * type and a list of goods. Fields are serialised in declaration order, with the goods list framed
 * by PGoodsSimple in the middle. read takes values purely by position, so it must mirror write
 * exactly.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBubble : BaseProto
	{
		public ushort bubbleId;
		public uint disappearTime;
		public uint fromX;
		public uint fromY;
		public List<PGoodsSimple> goodsList = new List<PGoodsSimple>();
		public uint speed;
		public uint startTime;
		public uint toX;
		public uint toY;
		public uint type;
		
		public PBubble()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			bubbleId = proto_util.readUShort(msdata);
			disappearTime = proto_util.readUInt(msdata);
			fromX = proto_util.readUInt(msdata);
			fromY = proto_util.readUInt(msdata);
			// The goods block sits between fromY and speed, so PGoodsSimple must consume its count
			// and records before speed is read. goodsList is appended to, not cleared.
			PGoodsSimple.readLoop(msdata, goodsList);
			speed = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
			toX = proto_util.readUInt(msdata);
			toY = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, bubbleId);
			proto_util.writeUInt(msdata, disappearTime);
			proto_util.writeUInt(msdata, fromX);
			proto_util.writeUInt(msdata, fromY);
			PGoodsSimple.writeLoop(msdata, goodsList);
			proto_util.writeUInt(msdata, speed);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, toX);
			proto_util.writeUInt(msdata, toY);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBubble> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBubble _v = new PBubble();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBubble> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBubble _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
