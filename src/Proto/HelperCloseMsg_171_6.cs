/*
 * Decodes message 43782, whose body is one unsigned byte that read stores in state.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperCloseMsg_171_6 : BaseProto
	{
		public byte state;
		
		public HelperCloseMsg_171_6()
		{
		}
		
		/// <summary>
		/// 171*256 + 6 = 43782.
		/// </summary>
		public static int getCode()
		{
			return 43782;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}
}
