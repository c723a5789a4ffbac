/*
 * Decodes a single uint, lvl; read takes only that field, so lvl stays 0 on a fresh instance until
 * read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulLvlInfoMsg_148_2 : BaseProto
	{
		public uint lvl;
		
		public ElemSoulLvlInfoMsg_148_2()
		{
		}
		
		/// <summary>
		/// 148*256 + 2 = 37890.
		/// </summary>
		public static int getCode()
		{
			return 37890;
		}

		public void read(MemoryStream msdata)
		{
			this.lvl = proto_util.readUInt(msdata);
		}
	}
}
