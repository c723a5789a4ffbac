/*
 * Decodes message 43777: read takes lastTime through readULong, then the uint state, then lets
 * PKeyValue.readLoop fill list from the rest of the body.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperInfoMsg_171_1 : BaseProto
	{
		public ulong lastTime;
		public uint state;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public HelperInfoMsg_171_1()
		{
		}
		
		/// <summary>
		/// 171*256 + 1 = 43777.
		/// </summary>
		public static int getCode()
		{
			return 43777;
		}

		public void read(MemoryStream msdata)
		{
			this.lastTime = proto_util.readULong(msdata);
			this.state = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
