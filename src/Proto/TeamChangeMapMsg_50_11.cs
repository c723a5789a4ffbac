/*
 * Holds the fields of message 12811 and fills them from a stream in one pass: a ushort code, a
 * uint mapId, then ushort minLvl and maxLvl.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamChangeMapMsg_50_11 : BaseProto
	{
		public ushort code;
		public uint mapId;
		public ushort minLvl;
		public ushort maxLvl;
		
		public TeamChangeMapMsg_50_11()
		{
		}
		
		/// <summary>
		/// 50*256 + 11 = 12811.
		/// </summary>
		public static int getCode()
		{
			return 12811;
		}

		public void read(MemoryStream msdata)
		{
			// Each read moves the stream forward, so the order of these four reads is the wire
			// layout; swapping two would misread every later field.
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
			this.minLvl = proto_util.readUShort(msdata);
			this.maxLvl = proto_util.readUShort(msdata);
		}
	}
}
