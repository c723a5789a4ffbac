namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to wearing a title (Module_73.write_73_2). No message class for it came with the
	/// game: the command was chosen from module 73's unused ids and the layout from its user, the
	/// hero's worn titles (MeVo.titleList), which take the title now worn, after a result code.
	/// </summary>
	public class TitlePutOnMsg_73_2 : BaseProto
	{
		public ushort code;
		public uint titleId;
		
		public TitlePutOnMsg_73_2()
		{
		}
		
		/// <summary>
		/// 73*256 + 2 = 18690.
		/// </summary>
		public static int getCode()
		{
			return 18690;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.titleId = proto_util.readUInt(msdata);
		}
	}
}
