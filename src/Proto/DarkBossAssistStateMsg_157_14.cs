namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistStateMsg_157_14 : BaseProto
	{
		public List<uint> id = new List<uint>();
		
		public DarkBossAssistStateMsg_157_14()
		{
		}
		
		/// <summary>
		/// 157*256 + 14 = 40206.
		/// </summary>
		public static int getCode()
		{
			return 40206;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.id);
		}
	}
}
