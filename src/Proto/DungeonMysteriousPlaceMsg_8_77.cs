/*
 * Decodes a single uint, layer, from the stream; read takes nothing else, and layer stays 0 until
 * read is called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonMysteriousPlaceMsg_8_77 : BaseProto
	{
		public uint layer;
		
		public DungeonMysteriousPlaceMsg_8_77()
		{
		}
		
		/// <summary>
		/// 8*256 + 77 = 2125.
		/// </summary>
		public static int getCode()
		{
			return 2125;
		}

		public void read(MemoryStream msdata)
		{
			this.layer = proto_util.readUInt(msdata);
		}
	}
}
