/*
 * Decodes message 21-25 into cardId and progress as 32-bit values, followed by a count-prefixed
 * run of 64-bit ids.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetCardDevourMsg_21_25 : BaseProto
	{
		public uint cardId;
		public uint progress;
		public List<ulong> delList = new List<ulong>();
		
		public PetCardDevourMsg_21_25()
		{
		}
		
		/// <summary>
		/// 21*256 + 25 = 5401.
		/// </summary>
		public static int getCode()
		{
			return 5401;
		}

		public void read(MemoryStream msdata)
		{
			this.cardId = proto_util.readUInt(msdata);
			this.progress = proto_util.readUInt(msdata);
			// The count is 16-bit, so at most 65535 ids follow; each is appended with Add, so a
			// reused instance keeps ids from an earlier read.
			ushort delListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < delListCount; i++)
			{
				this.delList.Add(proto_util.readULong(msdata));
			}
		}
	}
}
