/*
 * Decodes reply 17414. code and level are both ushorts, followed by skills via readLoopUInt and
 * activateMount via PMount.readLoop. The two lists are read back to back, so the mounts start only
 * where skills ends.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountBreakThroughMsg_68_6 : BaseProto
	{
		public ushort code;
		public ushort level;
		public List<uint> skills = new List<uint>();
		public List<PCustomDataType.PMount> activateMount = new List<PCustomDataType.PMount>();
		
		public MountBreakThroughMsg_68_6()
		{
		}
		
		/// <summary>
		/// 68*256 + 6 = 17414.
		/// </summary>
		public static int getCode()
		{
			return 17414;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.level = proto_util.readUShort(msdata);
			proto_util.readLoopUInt(msdata, this.skills);
			PCustomDataType.PMount.readLoop(msdata, this.activateMount);
		}
	}
}
