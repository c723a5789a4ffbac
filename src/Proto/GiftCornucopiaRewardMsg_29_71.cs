/*
 * Decodes a reply of three values read in order: the 16-bit code, then the unsigned 32-bit id and
 * index. Each call moves the stream past the value it consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftCornucopiaRewardMsg_29_71 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint index;
		
		public GiftCornucopiaRewardMsg_29_71()
		{
		}
		
		/// <summary>
		/// 29*256 + 71 = 7495.
		/// </summary>
		public static int getCode()
		{
			return 7495;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.index = proto_util.readUInt(msdata);
		}
	}
}
