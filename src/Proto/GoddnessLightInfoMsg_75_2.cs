/*
 * Decodes message 19202: a uint awardExp, two bytes blessState and coupleAddition, then a uint
 * restTime and a byte type.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoddnessLightInfoMsg_75_2 : BaseProto
	{
		public uint awardExp;
		public byte blessState;
		public byte coupleAddition;
		public uint restTime;
		public byte type;
		
		public GoddnessLightInfoMsg_75_2()
		{
		}
		
		/// <summary>
		/// 75*256 + 2 = 19202.
		/// </summary>
		public static int getCode()
		{
			return 19202;
		}

		public void read(MemoryStream msdata)
		{
			this.awardExp = proto_util.readUInt(msdata);
			this.blessState = proto_util.readUByte(msdata);
			this.coupleAddition = proto_util.readUByte(msdata);
			// These last two reads match the whole body of message 19201, restTime then type, read
			// with the same widths.
			this.restTime = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
