namespace Proto
{
	using System.IO;

	/// <summary>
	/// 请求开宝箱: the answer to claiming a path box (165_4), the box's reward id. No message class for it
	/// came with the game: the layout was chosen from what TeilTreasureModel changes on it.
	/// </summary>
	public class TeilTreasureBoxMsg_165_4 : BaseProto
	{
		public ushort code;
		public uint boxId;

		/// <summary>
		/// 165*256 + 4 = 42244.
		/// </summary>
		public static int getCode()
		{
			return 42244;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.boxId = proto_util.readUInt(msdata);
		}
	}
}
