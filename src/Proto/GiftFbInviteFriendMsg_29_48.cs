/*
 * Decodes a reply made of a 16-bit code and a list of strings preceded by an explicit count.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftFbInviteFriendMsg_29_48 : BaseProto
	{
		public ushort code;
		public List<string> fbUidList = new List<string>();
		
		public GiftFbInviteFriendMsg_29_48()
		{
		}
		
		/// <summary>
		/// 29*256 + 48 = 7472.
		/// </summary>
		public static int getCode()
		{
			return 7472;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// The count is an unsigned 16-bit value, so at most 65535 strings follow. A count of
			// zero adds nothing, and strings are appended without clearing the list first.
			ushort fbUidListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < fbUidListCount; i++)
			{
				this.fbUidList.Add(proto_util.readString(msdata));
			}
		}
	}
}
