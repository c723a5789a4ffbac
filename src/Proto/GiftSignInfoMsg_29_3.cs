namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSignInfoMsg_29_3 : BaseProto
	{
		public uint fatalism;
		public int status;
		
		public GiftSignInfoMsg_29_3()
		{
		}
		
		/// <summary>
		/// 29*256 + 3 = 7427.
		/// </summary>
		public static int getCode()
		{
			return 7427;
		}

		public void read(MemoryStream msdata)
		{
			this.fatalism = proto_util.readUInt(msdata);
			this.status = proto_util.readInt(msdata);
		}
	}
}
