/*
 * Decodes message 7535 as seven fixed fields: a byte isOpen, a uint taskId, two ushort counters
 * (nowCount and maxCount), a byte status, and two uint times (endTime and nextTime).
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftStrangeTheftMsg_29_111 : BaseProto
	{
		public byte isOpen;
		public uint taskId;
		public ushort nowCount;
		public ushort maxCount;
		public byte status;
		public uint endTime;
		public uint nextTime;
		
		public GiftStrangeTheftMsg_29_111()
		{
		}
		
		/// <summary>
		/// 29*256 + 111 = 7535.
		/// </summary>
		public static int getCode()
		{
			return 7535;
		}

		/// <summary>
		/// The field widths vary, so each reader must match its field's type, or every later value
		/// shifts.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.isOpen = proto_util.readUByte(msdata);
			this.taskId = proto_util.readUInt(msdata);
			this.nowCount = proto_util.readUShort(msdata);
			this.maxCount = proto_util.readUShort(msdata);
			this.status = proto_util.readUByte(msdata);
			this.endTime = proto_util.readUInt(msdata);
			this.nextTime = proto_util.readUInt(msdata);
		}
	}
}
