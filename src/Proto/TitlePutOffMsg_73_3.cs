namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to taking a title off (Module_73.write_73_3). No message class for it came with
	/// the game: the command was chosen from module 73's unused ids and the layout from its user,
	/// the hero's worn titles (MeVo.titleList), which lose the title taken off, after a result code.
	/// </summary>
	public class TitlePutOffMsg_73_3 : BaseProto
	{
		public ushort code;
		public uint titleId;
		
		public TitlePutOffMsg_73_3()
		{
		}
		
		/// <summary>
		/// 73*256 + 3 = 18691.
		/// </summary>
		public static int getCode()
		{
			return 18691;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.titleId = proto_util.readUInt(msdata);
		}
	}
}
