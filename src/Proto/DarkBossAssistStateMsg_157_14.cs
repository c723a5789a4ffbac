/*
 * Decodes dark boss assist state: a ushort count, then that many unsigned long ids.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistStateMsg_157_14 : BaseProto
	{
		public List<ulong> id = new List<ulong>();
		
		public DarkBossAssistStateMsg_157_14()
		{
		}
		
		/// <summary>
		/// 157*256 + 14 = 40206.
		/// </summary>
		public static int getCode()
		{
			return 40206;
		}

		public void read(MemoryStream msdata)
		{
			ushort idCount = proto_util.readUShort(msdata);
			// read adds to id without clearing it, so decoding twice into one instance keeps both
			// sets of ids. A count of zero adds nothing.
			for (int i = 0; i < idCount; i++)
			{
				this.id.Add(proto_util.readULong(msdata));
			}
		}
	}
}
