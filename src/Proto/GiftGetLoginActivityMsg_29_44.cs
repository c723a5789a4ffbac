/*
 * Decodes a reply of four values read in order: a 16-bit code, an unsigned 32-bit id, a signed
 * 32-bit day and an unsigned 32-bit restTime. Only day is signed, so it alone can hold a negative
 * value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetLoginActivityMsg_29_44 : BaseProto
	{
		public ushort code;
		public uint id;
		public int day;
		public uint restTime;
		
		public GiftGetLoginActivityMsg_29_44()
		{
		}
		
		/// <summary>
		/// 29*256 + 44 = 7468.
		/// </summary>
		public static int getCode()
		{
			return 7468;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.day = proto_util.readInt(msdata);
			this.restTime = proto_util.readUInt(msdata);
		}
	}
}
