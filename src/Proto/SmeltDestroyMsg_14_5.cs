namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltDestroyMsg_14_5 : BaseProto
	{
		public ushort code;
		public uint goods;
		
		public SmeltDestroyMsg_14_5()
		{
		}
		
		/// <summary>
		/// 14*256 + 5 = 3589.
		/// </summary>
		public static int getCode()
		{
			return 3589;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.goods = proto_util.readUInt(msdata);
		}
	}
}
