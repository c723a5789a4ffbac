namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The held titles (Module_73.write_73_1). No message class for it came with the game: the
	/// command was chosen from module 73's unused ids and the layout from its users, RoleMode's
	/// titleList (the held title ids) and titleTimeInfo (a timed title's id and its seconds left).
	/// </summary>
	public class TitleListMsg_73_1 : BaseProto
	{
		public List<uint> titleList = new List<uint>();
		public List<PCustomDataType.PKeyValue> timeInfo = new List<PCustomDataType.PKeyValue>();
		
		public TitleListMsg_73_1()
		{
		}
		
		/// <summary>
		/// 73*256 + 1 = 18689.
		/// </summary>
		public static int getCode()
		{
			return 18689;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.titleList);
			PCustomDataType.PKeyValue.readLoop(msdata, this.timeInfo);
		}
	}
}
