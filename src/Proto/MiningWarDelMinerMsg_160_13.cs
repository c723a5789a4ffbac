/*
 * Decodes message 160/13 into del: a ushort count, then that many ulongs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarDelMinerMsg_160_13 : BaseProto
	{
		public List<ulong> del = new List<ulong>();
		
		public MiningWarDelMinerMsg_160_13()
		{
		}
		
		/// <summary>
		/// 160*256 + 13 = 40973.
		/// </summary>
		public static int getCode()
		{
			return 40973;
		}

		public void read(MemoryStream msdata)
		{
			// Entries are appended, not replaced, so reading twice into one instance accumulates
			// ids; a count of 0 leaves del as it was.
			ushort delCount = proto_util.readUShort(msdata);
			for (int i = 0; i < delCount; i++)
			{
				this.del.Add(proto_util.readULong(msdata));
			}
		}
	}
}
