/*
 * Decodes digger box open counts: an unsigned byte doubleLimitTimes first, then the ushort times,
 * read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerOpenBoxTimesMsg_67_5 : BaseProto
	{
		public byte doubleLimitTimes;
		public ushort times;
		
		public DiggerOpenBoxTimesMsg_67_5()
		{
		}
		
		/// <summary>
		/// 67*256 + 5 = 17157.
		/// </summary>
		public static int getCode()
		{
			return 17157;
		}

		public void read(MemoryStream msdata)
		{
			this.doubleLimitTimes = proto_util.readUByte(msdata);
			this.times = proto_util.readUShort(msdata);
		}
	}
}
