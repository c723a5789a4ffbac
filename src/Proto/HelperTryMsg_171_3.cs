/*
 * Decodes message 43779, whose only field, lastTime, is read with readUInt rather than the
 * readULong used in message 43778.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperTryMsg_171_3 : BaseProto
	{
		public uint lastTime;
		
		public HelperTryMsg_171_3()
		{
		}
		
		/// <summary>
		/// 171*256 + 3 = 43779.
		/// </summary>
		public static int getCode()
		{
			return 43779;
		}

		public void read(MemoryStream msdata)
		{
			this.lastTime = proto_util.readUInt(msdata);
		}
	}
}
