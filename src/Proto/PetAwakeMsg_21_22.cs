/*
 * Decodes message 21-22 as a 16-bit code, a 64-bit id, a 32-bit fightPoint, a PKeyValue64 list and
 * awakeLevel, read strictly in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetAwakeMsg_21_22 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint fightPoint;
		public List<PCustomDataType.PKeyValue64> attr = new List<PCustomDataType.PKeyValue64>();
		public uint awakeLevel;
		
		public PetAwakeMsg_21_22()
		{
		}
		
		/// <summary>
		/// 21*256 + 22 = 5398.
		/// </summary>
		public static int getCode()
		{
			return 5398;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			// The attribute list sits between two fixed-width fields, so awakeLevel depends on
			// readLoop stopping exactly at the end of the list.
			PCustomDataType.PKeyValue64.readLoop(msdata, this.attr);
			this.awakeLevel = proto_util.readUInt(msdata);
		}
	}
}
