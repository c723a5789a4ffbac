/*
 * Decodes message 43784: read takes a ushort code and then lets PKeyValue.readLoop fill list with
 * the key-value pairs that follow it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperChangeStateMsg_171_8 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public HelperChangeStateMsg_171_8()
		{
		}
		
		/// <summary>
		/// 171*256 + 8 = 43784.
		/// </summary>
		public static int getCode()
		{
			return 43784;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
