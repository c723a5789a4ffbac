/*
 * Reads a ushort code and a uint expAddRate, then passes the stream to info.read. The nested team
 * data therefore begins right after those two fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamViewInfoMsg_50_16 : BaseProto
	{
		public ushort code;
		public uint expAddRate;
		public PCustomDataType.PTeam info = new PCustomDataType.PTeam();
		
		public TeamViewInfoMsg_50_16()
		{
		}
		
		/// <summary>
		/// 50*256 + 16 = 12816.
		/// </summary>
		public static int getCode()
		{
			return 12816;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.expAddRate = proto_util.readUInt(msdata);
			this.info.read(msdata);
		}
	}
}
