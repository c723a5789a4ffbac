/*
 * Decodes the full mount state for reply 17409. read takes level as a ushort, then talent, grow,
 * inUse and breakThrough as uints, then mountList through PMount.readLoop. Last comes exp as a
 * signed int, so exp can be located only after the whole list has been read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountInfoMsg_68_1 : BaseProto
	{
		public ushort level;
		public uint talent;
		public uint grow;
		public uint inUse;
		public uint breakThrough;
		public List<PCustomDataType.PMount> mountList = new List<PCustomDataType.PMount>();
		public int exp;
		
		public MountInfoMsg_68_1()
		{
		}
		
		/// <summary>
		/// 68*256 + 1 = 17409.
		/// </summary>
		public static int getCode()
		{
			return 17409;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readUShort(msdata);
			this.talent = proto_util.readUInt(msdata);
			this.grow = proto_util.readUInt(msdata);
			this.inUse = proto_util.readUInt(msdata);
			this.breakThrough = proto_util.readUInt(msdata);
			PCustomDataType.PMount.readLoop(msdata, this.mountList);
			this.exp = proto_util.readInt(msdata);
		}
	}
}
