/*
 * Decodes reply 23811. state is read as a signed int through readInt, so negative values are kept.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelStateMsg_93_3 : BaseProto
	{
		public int state;
		
		public MultiDuelStateMsg_93_3()
		{
		}
		
		/// <summary>
		/// 93*256 + 3 = 23811.
		/// </summary>
		public static int getCode()
		{
			return 23811;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readInt(msdata);
		}
	}
}
