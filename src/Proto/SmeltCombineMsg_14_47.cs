/*
 * Decodes a ushort code followed by a block of PPolish entries, which is handed to
 * PPolish.readLoop together with polishList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltCombineMsg_14_47 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PPolish> polishList = new List<PCustomDataType.PPolish>();
		
		public SmeltCombineMsg_14_47()
		{
		}
		
		/// <summary>
		/// 14*256 + 47 = 3631.
		/// </summary>
		public static int getCode()
		{
			return 3631;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Has to run after the code read, because the entries start where the ushort ends.
			PCustomDataType.PPolish.readLoop(msdata, this.polishList);
		}
	}
}
