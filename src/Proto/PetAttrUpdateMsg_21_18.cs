namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetAttrUpdateMsg_21_18 : BaseProto
	{
		public ulong id;
		public uint attr;
		public uint hp;
		
		public PetAttrUpdateMsg_21_18()
		{
		}
		
		/// <summary>
		/// 21*256 + 18 = 5394.
		/// </summary>
		public static int getCode()
		{
			return 5394;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readULong(msdata);
			this.attr = proto_util.readUInt(msdata);
			this.hp = proto_util.readUInt(msdata);
		}
	}
}
