namespace Proto
{
	using System.IO;

	/// <summary>
	/// 请求填充卡片: the answer to opening the treasure event for the whole server (165_2). No message class
	/// for it came with the game: the layout was chosen from what TeilTreasureModel changes on it.
	/// </summary>
	public class TeilTreasureOpenMsg_165_2 : BaseProto
	{
		public ushort code;

		/// <summary>
		/// 165*256 + 2 = 42242.
		/// </summary>
		public static int getCode()
		{
			return 42242;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
