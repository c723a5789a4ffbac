/*
 * Decodes a uint expire followed by a run of PActBlood entries into list. The list is allocated at
 * construction, so it is empty rather than null before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActBloodInfoMsg_29_131 : BaseProto
	{
		public uint expire;
		public List<PCustomDataType.PActBlood> list = new List<PCustomDataType.PActBlood>();
		
		public GiftActBloodInfoMsg_29_131()
		{
		}
		
		/// <summary>
		/// 29*256 + 131 = 7555.
		/// </summary>
		public static int getCode()
		{
			return 7555;
		}

		public void read(MemoryStream msdata)
		{
			this.expire = proto_util.readUInt(msdata);
			PCustomDataType.PActBlood.readLoop(msdata, this.list);
		}
	}
}
