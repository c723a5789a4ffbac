/*
 * Decodes message 1313: a ushort code followed by a list of byte values in setList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsBuyEquipSetMsg_5_33 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// Created with the object, so readLoopUByte has a list to fill.
		/// </summary>
		public List<byte> setList = new List<byte>();
		
		public GoodsBuyEquipSetMsg_5_33()
		{
		}
		
		/// <summary>
		/// 5*256 + 33 = 1313.
		/// </summary>
		public static int getCode()
		{
			return 1313;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata, this.setList);
		}
	}
}
