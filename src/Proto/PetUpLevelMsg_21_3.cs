/*
 * Decodes message 21-3 into a 16-bit code, a 64-bit id, and then fightPoint and level as unsigned
 * 32-bit values, all read in fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetUpLevelMsg_21_3 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint fightPoint;
		public uint level;
		
		public PetUpLevelMsg_21_3()
		{
		}
		
		/// <summary>
		/// 21*256 + 3 = 5379.
		/// </summary>
		public static int getCode()
		{
			return 5379;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			this.level = proto_util.readUInt(msdata);
		}
	}
}
