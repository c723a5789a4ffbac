/*
 * Decodes message 19201: a uint restTime followed by a byte type. Message 19202 ends with the same
 * two fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoddnessLightActivityStateMsg_75_1 : BaseProto
	{
		public uint restTime;
		public byte type;
		
		public GoddnessLightActivityStateMsg_75_1()
		{
		}
		
		/// <summary>
		/// 75*256 + 1 = 19201.
		/// </summary>
		public static int getCode()
		{
			return 19201;
		}

		public void read(MemoryStream msdata)
		{
			this.restTime = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
