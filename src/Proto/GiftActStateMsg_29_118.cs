namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActStateMsg_29_118 : BaseProto
	{
		public uint actState;
		
		public GiftActStateMsg_29_118()
		{
		}
		
		/// <summary>
		/// 29*256 + 118 = 7542.
		/// </summary>
		public static int getCode()
		{
			return 7542;
		}

		public void read(MemoryStream msdata)
		{
			this.actState = proto_util.readUInt(msdata);
		}
	}
}
