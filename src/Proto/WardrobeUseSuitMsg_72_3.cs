namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to wearing a saved suit (Module_72.write_72_3). No message class for it came with
	/// the game: the command was chosen from module 72's unused ids and the layout from its user,
	/// ClosetMode.UpdateCurSuit, which takes the suit now worn, after a result code.
	/// </summary>
	public class WardrobeUseSuitMsg_72_3 : BaseProto
	{
		public ushort code;
		public byte suitId;
		
		public WardrobeUseSuitMsg_72_3()
		{
		}
		
		/// <summary>
		/// 72*256 + 3 = 18435.
		/// </summary>
		public static int getCode()
		{
			return 18435;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.suitId = proto_util.readUByte(msdata);
		}
	}
}
