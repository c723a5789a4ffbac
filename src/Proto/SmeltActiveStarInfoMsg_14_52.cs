/*
 * Decodes two uints from the stream, id first and then selectList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltActiveStarInfoMsg_14_52 : BaseProto
	{
		public uint id;
		public uint selectList;
		
		public SmeltActiveStarInfoMsg_14_52()
		{
		}
		
		/// <summary>
		/// 14*256 + 52 = 3636.
		/// </summary>
		public static int getCode()
		{
			return 3636;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUInt(msdata);
			// Despite its name, selectList holds one uint rather than a list, and it is read after
			// id.
			this.selectList = proto_util.readUInt(msdata);
		}
	}
}
