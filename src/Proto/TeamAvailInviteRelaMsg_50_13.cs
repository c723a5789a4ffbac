/*
 * Decodes a counted list of ulong ids into idList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAvailInviteRelaMsg_50_13 : BaseProto
	{
		public List<ulong> idList = new List<ulong>();
		
		public TeamAvailInviteRelaMsg_50_13()
		{
		}
		
		/// <summary>
		/// 50*256 + 13 = 12813.
		/// </summary>
		public static int getCode()
		{
			return 12813;
		}

		public void read(MemoryStream msdata)
		{
			// The count is a ushort, so at most 65535 ids can follow; a count of 0 skips the loop
			// and leaves idList unchanged.
			ushort idListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < idListCount; i++)
			{
				// Each pass appends one ulong, so for a count of 3, three 64-bit ids are read and
				// added in stream order.
				this.idList.Add(proto_util.readULong(msdata));
			}
		}
	}
}
