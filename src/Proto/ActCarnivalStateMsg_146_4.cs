/*
 * Decodes message 37380, whose payload is a single uint stored in state.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ActCarnivalStateMsg_146_4 : BaseProto
	{
		public uint state;
		
		public ActCarnivalStateMsg_146_4()
		{
		}
		
		/// <summary>
		/// 146*256 + 4 = 37380.
		/// </summary>
		public static int getCode()
		{
			return 37380;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
		}
	}
}
