namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The player's blood clip count, pushed by the server. Its command and field layout were chosen
	/// from its user: BloodMode.UpdateMsg_137_14(uint clip).
	/// </summary>
	public class BloodClipMsg_137_14 : BaseProto
	{
		public uint clip;
		
		public BloodClipMsg_137_14()
		{
		}
		
		/// <summary>
		/// 137*256 + 14 = 35086.
		/// </summary>
		public static int getCode()
		{
			return 35086;
		}

		public void read(MemoryStream msdata)
		{
			this.clip = proto_util.readUInt(msdata);
		}
	}
}
