/*
 * Decodes a reply made of an unsigned 16-bit code followed by two signed 32-bit values, day and
 * type. Both of these are read as signed ints.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetReturnLandingActivityRewardMsg_29_60 : BaseProto
	{
		public ushort code;
		public int day;
		public int type;
		
		public GiftGetReturnLandingActivityRewardMsg_29_60()
		{
		}
		
		/// <summary>
		/// 29*256 + 60 = 7484.
		/// </summary>
		public static int getCode()
		{
			return 7484;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.day = proto_util.readInt(msdata);
			this.type = proto_util.readInt(msdata);
		}
	}
}
