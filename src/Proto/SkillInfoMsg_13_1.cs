/*
 * Decodes a skill message into two uint lists and then skillPoint, reading each one from the
 * stream in the order the sender wrote it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillInfoMsg_13_1 : BaseProto
	{
		public List<uint> skillList = new List<uint>();
		public List<uint> onUse = new List<uint>();
		public uint skillPoint;
		
		public SkillInfoMsg_13_1()
		{
		}
		
		/// <summary>
		/// 13*256 + 1 = 3329.
		/// </summary>
		public static int getCode()
		{
			return 3329;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.skillList);
			proto_util.readLoopUInt(msdata, this.onUse);
			// Read last, so its bytes come after both list blocks; if either list read is moved,
			// this value shifts.
			this.skillPoint = proto_util.readUInt(msdata);
		}
	}
}
